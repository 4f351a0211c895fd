/*
 * Builds a fresh SQLite database with a Fund table and a FundNetValue table whose FundId values
 * point at Fund ids, and writes the mapping for both. It then drives DataOperator through inserts,
 * filtered, paged and joined selects, an update, single-value and existence queries, a delete and
 * a failing batch, printing each result. Last it loads both tables into a DataSet, edits the
 * DataSet in memory and hands it back. Order matters: the tables must exist before the inserts,
 * and later steps read rows that earlier ones wrote.
 */
using System;
using System.Data;
using System.IO;
using peldeNex.Data;

// Makes a SQLite file and a mapping file (a Fund table and its child FundNetValue table), then
// runs DataOperator's jobs against them and prints what comes back.
class Program
{
    /// <summary>
    /// DataTableSection reads this: Fund and FundNetValue each get Id as primary key, and
    /// FundNetValue is Fund's child through FundId. When both tables are in one DataSet,
    /// ConstituteRestriction turns that into a relation named Fund_FundNetValue from Fund.Id to
    /// FundNetValue.FundId.
    /// </summary>
    const string Mapping = @"<?xml version=""1.0"" encoding=""utf-8""?>
<configuration>
  <configSections>
    <section name=""dataTables"" type=""peldeNex.Data.Configuration.DataTableSection, peldeNex.Data"" />
  </configSections>
  <dataTables>
    <dataTable name=""Fund"" paginationSortColumns=""Id"">
      <primaryKeys><primaryKey name=""Id"" /></primaryKeys>
      <childTables>
        <childTable name=""FundNetValue""><foreignKeys><foreignKey name=""FundId"" /></foreignKeys></childTable>
      </childTables>
    </dataTable>
    <dataTable name=""FundNetValue"" paginationSortColumns=""Id"">
      <primaryKeys><primaryKey name=""Id"" /></primaryKeys>
    </dataTable>
  </dataTables>
</configuration>";

    static void Main()
    {
        // Starting from an empty database keeps the CREATE TABLE statements below from meeting
        // tables left by an earlier run; File.Delete does nothing when the file is absent.
        File.Delete("Example.db3");
        File.WriteAllText("Mapping.config", Mapping);
        DataOperator data = new DataOperator("Example", "Data Source=Example.db3", "System.Data.SQLite", "MappingPath");
        Console.WriteLine("IsCorrectConnection: " + data.IsCorrectConnection);
        data.ExecuteCommand(new[] {
            "CREATE TABLE Fund (Id INTEGER PRIMARY KEY, Name TEXT, Price REAL)",
            "CREATE TABLE FundNetValue (Id INTEGER PRIMARY KEY, FundId INTEGER, Value REAL)" });
        data.Insert("Fund", new[] { "Id", "Name", "Price" }, new object[] { 1, "Growth", 1.5 });
        data.Insert("Fund", new[] { "Id", "Name", "Price" }, new object[] { 2, "Income", 1.1 });
        data.Insert("Fund", new[] { "Id", "Name", "Price" }, new object[] { 3, "Index", 0.9 });
        data.Insert("FundNetValue", new[] { "Id", "FundId", "Value" }, new object[] { 1, 1, 1.52 });
        data.Insert("FundNetValue", new[] { "Id", "FundId", "Value" }, new object[] { 2, 1, 1.55 });
        data.Insert("FundNetValue", new[] { "Id", "FundId", "Value" }, new object[] { 3, 2, 1.12 });

        // Of the three funds, Growth (1.5) and Income (1.1) are above 1.0 and Index (0.9) is not.
        Print("Select Price > 1", data.Select("Fund", null, new[] { "Price" }, new object[] { 1.0 }, ">", "AND"));
        Print("Select Name LIKE 'n'", data.Select("Fund", null, new[] { "Name" }, new object[] { "n" }, "LIKE", "AND"));
        Print("Select page 2 of 2 a page", data.Select("Fund", null, null, null, 2, 1));
        // If Fund.Id is matched to FundNetValue.FundId, the inserted rows pair Growth with 1.52
        // and 1.55 and Income with 1.12, and Index, which has no FundNetValue row, drops out of an
        // INNER join.
        Print("GetByJoin", data.GetByJoin("Fund", "FundNetValue", new[] { "Id", "FundId" }, "INNER",
            new[] { "Fund.Name", "FundNetValue.Value" }, null, null, "FundNetValue.Id", "Joined"));
        data.Update("Fund", new[] { "Price" }, new object[] { 1.6 }, new[] { "Id" }, new object[] { 1 });
        Console.WriteLine("QueryFieldValue Price of 1: " + data.QueryFieldValue("Fund", "Price", new[] { "Id" }, new object[] { 1 }));
        Console.WriteLine("Exists Id 3: " + data.Exists("Fund", new[] { "Id" }, new object[] { 3 }));
        data.Delete("Fund", new[] { "Id" }, new object[] { 3 });
        Console.WriteLine("Exists Id 3 after Delete: " + data.Exists("Fund", new[] { "Id" }, new object[] { 3 }));
        // The second statement names a table that was never created, so the batch cannot fully
        // succeed; the printed value is what ExecuteCommand reports for that.
        Console.WriteLine("Batch with a bad statement: " + data.ExecuteCommand(new[] {
            "UPDATE Fund SET Price = 0", "UPDATE NoSuchTable SET X = 1" }));

        DataSet funds = data.Search(new[] { "Fund", "FundNetValue" }, new[] { "Id" }, new object[] { 1 });
        Console.WriteLine("Search relations: " + funds.Relations.Count + ", children of Growth: "
            + funds.Tables["Fund"].Rows[0].GetChildRows(funds.Relations[0]).Length);
        funds.Tables["FundNetValue"].Rows.Add(4, 1, 1.58);
        // Rows.Find needs a primary key on FundNetValue and gives null for a key that was not
        // loaded, so rows 1 and 2 must be among the rows Search returned or these lines fail.
        funds.Tables["FundNetValue"].Rows.Find(1)["Value"] = 1.50;
        // Delete only marks the row as Deleted in the DataSet; with the added row 4 and the
        // changed row 1, it makes three pending changes handed to AcceptChanges.
        funds.Tables["FundNetValue"].Rows.Find(2).Delete();
        data.AcceptChanges(funds);
        Print("After AcceptChanges(DataSet)", data.Select("FundNetValue", null, null, null));
    }

    /// <summary>
    /// Prints only the first table of the DataSet, one line per row, with the row's values joined
    /// by commas.
    /// </summary>
    static void Print(string title, DataSet ds)
    {
        Console.WriteLine(title + ":");
        foreach (DataRow row in ds.Tables[0].Rows)
            Console.WriteLine("  " + string.Join(", ", row.ItemArray));
    }
}
