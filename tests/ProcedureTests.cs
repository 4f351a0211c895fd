/*
 * Runs the procedure-calling methods of DataOperator against MariaDB through MySqlConnector. Open
 * resets Fund to three rows and recreates the procedures and function the tests use, one statement
 * per call. The tests then check row changes, dictionaries of OUT values, a function's return
 * value, result sets filled into named tables, and SelectChild linking on two columns.
 */
using System;
using System.Collections.Generic;
using System.Data;
using peldeNex.Data;
using Xunit;

// Stored procedures on MariaDB (in place of SQL Server), reached on the Unix socket that
// .ci/test starts it on.
public class ProcedureTests
{
    const string Connection = "Server=/tmp/lantefen-mariadb/mysqld.sock;Protocol=Unix;User ID=test;Password=test;Database=lantefen";

    static DataOperator Open()
    {
        DataOperator data = new DataOperator("MariaDB", Connection, "MySqlConnector", "NoMapping");
        // DROP IF EXISTS and CREATE OR REPLACE make every run start from the same state.
        foreach (string sql in new[] {
            "DROP TABLE IF EXISTS Fund",
            "CREATE TABLE Fund (Id INT PRIMARY KEY, Name VARCHAR(20), Price DECIMAL(8,2))",
            "INSERT INTO Fund VALUES (1, 'Growth', 1.50), (2, 'Income', 1.10), (3, 'Index', 0.90)",
            "CREATE OR REPLACE PROCEDURE fund_adjust(IN p_id INT, IN p_delta DECIMAL(8,2)) UPDATE Fund SET Price = Price + p_delta WHERE Id = p_id",
            "CREATE OR REPLACE PROCEDURE fund_stats(IN p_min DECIMAL(8,2), OUT p_count INT, OUT p_max DECIMAL(8,2)) SELECT COUNT(*), MAX(Price) INTO p_count, p_max FROM Fund WHERE Price >= p_min",
            "CREATE OR REPLACE PROCEDURE fund_list(IN p_min DECIMAL(8,2), OUT p_count INT) BEGIN SELECT Id, Name FROM Fund WHERE Price >= p_min ORDER BY Id; SELECT COUNT(*) AS Total FROM Fund; SELECT COUNT(*) INTO p_count FROM Fund WHERE Price >= p_min; END",
            "CREATE OR REPLACE PROCEDURE fund_names() SELECT Name FROM Fund ORDER BY Id",
            "CREATE OR REPLACE PROCEDURE fund_total(OUT p_count INT) SELECT COUNT(*) INTO p_count FROM Fund",
            "CREATE OR REPLACE FUNCTION fund_count(p_min DECIMAL(8,2)) RETURNS INT READS SQL DATA RETURN (SELECT COUNT(*) FROM Fund WHERE Price >= p_min)" })
            data.ExecuteCommand(sql);
        return data;
    }

    [Fact]
    public void ExecuteProcedureChangesRowsAndReturnsOutputs()
    {
        DataOperator data = Open();
        // Index goes from 0.90 to 1.40.
        data.ExecuteProcedure("fund_adjust", new[] { "p_id", "p_delta" }, new object[] { 3, 0.5m });
        Assert.Equal(1.40m, data.QueryFieldValue("Fund", "Price", new[] { "Id" }, new object[] { 3 }));
        // Outputs are named apart from inputs and key the returned dictionary; at a minimum of
        // 1.2, Growth 1.50 and Index 1.40 qualify, giving a count of 2 and a maximum of 1.50.
        IDictionary<string, object> outputs = data.ExecuteProcedure("fund_stats", new[] { "p_min" }, new object[] { 1.2m }, new[] { "p_count", "p_max" });
        Assert.Equal(2, Convert.ToInt32(outputs["p_count"]));
        Assert.Equal(1.50m, Convert.ToDecimal(outputs["p_max"]));
        // Null inputs work for a procedure with only an OUT parameter.
        Assert.Equal(3, Convert.ToInt32(data.ExecuteProcedure("fund_total", null, null, new[] { "p_count" })["p_count"]));
    }

    [Fact]
    public void ExecuteProcedureReturnGivesTheFunctionsValue()
    {
        // On fresh data, Growth 1.50 and Income 1.10 are at least 1.0, so the function returns 2.
        Assert.Equal(2, Convert.ToInt32(Open().ExecuteProcedureReturn("fund_count", new[] { "p_min" }, new object[] { 1.0m })));
    }

    [Fact]
    public void ExecuteQueryProcedureFillsTablesAndOutputs()
    {
        DataOperator data = Open();
        // The OUT parameter is passed among the inputs with a null value, and the result sets take
        // the names in order: two funds at 1.0 or more, then the total of three.
        DataSet named = data.ExecuteQueryProcedure("fund_list", new[] { "p_min", "p_count" }, new object[] { 1.0m, null }, new[] { "Funds", "Totals" });
        Assert.Equal(2, named.Tables["Funds"].Rows.Count);
        Assert.Equal(3L, Convert.ToInt64(named.Tables["Totals"].Rows[0]["Total"]));
        DataSet result;
        // This overload returns the OUT values and hands the DataSet back through the out
        // argument, where only Growth reaches 1.2.
        IDictionary<string, object> outputs = data.ExecuteQueryProcedure("fund_list", new[] { "p_min" }, new object[] { 1.2m }, new[] { "p_count" }, new[] { "Funds", "Totals" }, out result);
        Assert.Equal(1, Convert.ToInt32(outputs["p_count"]));
        Assert.Equal("Growth", result.Tables["Funds"].Rows[0]["Name"]);
        // An empty array of table names still returns the OUT value.
        Assert.Equal(3, Convert.ToInt32(data.ExecuteQueryProcedure("fund_total", null, null, new[] { "p_count" }, new string[0], out result)["p_count"]));
        // Without names, the first result set lands in Tables[0].
        Assert.Equal(3, data.ExecuteQueryProcedure("fund_names", null, null).Tables[0].Rows.Count);
    }

    // SelectChild through two key columns: MariaDB, unlike SQLite, refuses a parameter given twice.
    [Fact]
    public void SelectChildThroughTwoKeyColumns()
    {
        // The parent and child are the same table linked on both Id and Name, so each key column
        // gets its own parameter and fund 2 comes back as its own child.
        DataSet children = Open().SelectChild("Fund", "Fund", new[] { "Id" }, new object[] { 2 }, new[] { "Id", "Name" }, new[] { "Id", "Name" });
        Assert.Equal("Income", children.Tables[0].Rows[0]["Name"]);
    }
}
