/*
 * Adds a drop-down suggestion list to a TextBox. The ListBox is created lazily on the parent just
 * below the box and filled from AllSelectedItems with the entries that contain the typed text.
 * KeyDown records the caret, the text and a pressed flag. KeyUp then moves the selection on Up or
 * Down, hides the list on Escape, and on Enter accepts the highlighted entry or tabs onward. For
 * other keys it strips spaces unless AllowSpace is set, refilters and shows the list. Leaving the
 * box hides the list and, with CanOnlySelect, clears any text that is not one of the items.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;

namespace peldeNex.Controls
{
	/// <summary>
	/// Ajuda de busca online (Intellisense) para TextBox
	/// </summary>
	public class SmartTextBox : System.Windows.Forms.TextBox
	{
		/// <summary>
		/// Created lazily by SmartList on the parent rather than inside this box, so it can overlap
		/// sibling controls.
		/// </summary>
		private System.Windows.Forms.ListBox lbxCue;
		/// <summary>
		/// Source items; FillList enumerates them as strings, so any other element type fails with
		/// an InvalidCastException.
		/// </summary>
		private ArrayList _allSelectedItems = new ArrayList();
		private Color _smartListForeColor;
		private Color _smartListBackColor;
		private BorderStyle _smartListBorderStyle;
		private bool _allowSpace = false;
		private bool _canOnlySelect = false;
		/// <summary>
		/// _isPress, _oldPos and _oldText are set on KeyDown and read on the following KeyUp.
		/// </summary>
		private bool _isPress = false;
		private int _oldPos = 0;
		private string _oldText = "";

		/// <summary>
		/// Construtor
		/// </summary>
		public SmartTextBox()
		{
			this._smartListBackColor = Color.White;
			this._smartListForeColor = Color.Black;
            this._smartListBorderStyle = BorderStyle.FixedSingle;
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SmartTextBox_KeyDown);
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.SmartTextBox_KeyUp);
			this.Leave += new System.EventHandler(this.SmartTextBox_Leave);
			this.DoubleClick += new System.EventHandler(this.SmartTextBox_DoubleClick);
		}

		/// <summary>
		/// ListBox
		/// </summary>
		/// <returns></returns>
		private System.Windows.Forms.ListBox SmartList()
		{
		    // Returns null until the box has a parent, so property setters called before that only
		    // store values; once created, the same list is reused.
		    if (	this.lbxCue == null
				&&	this.Parent != null	)
			{
                lbxCue = new System.Windows.Forms.ListBox();
                lbxCue.Visible = false;
                lbxCue.Left = this.Left;
                lbxCue.Top = this.Bottom;
                lbxCue.Width = this.Width;
                lbxCue.TabStop = false;
                // Sorted shows entries alphabetically whatever the order of AllSelectedItems.
                lbxCue.Sorted = true;
                lbxCue.ForeColor = this.SmartListForeColor;
                lbxCue.BackColor = this.SmartListBackColor;
                lbxCue.BorderStyle = this.SmartListBorderStyle;
				// If the list would extend below the parent, it is moved above the box: Top = box
				// Top - list height + 8.
				if (lbxCue.Bottom > this.Parent.Height)
                    lbxCue.Top = this.Top - lbxCue.Height + 8;
				lbxCue.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lbxCue_MouseUp);
				lbxCue.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lbxCue_MouseMove);
				this.Parent.Controls.Add(this.lbxCue);
				this.Parent.ResumeLayout(false);
				// Brought to front so it draws over the controls below the box.
				this.lbxCue.BringToFront();
			}
			return lbxCue;
		}

		private void lbxCue_MouseUp(object sender, MouseEventArgs e)
		{
            ListBox _lb = sender as ListBox;
            // A click copies the highlighted entry into the text and returns focus, unless
            // ReadOnly is set.
            if (_lb.SelectedIndex > -1 && !this.ReadOnly)
            {
                this.Text = _lb.SelectedItem.ToString();
                this.Focus();
            }
		}

		private void lbxCue_MouseMove(object sender, MouseEventArgs e)
		{
			ListBox _lb = sender as ListBox;
			Point ptMouse = new Point(e.X, e.Y);
			int idx = _lb.IndexFromPoint(ptMouse);
            // IndexFromPoint gives -1 off the items, so the selection follows the pointer only
            // over an entry.
            if (idx >= 0)
                _lb.SelectedIndex = idx;
		}

		/// <summary>
		/// Todos os itens selecionados
		/// </summary>
		public ArrayList AllSelectedItems
		{
			get{ return this._allSelectedItems;}
			set
			{
				// A shallow copy is kept, so later changes to the caller's list do not show. The
				// getter returns the internal list itself, and a null value throws at Clone.
				this._allSelectedItems = (ArrayList)value.Clone();
                ListBox _lb = this.SmartList();
                if (_lb != null)
                {
                    _lb.Items.Clear();
                    _lb.Items.AddRange(this._allSelectedItems.ToArray());
                }
			}
		}

		/// <summary>
		/// Permitir espaco no texto
		/// </summary>
		public bool AllowSpace
		{
			get{ return this._allowSpace;}
			set{ this._allowSpace = value;}
		}

        /// <summary>
        /// 获取或设置控件是否限于选择
        /// </summary>
        public bool CanOnlySelect
        {
            get
            {
                return this._canOnlySelect;
            }
            set
            {
                this._canOnlySelect = value;
            }
        }

		/// <summary>
		/// Proximo botao pressionado (keyup)
		/// </summary>
		private void SmartTextBox_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			this._oldPos = this.SelectionStart;
			this._isPress = true;
			this._oldText = this.Text;
		}

		/// <summary>
		/// Preenche lista
		/// </summary>
		/// <param name="currentText">Texto atual</param>
		private void FillList(string currentText)
		{
			System.Windows.Forms.ListBox _lb = this.SmartList();
			if (_lb != null)
			{
				_lb.Items.Clear();
				if (currentText.Length == 0)
					_lb.Items.AddRange(this._allSelectedItems.ToArray());
				else
				{	// Busca no arraylist
					// Matching is a case-insensitive substring test: "ab" keeps "Cab" and "ABC",
					// and empty text keeps every item.
					foreach(string lb_str in this._allSelectedItems)
						if (lb_str.ToLower().IndexOf(currentText.ToLower()) >= 0)
							_lb.Items.Add(lb_str);
				}
			}
		}

		/// <summary>
		/// Nova palavra
		/// </summary>
		private void SmartTextBox_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
            // Ignores a key-up with no key-down recorded in this box, such as one for a key
            // pressed before focus arrived.
            if(this._isPress == false)
                return;

            this._isPress = false;
            ListBox _lb = this.SmartList();

            switch (e.KeyCode)
            {
                case Keys.Up:
                case Keys.Down:
            		if (_lb != null && !this.Multiline)
                    {
                        // Up from the first entry goes to -1, clearing the selection, and Down
                        // stops at the last entry. The caret is then put back where KeyDown found
                        // it, since the arrow key has moved it.
                        if (e.KeyCode == Keys.Up && _lb.SelectedIndex > -1)
							_lb.SelectedIndex = _lb.SelectedIndex - 1;
						else if (e.KeyCode == Keys.Down && _lb.SelectedIndex < (_lb.Items.Count - 1))
							_lb.SelectedIndex = _lb.SelectedIndex + 1;
						// Fix position
						this.SelectionStart = this._oldPos;
						if (!_lb.Visible)
						{
							if (_lb.Width != this.Width)
								_lb.Width = this.Width;
							_lb.Visible = true;
						}
					}
                    break;

                case Keys.Escape:
                    if (_lb != null && _lb.Visible)
                        _lb.Hide();
                    break;

                case Keys.Return:
                    if (_lb == null || this.Multiline)
                        return;
                    if (!_lb.Visible)
                    {
                        // With the list hidden, Enter moves focus to the next control by sending a
                        // Tab key.
                        SendKeys.Send("{TAB}");
                        return;
                    }
                    else
                    {
                        if (_lb.SelectedIndex > -1)
                            this.Text = _lb.SelectedItem.ToString();

                        //Esta bagunca do selecionar tudo deve-se ao fato de que o ultimo
                        //caracter e o retorno do ListBox ao selecao pelo metodo KeyDown
                        this.SelectionStart = this.Text.Length;
                        this.SelectAll();

                        _lb.Hide();
                    }
                    break;

                default:
                    string currentText = this.Text;
                    if (!this._allowSpace) //没有空格
                        currentText = this.Text.Replace(@" " ,"");

                    int pos = this.SelectionStart;

                    // Compares against the text saved on KeyDown, so keys that change nothing,
                    // such as Shift, neither refilter nor open the list.
                    if (currentText != this._oldText)
                    {
                        this.Text = currentText;
                        // Removing spaces can shorten the text, so the caret is clamped to the new
                        // length.
                        if (pos > this.Text.Length)
                            pos = this.Text.Length;
                        this.SelectionStart = pos;
                        if (_lb != null)
                        {
							FillList(currentText);
							if (!_lb.Visible)
							{
								if (_lb.Width != this.Width)
									_lb.Width = this.Width;
								_lb.Visible = true;
							}
						}
					}
                    break;
            }
		}

		private void SmartTextBox_Leave(object sender, System.EventArgs e)
		{
			// 判定单行输入时失去焦点(Leave)，通过下拉提示列表(ListBox)中选择，以获得正确指定内容
			if (this._canOnlySelect)
			{
				// ArrayList.IndexOf uses Equals, so only an exact, case-sensitive match keeps the
				// text; anything else is cleared.
				int _index = this._allSelectedItems.IndexOf(this.Text);
				if (_index < 0)
					this.Text = "";
			}
			// 关闭提示列表(ListBox)
            ListBox _lb = this.SmartList();
			if (_lb != null)
			    _lb.Visible = false;
		}

		// 实现双击时 在无文本内容下，也能显示下拉提示列表(ListBox)，以直接选择选项
		private void SmartTextBox_DoubleClick(object sender, System.EventArgs e)
		{

			if (this.ReadOnly) //只读时不弹出
				return;
			System.Windows.Forms.ListBox _lb = this.SmartList();
			if (_lb != null)
			{
				// Opens the list as last filled, even when the text is empty, after syncing its
				// width to the box.
				if (!_lb.Visible)
				{
					if (_lb.Width != this.Width)
						_lb.Width = this.Width;
					_lb.Visible = true;
				}
			}
		}

        /// <summary>
        /// 获得提示列表前景颜色
        /// </summary>
        public Color SmartListForeColor
        {
            get { return this._smartListForeColor; }
            set
            {
                // Each colour and border setter stores the value and applies it to the list only
                // if it already exists; SmartList copies the stored values when it creates the
                // list.
                this._smartListForeColor = value;
                System.Windows.Forms.ListBox _lb = this.SmartList();
                if (_lb != null)
                    _lb.ForeColor = this._smartListForeColor;
            }
        }

        /// <summary>
        /// 获得提示列表背景颜色
        /// </summary>
        public Color SmartListBackColor
        {
            get { return this._smartListBackColor; }
            set
            {
                this._smartListBackColor = value;
                System.Windows.Forms.ListBox _lb = this.SmartList();
                if (_lb != null)
                    _lb.BackColor = this._smartListBackColor;
            }
        }

        /// <summary>
        /// 获得提示列表边框颜色
        /// </summary>
        public BorderStyle SmartListBorderStyle
        {
            get { return this._smartListBorderStyle; }
            set
            {
                this._smartListBorderStyle = value;
                System.Windows.Forms.ListBox _lb = this.SmartList();
                if (_lb != null)
                    _lb.BorderStyle = this._smartListBorderStyle;
            }
        }
	}
}
