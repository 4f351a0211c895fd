/*
 * Helpers for a WinForms app: char/byte conversion that keeps one byte per character, null-safe
 * TextBox filling, appending exception details to a log file before showing an error dialog, and
 * shared DataGridView setup and rebinding. SetDataGridView wires two static handlers into each
 * grid. BindDataGridView keeps the user's current cell across a data refresh.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace LanteFen.Fund
{
    /// <summary>
    /// 应用程序内部工具类
    /// </summary>
    public static class AppUtil
    {
        /// <summary>
        /// 将字符串类型转换为字节
        /// </summary>
        /// <param name="text">字符</param>
        /// <returns></returns>
        public static byte[] StringToBytes(string text)
        {
            // Each char is cast to byte, which keeps only its low 8 bits, so 'A' (65) stays 65 but
            // any char above 255 is truncated. A null text throws.
            byte[] b = new byte[text.Length];
            for (int i = 0; i < text.Length; i++)
            {
                b[i] = (byte)text[i];
            }
            return b;
        }

        /// <summary>
        /// 将字节转换为字符串
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns></returns>
        public static string BytesToString(byte[] bytes)
        {
            string result = "";
            for (int i = 0; i < bytes.Length; i++)
            {
                // Inverse of StringToBytes: byte 65 becomes 'A'. A round trip is exact only for
                // chars 0 to 255.
                result += (char)bytes[i];
            }

            return result;
        }

        /// <summary>
        /// 设置文本框的Text属性
        /// </summary>
        /// <param name="txt">文本框</param>
        /// <param name="value">设置的值</param>
        public static void SetValue(TextBox txt, object value)
        {
            // 非空值
            if (value != null && value != DBNull.Value)
            {
                // Null and DBNull leave the existing text unchanged rather than clearing it.
                txt.Text = value.ToString();
            }
        }
        /// <summary>
        /// 保存错误日志
        /// </summary>
        /// <param name="ex"></param>
        public static void SaveErrorLog(Exception ex)
        {
            string errMsg = "异常来源：" + ex.Source + "[" + ex.GetType().FullName + "]" + System.Environment.NewLine
                + "异常消息：" + ex.Message + System.Environment.NewLine + System.Environment.NewLine + ex.StackTrace;
            // The relative file name resolves against the process's current directory. Both
            // branches write the same entry; the first only creates the file.
            if (!File.Exists("ExceptionLog.txt"))
            {
                using (FileStream fsstream = File.Create("ExceptionLog.txt"))
                {
                    using (StreamWriter swriter = new StreamWriter(fsstream))
                    {
                        swriter.WriteLine(DateTime.Now.ToString() + ":" + "\r\n" + errMsg + "\r\n");
                    }
                }
            }
            else
            {
                using (StreamWriter swriter = File.AppendText("ExceptionLog.txt"))
                {
                    swriter.WriteLine(DateTime.Now.ToString() + ":" + "\r\n" + errMsg + "\r\n");
                }
            }
            // Called only after the log entry is written and its writer disposed.
            ApplicationContext.CloseWaiting();
            ApplicationContext.ShowErrorDialog();
        }

        /// <summary>
        /// 设置DataGridView
        /// </summary>
        /// <param name="grids"></param>
        public static void SetDataGridView(DataGridView[] grids)
        {
            foreach (DataGridView grd in grids)
            {
                grd.AllowUserToOrderColumns = true;
                grd.AutoGenerateColumns = false;
                grd.ColumnHeadersHeight = 24;
                grd.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
                grd.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
                grd.RowHeadersWidth = 30;
                grd.RowTemplate.MinimumHeight = 2;
                grd.RowTemplate.Height = 22;
                grd.RowTemplate.Resizable = DataGridViewTriState.False;
                //表格和用户未选择、选择后的颜色设置
                grd.DefaultCellStyle.BackColor = Color.FromArgb(250, 250, 250);
                grd.AlternatingRowsDefaultCellStyle.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);
                grd.BackgroundColor = Color.FromArgb(250, 250, 250);
                // 解决下拉列表框只能一次选择的问题
                grd.CurrentCellDirtyStateChanged += new EventHandler(grid_CurrentCellDirtyStateChanged);
                // The handlers are added on each call, so passing the same grid twice attaches
                // them twice.
                grd.DataError += new DataGridViewDataErrorEventHandler(grid_DataError); 
                // 去掉列标题的主题样式
                grd.EnableHeadersVisualStyles = false;
            }
        }

        private static void grid_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            DataGridView grd = sender as DataGridView;
            // Committing as soon as a cell turns dirty pushes a combo box choice into the cell at
            // once, instead of waiting for the cell to lose focus.
            if (grd.IsCurrentCellDirty)
            {
                grd.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        /// <summary>
        /// Having any DataError handler stops the grid from showing its default error dialog, so
        /// failed conversions are silently ignored.
        /// </summary>
        private static void grid_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
        }

        /// <summary>
        /// 设置DataGridView数据源
        /// </summary>
        /// <param name="grd"></param>
        /// <param name="dataTable"></param>
        public static void BindDataGridView(DataGridView grd, DataTable dataTable)
        {
            int rowIndex = 0;
            int colIndex = 0;
            // Without a current cell, the position defaults to row 0, column 0.
            if (grd.Rows.Count > 0 && grd.CurrentCell != null)
            {
                rowIndex = grd.CurrentCell.RowIndex;
                colIndex = grd.CurrentCell.ColumnIndex;
            }
            grd.DataSource = dataTable;
            // Restores the old position only if that row still exists. If the cursor was at row 5
            // and the new table has 3 rows, 2 >= 5 fails and the selection is not restored.
            if (grd.Rows.Count - 1 >= rowIndex)
            {
                grd.CurrentCell = grd.Rows[rowIndex].Cells[colIndex];
            }
        }
    }
}
