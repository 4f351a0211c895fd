// Stand-in for Microsoft.Office.Interop.Excel, which no registry here serves and whose host,
// Excel (reached through COM), cannot run here. It holds only the members ExcelControler calls:
// the cells of the active workbook are kept in memory, a workbook's SaveAs writes them to the named
// file as tab-separated rows, Visible = true shows them by printing those rows to standard output,
// and Quit closes every workbook.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Microsoft.Office.Interop.Excel
{
    public interface Application
    {
        Application Application { get; }
        Workbooks Workbooks { get; }
        Range Cells { get; }
        bool Visible { get; set; }
        bool DisplayAlerts { get; set; }
        void Quit();
    }

    public class ApplicationClass : Application
    {
        private readonly Workbooks _workbooks = new Workbooks();
        private bool _visible;

        public Application Application { get { return this; } }

        public Workbooks Workbooks { get { return _workbooks; } }

        public Range Cells
        {
            get
            {
                if (_workbooks.Active == null)
                    throw new InvalidOperationException("No workbook is open.");
                return _workbooks.Active.Cells;
            }
        }

        public bool Visible
        {
            get { return _visible; }
            set
            {
                _visible = value;
                if (value && _workbooks.Active != null)
                    Console.Write(_workbooks.Active.Cells.ToText());
            }
        }

        /// <summary>
        /// In this stub DisplayAlerts is only stored and changes nothing, unlike Excel, where false
        /// suppresses its prompts.
        /// </summary>
        public bool DisplayAlerts { get; set; }

        public void Quit()
        {
            _workbooks.Close();
        }
    }

    public class Workbooks
    {
        private readonly List<Workbook> _books = new List<Workbook>();

        internal Workbook Active { get { return _books.Count == 0 ? null : _books[_books.Count - 1]; } }

        /// <summary>
        /// The template argument is ignored in this stub; Excel uses it to decide what the new
        /// workbook is based on.
        /// </summary>
        public Workbook Add(object template)
        {
            Workbook book = new Workbook();
            _books.Add(book);
            return book;
        }

        public void Close()
        {
            _books.Clear();
        }
    }

    public class Workbook
    {
        private readonly Range _cells = new Range();

        public Range Cells { get { return _cells; } }

        public void SaveAs(object fileName)
        {
            File.WriteAllText(fileName.ToString(), _cells.ToText());
        }
    }

    public class Range
    {
        private readonly SortedDictionary<int, SortedDictionary<int, object>> _rows = new SortedDictionary<int, SortedDictionary<int, object>>();

        /// <summary>
        /// Here Cells[row, column] gets and sets the cell's value itself, whereas in Excel it gives
        /// a Range for that cell.
        /// </summary>
        public object this[object row, object column]
        {
            get
            {
                SortedDictionary<int, object> cells;
                object value;
                if (_rows.TryGetValue(Convert.ToInt32(row), out cells) && cells.TryGetValue(Convert.ToInt32(column), out value))
                    return value;
                return null;
            }
            set
            {
                int r = Convert.ToInt32(row);
                if (!_rows.ContainsKey(r))
                    _rows[r] = new SortedDictionary<int, object>();
                _rows[r][Convert.ToInt32(column)] = value;
            }
        }

        internal string ToText()
        {
            int columns = _rows.Values.Select(cells => cells.Keys.Max()).DefaultIfEmpty(0).Max();
            int lastRow = _rows.Keys.DefaultIfEmpty(0).Max();
            System.Text.StringBuilder text = new System.Text.StringBuilder();
            for (int r = 1; r <= lastRow; r++)
            {
                string[] values = new string[columns];
                for (int c = 1; c <= columns; c++)
                    values[c - 1] = Convert.ToString(this[r, c]);
                text.Append(string.Join("\t", values)).Append('\n');
            }
            return text.ToString();
        }
    }
}
