/*
 * Checks ExcelControler against a tab-separated layout: the table name with the column names, then
 * each row prefixed with a serial number from 1. Funds puts an empty Other table first, so a test
 * can tell lookup by name from taking the first table.
 */
using System;
using System.Data;
using System.IO;
using peldeNex.OfficeUtility;
using Xunit;

public class OfficeTests
{
    static DataSet Funds()
    {
        DataTable table = new DataTable("Fund");
        table.Columns.Add("Code");
        table.Columns.Add("Value", typeof(decimal));
        table.Rows.Add("A1", 1.5m);
        table.Rows.Add("B2", 2.25m);
        DataSet ds = new DataSet();
        // The named export must skip this table, and the overload without a name reads the first
        // table, which is why the test removes Other before calling it.
        ds.Tables.Add(new DataTable("Other"));
        ds.Tables.Add(table);
        return ds;
    }

    const string Sheet = "Fund\tCode\tValue\n1\tA1\t1.5\n2\tB2\t2.25\n";

    [Fact]
    public void ExportWritesTitleColumnsSerialNumbersAndValues()
    {
        ExcelControler.ExportExcel(Funds(), "Fund", "export.xls");
        Assert.Equal(Sheet, File.ReadAllText("export.xls"));
        DataSet first = Funds();
        first.Tables.Remove("Other");
        ExcelControler.ExportExcel(first, "first.xls");
        Assert.Equal(Sheet, File.ReadAllText("first.xls"));
        // A table name not in the set raises NullReferenceException.
        Assert.Throws<NullReferenceException>(() => ExcelControler.ExportExcel(Funds(), "Missing", "missing.xls"));
    }

    [Fact]
    public void OpenShowsANewOrAFilledWorkbook()
    {
        TextWriter console = Console.Out;
        StringWriter shown = new StringWriter();
        // OpenExcel output is captured from the console, and the finally block restores the
        // console even when a call throws.
        Console.SetOut(shown);
        try
        {
            ExcelControler.OpenExcel(Funds(), "Fund");
            ExcelControler.OpenExcel();
        }
        finally
        {
            Console.SetOut(console);
        }
        // The total equals one sheet, so the call without data wrote nothing.
        Assert.Equal(Sheet, shown.ToString());
    }
}
