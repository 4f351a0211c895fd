/*
 * Reads Excel 97-2003 workbooks through the Jet OLE DB provider and writes DataSet tables into
 * Excel through COM automation. All GetExcelData overloads pass into the six-argument one, which
 * queries one worksheet (Sheet1 unless a name is given) and fills the whole sheet or one page of
 * rows into a named DataSet table. GetExcelWorkSheets returns worksheet names in the form the
 * sheetName argument takes. ExportExcel and the second OpenExcel lay a table out the same way: a
 * title cell, a header row and one numbered row per record. ExportExcel saves the workbook and
 * quits Excel, while OpenExcel leaves the filled instance visible.
 */
using System;
using System.Data;
using System.Data.OleDb;
using Excel = Microsoft.Office.Interop.Excel;
using System.Collections;
namespace peldeNex.OfficeUtility
{
    /// <summary>
    /// 导入导出Excel
    /// </summary>
    public static class ExcelControler
    {

        /// <summary>
        /// 将Excel文档读入DataSet中
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="fileName">包含路径的文件名</param>
        /// <returns>返回的DataSet</returns>
        public static DataSet GetExcelData(string tableName, string fileName)
        {
            return GetExcelData(tableName, fileName, 0, 0, false, null);
        }
        public static DataSet GetExcelData(string tableName, string fileName, string sheetName)
        {
            return GetExcelData(tableName, fileName, 0, 0, false, sheetName);
        }
        public static DataSet GetExcelData(string tableName, string fileName, int rowPerPage, int pageIndex)
        {
            return GetExcelData(tableName, fileName, rowPerPage, pageIndex, true, null);
        }
        public static DataSet GetExcelData(string tableName, string fileName, int rowPerPage, int pageIndex, string sheetName)
        {
            return GetExcelData(tableName, fileName, rowPerPage, pageIndex, true, sheetName);
        }
        /// <summary>
        /// With getByPage false the row-count arguments are ignored. The connection is closed and
        /// disposed in finally, so errors from Open or Fill still reach the caller after cleanup.
        /// </summary>
        public static DataSet GetExcelData(string tableName, string fileName, int rowPerPage, int pageIndex, bool getByPage, string sheetName)
        {
            DataSet ds = new DataSet();
            // HDR=Yes takes the sheet's first row as column names. IMEX=1 makes the provider read
            // mixed-type columns as text.
            string conn = @"Provider=Microsoft.Jet.OLEDB.4.0;" +
            "Data Source=" + fileName + ";" + "Extended Properties='Excel 8.0;HDR=Yes;IMEX=1'";

            OleDbConnection oleDbConn = new OleDbConnection(conn);
            try
            {
                oleDbConn.Open();
                OleDbCommand cmd = oleDbConn.CreateCommand();
                cmd.CommandText = "SELECT * FROM [Sheet1$]";				// 表名之后必须跟 $
                #region // tableName
                // Closing brackets are removed so the name cannot end the bracketed identifier
                // early. The provider addresses a worksheet as its name followed by $.
                if (sheetName != null) cmd.CommandText = "SELECT * FROM [" + sheetName.Replace("]", "") + "$]";
                #endregion
                OleDbDataAdapter oada = new OleDbDataAdapter(cmd);

                // Pages start at 1 and the start index is zero-based. With rowPerPage 10 and
                // pageIndex 3, firstIndex becomes 20 and the count is 10, so data rows 20 to 29
                // below the header are filled. A rowPerPage of 0 gives a count of 0, which
                // DataAdapter.Fill treats as all rows from the start index.
                if (getByPage)
                {
                    //第几页开始
                    int firstIndex = rowPerPage * (pageIndex - 1) + 1;
                    //最后一条记录索引
                    int lastIndex = rowPerPage * pageIndex;

                    //索引减去1，前闭后开区间
                    firstIndex--;
                    //填充DataSet
                    oada.Fill(ds, firstIndex, Math.Max(lastIndex - firstIndex, 0), tableName);
                }
                else
                {
                    oada.Fill(ds, tableName);  //将数据填充到DataSet中
                }

            }
            finally
            {
                oleDbConn.Close();
                oleDbConn.Dispose();
            }

            return ds;
        }

        /// <summary>
        /// Returns null rather than an empty list when no names are found. The connection is closed
        /// only after the loop.
        /// </summary>
        public static ArrayList GetExcelWorkSheets(string fileName)
        {
            ArrayList sheetLists = new ArrayList();
            string conn = @"Provider=Microsoft.Jet.OLEDB.4.0;" +
                          "Data Source=" + fileName + ";" + @"Extended Properties='Excel 8.0;HDR=Yes;IMEX=1'";


            OleDbConnection dbConnection = new OleDbConnection(conn);
            dbConnection.Open();
            // Each schema row describes a worksheet or a named range, and Table_Name holds the
            // provider's name, such as Sheet1$.
            DataTable workSheets = dbConnection.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, null);

            if (workSheets == null)
            {
                throw new Exception("无法获取指定Excel的架构。");
            }


            foreach (DataRow row in workSheets.Rows)
            {
                string sheetName = row["Table_Name"].ToString();
                // Text from the first $ on is cut off, so Sheet1$ and Sheet1$Print_Area both
                // reduce to Sheet1. A $ at index 0 leaves the name whole.
                int index = sheetName.IndexOf('$');
                if (index > 0)
                {
                    sheetName = sheetName.Substring(0, index);
                }

                //有时名称两侧有单引号，可能和中文有关
                if (sheetName[0] == '\'')
                {
                    //名称末尾也有单引号
                    if (sheetName[sheetName.Length - 1] == '\'')
                    {
                        sheetName = sheetName.Substring(1, sheetName.Length - 2);
                    }
                    else
                    {
                        // Only the leading quote is left when the $ cut removed the closing one,
                        // so 'My Sheet$' becomes 'My Sheet and then My Sheet.
                        sheetName = sheetName.Substring(1, sheetName.Length - 1);
                    }
                }

                // The Contains check keeps the reduced names unique, so a sheet and its named
                // ranges give a single entry.
                if (!sheetLists.Contains(sheetName))
                {
                    sheetLists.Add(sheetName);
                }


            }

            dbConnection.Close();
            if (sheetLists.Count == 0)
            {
                return null;
            }
            return sheetLists;
        }


        /// <summary>
        ///实现导出到Excel1 
        /// </summary>
        /// <param name="dsContent">要导出Excel的内容</param>
        /// <param name="tableName">要导出数据库内的表名</param>
        /// <param name="fileName">包含路径的文件名</param>
        public static void ExportExcel(DataSet dsContent, string tableName, string fileName)
        {
            //excel应用程序
            Excel.Application xlExcel = new Excel.ApplicationClass();
            try
            {
                Excel.Workbook xlBook = xlExcel.Application.Workbooks.Add(true);
                //excel标题
                xlExcel.Cells[1, 1] = tableName;

                // Row 1 holds the table name in column A and the column names from column B on.
                // Cells addresses the active sheet of the new workbook.
                for (int i = 0; i < dsContent.Tables[tableName].Columns.Count; i++) //写字段名称
                {
                    xlExcel.Cells[1, i + 2] = dsContent.Tables[tableName].Columns[i].ColumnName;
                }
                for (int i = 0; i < dsContent.Tables[tableName].Rows.Count; i++)//写入从第一列开始的序列（按行）
                {
                    // Data row i goes to worksheet row i + 2, with its 1-based number in column A.
                    // For example, a table of 3 rows and 2 columns puts 1 to 3 in A2:A4 and its
                    // values in B2:C4.
                    xlExcel.Cells[i + 2, 1] = i + 1;
                    for (int j = 0; j < dsContent.Tables[tableName].Columns.Count; j++)
                    {
                        xlExcel.Cells[i + 2, j + 2] = dsContent.Tables[tableName].Rows[i][j];
                    }
                }
                //excel保存: the filled workbook itself, at fileName
                xlBook.SaveAs(fileName);
                xlExcel.Workbooks.Close();
            }
            finally
            {
                // The hidden Excel process ends, whether or not the export got through; an unsaved
                // workbook is dropped without asking.
                xlExcel.DisplayAlerts = false;
                xlExcel.Quit();
            }
        }
        public static void ExportExcel(DataSet dsContent, string fileName)
        {
            // Exports the first table under its own name. A DataSet with no tables throws at
            // Tables[0].
            ExportExcel(dsContent, dsContent.Tables[0].TableName, fileName);
        }

        /// <summary>
        /// 打开内存中的Excel文件(新建一个文件)
        /// </summary>
        public static void OpenExcel()
        {
            // Starts a new Excel instance with one blank workbook and shows it. Nothing here quits
            // it, so it stays open for the user.
            Excel.Application xlExcel = new Excel.ApplicationClass();
            xlExcel.Application.Workbooks.Add(true);
            xlExcel.Visible = true;
        }

        /// <summary>
        /// 打开内存中的Excel文件(新建一个文件)
        /// </summary>
        /// <param name="dsContent">要导出Excel的内容</param>
        /// <param name="tableName">要导出数据库内的表名</param>
        public static void OpenExcel(DataSet dsContent, string tableName)
        {
            //excel应用程序
            Excel.Application xlExcel = new Excel.ApplicationClass();
            // Same layout as ExportExcel, but nothing is saved and Excel is not quit. The filled
            // workbook is left to the user.
            xlExcel.Application.Workbooks.Add(true);
            //excel标题
            xlExcel.Cells[1, 1] = tableName;

            for (int i = 0; i < dsContent.Tables[tableName].Columns.Count; i++) //写字段名称
            {
                xlExcel.Cells[1, i + 2] = dsContent.Tables[tableName].Columns[i].ColumnName;
            }
            for (int i = 0; i < dsContent.Tables[tableName].Rows.Count; i++)//写入从第一列开始的序列（按行）
            {
                xlExcel.Cells[i + 2, 1] = i + 1;
                for (int j = 0; j < dsContent.Tables[tableName].Columns.Count; j++)
                {
                    xlExcel.Cells[i + 2, j + 2] = dsContent.Tables[tableName].Rows[i][j];
                }
            }
            // Excel is shown only after every cell has been written.
            xlExcel.Visible = true;


        }
    }
}
