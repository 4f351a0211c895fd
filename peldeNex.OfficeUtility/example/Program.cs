using System;
using System.Data;
using System.IO;
using peldeNex.OfficeUtility;

// Exports a small DataSet to Funds.xls and prints the file, then opens the same table in a
// visible workbook (the Excel stand-in prints what it shows).
class Program
{
    static void Main()
    {
        DataTable table = new DataTable("Fund");
        table.Columns.Add("Code");
        table.Columns.Add("Name");
        table.Columns.Add("NetValue", typeof(decimal));
        table.Rows.Add("000001", "Growth", 1.52m);
        table.Rows.Add("000002", "Income", 1.12m);
        DataSet ds = new DataSet();
        ds.Tables.Add(table);

        ExcelControler.ExportExcel(ds, "Funds.xls");
        Console.WriteLine("Funds.xls:");
        Console.Write(File.ReadAllText("Funds.xls"));
        Console.WriteLine("OpenExcel:");
        ExcelControler.OpenExcel(ds, "Fund");
    }
}
