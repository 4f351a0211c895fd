/*
 * Exercises the DataOperator data layer against a fresh SQLite file for each test. The tests cover
 * connection setup, the Select overloads that build conditions, insert, update and delete, paging
 * and joins, batched commands, explicit transactions, and keys and relations taken from a mapping.
 * Each test first calls Open, which writes the mapping config and seeds Fund with three rows and
 * NetValue with three rows, two of them under fund 1. Column turns the first table of a result
 * into one comma-separated string, so a single assert checks both the values and their row order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using peldeNex.Data;
using Xunit;

public class DataTests
{
    /// <summary>
    /// Declares Id as the key of both tables, NetValue as a child of Fund through FundId, and a
    /// default sort for each table; Open writes this text to Mapping.config before it builds the
    /// operator.
    /// </summary>
    const string Mapping = @"<?xml version=""1.0"" encoding=""utf-8""?>
<configuration>
  <configSections>
    <section name=""dataTables"" type=""peldeNex.Data.Configuration.DataTableSection, peldeNex.Data"" />
  </configSections>
  <dataTables>
    <dataTable name=""Fund"" paginationSortColumns=""Name DESC"">
      <primaryKeys><primaryKey name=""Id"" /></primaryKeys>
      <childTables>
        <childTable name=""NetValue""><foreignKeys><foreignKey name=""FundId"" /></foreignKeys></childTable>
      </childTables>
    </dataTable>
    <dataTable name=""NetValue"" paginationSortColumns=""Id"">
      <primaryKeys><primaryKey name=""Id"" /></primaryKeys>
    </dataTable>
  </dataTables>
</configuration>";

    static DataOperator Open(bool mapping)
    {
        // A new GUID-named file gives each test its own database, so no test sees rows another
        // test changed.
        string file = Path.GetFullPath(Guid.NewGuid().ToString("N") + ".db3");
        File.WriteAllText("Mapping.config", Mapping);
        // The last argument selects either the mapping setting or "NoMapping"; tests of keys,
        // relations and default paging order pass true.
        DataOperator data = new DataOperator("Test", "Data Source=" + file, "System.Data.SQLite", mapping ? "MappingPath" : "NoMapping");
        // Fund prices are 1.5, 1.1 and 0.9 for ids 1 to 3, and NetValue rows 1 and 2 belong to
        // fund 1 while row 3 belongs to fund 2.
        data.ExecuteCommand(new[] {
            "CREATE TABLE Fund (Id INTEGER PRIMARY KEY, Name TEXT, Price REAL)",
            "CREATE TABLE NetValue (Id INTEGER PRIMARY KEY, FundId INTEGER, Value REAL)",
            "INSERT INTO Fund VALUES (1, 'Growth', 1.5), (2, 'Income', 1.1), (3, 'Index', 0.9)",
            "INSERT INTO NetValue VALUES (1, 1, 1.52), (2, 1, 1.55), (3, 2, 1.12)" });
        return data;
    }

    static string Column(DataSet ds, string column)
    {
        List<string> values = new List<string>();
        // Only the first table is read, and Convert.ToString turns a DBNull cell into an empty
        // string.
        foreach (DataRow row in ds.Tables[0].Rows)
            values.Add(Convert.ToString(row[column]));
        return string.Join(",", values);
    }

    [Fact]
    public void ProviderComesFromValuesOrANamedConnectionString()
    {
        DataOperator data = Open(false);
        Assert.True(data.IsCorrectConnection);
        Assert.Equal("System.Data.SQLite", data.ProviderName);
        // A data source in a directory that does not exist makes IsCorrectConnection report false
        // rather than throw.
        Assert.False(new DataOperator("Bad", "Data Source=/no/such/dir/x.db3", "System.Data.SQLite", "NoMapping").IsCorrectConnection);
        // This constructor looks up a named connection string in configuration, and an unknown
        // name raises ConfigurationErrorsException.
        DataOperator named = new DataOperator("Named", "NoMapping");
        Assert.True(named.IsCorrectConnection);
        Assert.Equal("Data Source=named.db3", named.GetConnectionString());
        // GetConnection returns a connection that has not been opened.
        Assert.Equal(System.Data.ConnectionState.Closed, named.GetConnection().State);
        Assert.Throws<System.Configuration.ConfigurationErrorsException>(() => new DataProvider("NoSuchConnection"));
    }

    [Fact]
    public void SelectOverloadsBuildTheirConditions()
    {
        DataOperator data = Open(false);
        // Each condition is column, operator and value, joined by the conjunction: Price > 1.0
        // keeps Growth (1.5) and Income (1.1).
        Assert.Equal("Growth,Income", Column(data.Select("Fund", null, new[] { "Price" }, new object[] { 1.0 }, ">", "AND"), "Name"));
        // The LIKE value matches anywhere in the text, so "n" keeps Income and Index and drops
        // Growth.
        Assert.Equal("Income,Index", Column(data.Select("Fund", new[] { "Name" }, new[] { "Name" }, new object[] { "n" }, "LIKE", "AND"), "Name"));
        Assert.Equal("1,3", Column(data.Select("Fund", null, new[] { "Id", "Id" }, new object[] { 1, 3 }, "=", "OR"), "Id"));
        // Zero page size and index mean no paging; ordering by Price ascending puts Income (1.1)
        // before Growth (1.5).
        Assert.Equal("Income,Growth", Column(data.Select("Fund", null, new[] { "Price" }, new object[] { 1.0 }, ">", "AND", 0, 0, "Price", null, false), "Name"));
        // The extra SQL is appended after the built condition, so Id = 1 OR Price < 1 returns
        // funds 1 and 3.
        Assert.Equal("1,3", Column(data.Select("Fund", null, new[] { "Id" }, new object[] { 1 }, "=", "AND", 0, 0, null, "OR Price < 1", false), "Id"));
        // With the flag true the built conditions are grouped: (Id = 1 OR Id = 2) AND Price < 1.2
        // leaves only 2, whereas without grouping AND would bind first and also return 1.
        Assert.Equal("2", Column(data.Select("Fund", null, new[] { "Id", "Id" }, new object[] { 1, 2 }, "=", "OR", 0, 0, null, "AND Price < 1.2", true), "Id"));
    }

    [Fact]
    public void InsertUpdateDeleteExistsAndFieldValue()
    {
        DataOperator data = Open(false);
        // A null value is stored as SQL NULL and comes back as DBNull.Value.
        Assert.Equal(1, data.Insert("Fund", new[] { "Id", "Name", "Price" }, new object[] { 4, "Bond", null }));
        Assert.Equal(DBNull.Value, data.QueryFieldValue("Fund", "Price", new[] { "Id" }, new object[] { 4 }));
        Assert.Equal(1, data.Update("Fund", new[] { "Price" }, new object[] { 2.0 }, new[] { "Id" }, new object[] { 4 }));
        Assert.Equal(2.0, Convert.ToDouble(data.QueryFieldValue("SELECT Price FROM Fund WHERE Id = 4")));
        Assert.True(data.Exists("Fund", new[] { "Name" }, new object[] { "Bond" }));
        // Income (1.1) and Index (0.9) are below 1.2, while Bond at 2.0 stays, so two rows go.
        Assert.Equal(2, data.Delete("Fund", new[] { "Price" }, new object[] { 1.2 }, "<", "AND"));
        Assert.False(data.Exists("Fund", new[] { "Id" }, new object[] { 3 }));
    }

    [Fact]
    public void PagedSelectAndJoin()
    {
        DataOperator data = Open(true);
        // With no sort given, the mapped Name DESC order applies (Index, Income, Growth); at two
        // rows per page, page 1 counted from zero holds only Growth.
        Assert.Equal("Growth", Column(data.Select("Fund", null, null, null, 2, 1), "Name"));
        // Price < 1.2 keeps Index (0.9) and Income (1.1); ordered by Price, the first page of two
        // holds both.
        Assert.Equal("Index,Income", Column(data.Select("Fund", null, new[] { "Price" }, new object[] { 1.2 }, "<", "AND", 2, 0, "Price", null, false), "Name"));
        // The key pair links Fund.Id to NetValue.FundId, so fund 1 appears once for each of its
        // two values.
        DataSet joined = data.GetByJoin("Fund", "NetValue", new[] { "Id", "FundId" }, "INNER", new[] { "Fund.Name", "NetValue.Value" }, null, null, "NetValue.Id", "J");
        Assert.Equal("Growth,Growth,Income", Column(joined, "Name"));
        DataSet page = data.GetByJoin("Fund", "NetValue", new[] { "Id", "FundId" }, "INNER", new[] { "Fund.Name", "NetValue.Value" }, null, null, 1, 2, "Id", "J");
        Assert.Equal("Income", Column(page, "Name"));
    }

    [Fact]
    public void CommandsRunAloneOrAsOneTransaction()
    {
        DataOperator data = Open(false);
        // A single command returns its affected row count, here all three funds.
        Assert.Equal(3, data.ExecuteCommand("UPDATE Fund SET Price = 1"));
        // The array runs as one transaction, so the missing table fails the batch, the first
        // update is rolled back and 0 is returned, as the unchanged prices on the next line show.
        Assert.Equal(0, data.ExecuteCommand(new[] { "UPDATE Fund SET Price = 5", "UPDATE Missing SET X = 1" }));
        Assert.Equal("1,1,1", Column(data.ExecuteQueryCommand("SELECT Price FROM Fund", "F"), "Price"));
        // When every statement succeeds, the counts add up: 3 updated plus 1 deleted gives 4.
        Assert.Equal(4, data.ExecuteCommand(new[] { "UPDATE Fund SET Price = 2", "DELETE FROM NetValue WHERE Id = 1" }));
    }

    [Fact]
    public void TransactionsCommitTogetherOrNotAtAll()
    {
        DataOperator data = Open(false);
        // The Trans calls between BeginTransaction and EndTransaction commit together, and after
        // the commit fund 3 is gone and 9 sits at the end.
        data.BeginTransaction();
        data.TransInsert("Fund", new[] { "Id", "Name" }, new object[] { 9, "New" });
        data.TransUpdate("Fund", new[] { "Name" }, new object[] { "Renamed" }, new[] { "Id" }, new object[] { 1 });
        data.TransDelete("Fund", new[] { "Id" }, new object[] { 3 });
        data.EndTransaction();
        Assert.Equal("Renamed,Income,New", Column(data.Select("Fund", null, null, null), "Name"));

        data.BeginTransaction();
        data.TransInsert("Fund", new[] { "Id", "Name" }, new object[] { 10, "Lost" });
        // The duplicate key throws, which undoes the earlier insert of 10 and closes the
        // connection, as the next two asserts check.
        Assert.ThrowsAny<Exception>(() => data.TransInsert("Fund", new[] { "Id", "Name" }, new object[] { 1, "Duplicate" }));
        Assert.False(data.Exists("Fund", new[] { "Id" }, new object[] { 10 }));
        // The private connection field is read through reflection.
        Assert.Equal(ConnectionState.Closed, Ui.Field<System.Data.Common.DbConnection>(data, "_connection").State);

        // Each pass renames the first row, deletes the second and adds one. The true pass leaves
        // ChangedTrue, New and Added(20), and the false pass then leaves ChangedFalse and both
        // Added rows, so both flag values write all three kinds of change here.
        foreach (bool updateAnyway in new[] { true, false })
        {
            DataSet ds = data.Select("Fund", null, null, null);
            ds.Tables[0].Rows.Add(updateAnyway ? 20 : 21, "Added", 1.0);
            ds.Tables[0].Rows[0]["Name"] = "Changed" + updateAnyway;
            ds.Tables[0].Rows[1].Delete();
            data.AcceptChanges(ds, "Fund", new[] { "Id" }, updateAnyway);
        }
        Assert.Equal("ChangedFalse,Added,Added", Column(data.Select("Fund", null, null, null), "Name"));
    }

    [Fact]
    public void MappingGivesKeysRelationsChildrenAndSortColumns()
    {
        DataOperator data = Open(true);
        // With mapping, Search sets each table's primary key and adds the Fund_NetValue relation,
        // through which fund 1 reaches its two values.
        DataSet search = data.Search(new[] { "Fund", "NetValue" });
        Assert.Equal("Id", search.Tables["Fund"].PrimaryKey[0].ColumnName);
        Assert.Equal(2, search.Tables["Fund"].Rows.Find(1).GetChildRows("Fund_NetValue").Length);
        // A Select that projects only Name gets no primary key.
        Assert.Empty(data.Select("Fund", new[] { "Name" }, null, null).Tables[0].PrimaryKey);

        // The condition picks fund 1, and NetValue rows 1 and 2 come with it, as the Find calls
        // below rely on.
        DataSet family = data.Search(new[] { "Fund", "NetValue" }, new[] { "Id" }, new object[] { 1 });
        // Parent Id is linked to child FundId, so the children of fund 1 are NetValue 1 and 2.
        Assert.Equal("1,2", Column(data.SelectChild("Fund", "NetValue", new[] { "Id" }, new object[] { 1 }, new[] { "Id" }, new[] { "FundId" }), "Id"));
        family.Tables["NetValue"].Rows.Add(4, 1, 1.6);
        family.Tables["NetValue"].Rows.Find(1)["Value"] = 1.5;
        family.Tables["NetValue"].Rows.Find(2).Delete();
        // With no table names, the changes of every table in the set are written: value 1 becomes
        // 1.5, row 2 is deleted, row 3 is untouched and row 4 is new.
        data.AcceptChanges(family);
        Assert.Equal("1.5,1.12,1.6", Column(data.Select("NetValue", null, null, null), "Value"));

        // Paged Select without sort columns takes the mapped ones (Name DESC).
        Assert.Equal("Income", Column(data.Select("Fund", null, null, null, 1, 1), "Name"));
        // The same set given to an operator opened without mapping raises ApplicationException.
        Assert.Throws<ApplicationException>(() => Open(false).AcceptChanges(family));
    }
}
