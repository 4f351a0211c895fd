/*
 * Gives a text box its own on-screen keyboard: a 4-by-10 grid of flat buttons (a digit row, the
 * q-to-p, a-to-l and z-to-m letter rows, and a few command keys) is built once, hidden, and kept
 * outside the box's own children. When the box is entered or clicked, ShowKeyboard puts the grid
 * into the box's parent container just below the box, or above it when the space below is too
 * small, and brings it to the front. Every key except the close key shares one click handler,
 * which hands the key's Tag string to SendKeys, so the input reaches whichever control holds
 * keyboard focus. Leaving the box or pressing the close key only hides the grid.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace peldeNex.Controls
{
    /// <summary>
    /// 屏显键盘输入控件
    /// </summary>
    public class KeyBox : TextBox
    {
        /// <summary>
        /// Holds all 40 keys. It is never added to this text box's own Controls. ShowKeyboard adds
        /// it to the parent instead, so its Location is measured in the parent's client area, the
        /// same space as the box's Location.
        /// </summary>
        private TableLayoutPanel tableLayoutPanel2;
        /// <summary>
        /// Despite the name, this is the top-left key that sends "1". The shared click handler used
        /// by 39 of the 40 keys carries the same name.
        /// </summary>
        private FlatButton btnLetter;
        /// <summary>
        /// The bottom-right key of the grid. It sends the SendKeys code for the Enter key rather
        /// than any text.
        /// </summary>
        private FlatButton btnEnter;
        /// <summary>
        /// The only key with no Tag and a handler of its own. It hides the grid without sending a
        /// keystroke.
        /// </summary>
        private FlatButton btnClose;
        /// <summary>
        /// flatButton2 to flatButton38 fill the other 37 cells by a fixed rule: flatButtonN sits in
        /// row (N-1)/10 and column (N-1)%10, with TabIndex N-1. For example, flatButton38 gives 37,
        /// so row 3 and column 7, and TabIndex 37. btnLetter takes the place of N=1, btnClose of
        /// N=39 and btnEnter of N=40.
        /// </summary>
        private FlatButton flatButton38;
        private FlatButton flatButton37;
        private FlatButton flatButton36;
        private FlatButton flatButton35;
        private FlatButton flatButton34;
        private FlatButton flatButton33;
        private FlatButton flatButton32;
        private FlatButton flatButton31;
        private FlatButton flatButton30;
        private FlatButton flatButton29;
        private FlatButton flatButton28;
        private FlatButton flatButton27;
        private FlatButton flatButton26;
        private FlatButton flatButton25;
        private FlatButton flatButton24;
        private FlatButton flatButton23;
        private FlatButton flatButton22;
        private FlatButton flatButton21;
        private FlatButton flatButton20;
        private FlatButton flatButton19;
        private FlatButton flatButton18;
        private FlatButton flatButton17;
        private FlatButton flatButton16;
        private FlatButton flatButton15;
        private FlatButton flatButton14;
        private FlatButton flatButton13;
        private FlatButton flatButton12;
        private FlatButton flatButton11;
        private FlatButton flatButton10;
        private FlatButton flatButton9;
        private FlatButton flatButton8;
        private FlatButton flatButton7;
        private FlatButton flatButton6;
        private FlatButton flatButton5;
        private FlatButton flatButton4;
        private FlatButton flatButton3;
        private FlatButton flatButton2;

        #region 窗体加载
        /// <summary>
        /// 初始化键盘
        /// </summary>
        private void InitializeKeyBoard() {
            // Every control is created before any property is set, so the later Controls.Add calls
            // can refer to all of them. This method runs only from the constructor, before the
            // focus and click handlers are attached.
            tableLayoutPanel2 = new TableLayoutPanel();
            btnEnter = new FlatButton();
            btnClose = new FlatButton();
            flatButton38 = new FlatButton();
            flatButton37 = new FlatButton();
            flatButton36 = new FlatButton();
            flatButton35 = new FlatButton();
            flatButton34 = new FlatButton();
            flatButton33 = new FlatButton();
            flatButton32 = new FlatButton();
            flatButton31 = new FlatButton();
            flatButton30 = new FlatButton();
            flatButton29 = new FlatButton();
            flatButton28 = new FlatButton();
            flatButton27 = new FlatButton();
            flatButton26 = new FlatButton();
            flatButton25 = new FlatButton();
            flatButton24 = new FlatButton();
            flatButton23 = new FlatButton();
            flatButton22 = new FlatButton();
            flatButton21 = new FlatButton();
            flatButton20 = new FlatButton();
            flatButton19 = new FlatButton();
            flatButton18 = new FlatButton();
            flatButton17 = new FlatButton();
            flatButton16 = new FlatButton();
            flatButton15 = new FlatButton();
            flatButton14 = new FlatButton();
            flatButton13 = new FlatButton();
            flatButton12 = new FlatButton();
            flatButton11 = new FlatButton();
            flatButton10 = new FlatButton();
            flatButton9 = new FlatButton();
            flatButton8 = new FlatButton();
            flatButton7 = new FlatButton();
            flatButton6 = new FlatButton();
            flatButton5 = new FlatButton();
            flatButton4 = new FlatButton();
            flatButton3 = new FlatButton();
            flatButton2 = new FlatButton();
            btnLetter = new FlatButton();
            // Pairs with the ResumeLayout(false) at the end. The panel does not relayout during
            // the 40 Controls.Add calls and the style additions, and with false no layout pass is
            // forced at resume either.
            tableLayoutPanel2.SuspendLayout();
            SuspendLayout(); 
            // 
            // btnEnter
            // 
            btnEnter.BorderColor = Color.Empty;
            // With Dock set to Fill inside a TableLayoutPanel cell, the cell decides the key's
            // bounds. The Location and Size values below only record one layout and are recomputed
            // when the panel lays out its cells.
            btnEnter.Dock = DockStyle.Fill;
            btnEnter.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            btnEnter.IsPopup = true;
            // The recorded positions follow 68-pixel column steps and 56-pixel row steps: X =
            // 3+68*column and Y = 3+56*row. Here 615 = 3+68*9 and 171 = 3+56*3, so this is the
            // last cell of the bottom row.
            btnEnter.Location = new System.Drawing.Point(615, 171);
            btnEnter.Name = "btnEnter";
            btnEnter.Size = new System.Drawing.Size(64, 52);
            // TabIndex counts cells from 0 at the top-left, row by row. Row 3, column 9 gives
            // 3*10+9 = 39, the highest index.
            btnEnter.TabIndex = 39;
            // {ENTER} is the SendKeys code for the Enter key. btnLetter_Click passes it on
            // unchanged, so the focused control receives an Enter press and not these seven
            // characters.
            btnEnter.Tag = "{ENTER}";
            // The caption and the Tag are independent. The caption is only displayed, while the
            // Tag is what gets sent, so relabelling a key never changes its input.
            btnEnter.Text = "确定";
            btnEnter.TextAlign = ContentAlignment.MiddleCenter;
            // Shares its handler with the character keys. Only the Tag tells the keys apart inside
            // that handler.
            btnEnter.Click += new EventHandler(btnLetter_Click);
            // 
            // btnClose
            // 
            btnClose.BorderColor = Color.Empty;
            btnClose.Dock = DockStyle.Fill;
            btnClose.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            btnClose.IsPopup = true;
            // Column 8 of the bottom row: 3+68*8 = 547.
            btnClose.Location = new System.Drawing.Point(547, 171);
            btnClose.Name = "btnClose";
            btnClose.Size = new System.Drawing.Size(62, 52);
            // TabIndex 38 = 3*10+8, one before the Enter key.
            btnClose.TabIndex = 38;
            // Unlike every other key, no Tag is assigned to this one.
            btnClose.Text = "关闭";
            btnClose.TextAlign = ContentAlignment.MiddleCenter;
            // Uses its own handler, which only hides the panel and sends nothing.
            btnClose.Click += new EventHandler(btnClose_Click);
            // 
            // flatButton38
            // 
            flatButton38.BorderColor = Color.Empty;
            flatButton38.Dock = DockStyle.Fill;
            flatButton38.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            flatButton38.IsPopup = true;
            // Column 7 of row 3: 3+68*7 = 479.
            flatButton38.Location = new System.Drawing.Point(479, 171);
            flatButton38.Name = "flatButton38";
            flatButton38.Size = new System.Drawing.Size(62, 52);
            flatButton38.TabIndex = 37;
            // A lower-case Tag under an upper-case caption. Pressing the key captioned M types m,
            // because SendKeys sends a plain letter exactly as written.
            flatButton38.Tag = "m";
            flatButton38.Text = "M";
            flatButton38.TextAlign = ContentAlignment.MiddleCenter;
            flatButton38.Click += new EventHandler(btnLetter_Click);
            // 
            // flatButton37
            // 
            flatButton37.BorderColor = Color.Empty;
            flatButton37.Dock = DockStyle.Fill;
            flatButton37.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            flatButton37.IsPopup = true;
            flatButton37.Location = new System.Drawing.Point(411, 171);
            flatButton37.Name = "flatButton37";
            flatButton37.Size = new System.Drawing.Size(62, 52);
            // TabIndex 36 = 3*10+6, which matches its cell at column 6 of row 3.
            flatButton37.TabIndex = 36;
            flatButton37.Tag = "n";
            flatButton37.Text = "N";
            flatButton37.TextAlign = ContentAlignment.MiddleCenter;
            flatButton37.Click += new EventHandler(btnLetter_Click);
            // 
            // flatButton36
            // 
            flatButton36.BorderColor = Color.Empty;
            flatButton36.Dock = DockStyle.Fill;
            flatButton36.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            flatButton36.IsPopup = true;
            flatButton36.Location = new System.Drawing.Point(343, 171);
            flatButton36.Name = "flatButton36";
            flatButton36.Size = new System.Drawing.Size(62, 52);
            flatButton36.TabIndex = 35;
            // Like the other letter keys, the Tag is the single character to type. SendKeys would
            // read a Tag containing its special characters, such as + ^ % ~ or braces, as a
            // command instead of as text.
            flatButton36.Tag = "b";
            flatButton36.Text = "B";
            flatButton36.TextAlign = ContentAlignment.MiddleCenter;
            flatButton36.Click += new EventHandler(btnLetter_Click);
            // 
            // flatButton35
            // 
            flatButton35.BorderColor = Color.Empty;
            flatButton35.Dock = DockStyle.Fill;
            flatButton35.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            flatButton35.IsPopup = true;
            // 275 = 3+68*4, the fifth column.
            flatButton35.Location = new System.Drawing.Point(275, 171);
            flatButton35.Name = "flatButton35";
            flatButton35.Size = new System.Drawing.Size(62, 52);
            flatButton35.TabIndex = 34;
            flatButton35.Tag = "v";
            flatButton35.Text = "V";
            flatButton35.TextAlign = ContentAlignment.MiddleCenter;
            flatButton35.Click += new EventHandler(btnLetter_Click);
            // 
            // flatButton34
            // 
            flatButton34.BorderColor = Color.Empty;
            flatButton34.Dock = DockStyle.Fill;
            flatButton34.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            flatButton34.IsPopup = true;
            flatButton34.Location = new System.Drawing.Point(207, 171);
            flatButton34.Name = "flatButton34";
            flatButton34.Size = new System.Drawing.Size(62, 52);
            // TabIndex 33 puts this key directly after x in the tab order.
            flatButton34.TabIndex = 33;
            flatButton34.Tag = "c";
            flatButton34.Text = "C";
            flatButton34.TextAlign = ContentAlignment.MiddleCenter;
            flatButton34.Click += new EventHandler(btnLetter_Click);
            // 
            // flatButton33
            // 
            flatButton33.BorderColor = Color.Empty;
            flatButton33.Dock = DockStyle.Fill;
            flatButton33.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            flatButton33.IsPopup = true;
            // 139 = 3+68*2, the third column.
            flatButton33.Location = new System.Drawing.Point(139, 171);
            flatButton33.Name = "flatButton33";
            flatButton33.Size = new System.Drawing.Size(62, 52);
            flatButton33.TabIndex = 32;
            flatButton33.Tag = "x";
            flatButton33.Text = "X";
            flatButton33.TextAlign = ContentAlignment.MiddleCenter;
            flatButton33.Click += new EventHandler(btnLetter_Click);
            // 
            // flatButton32
            // 
            flatButton32.BorderColor = Color.Empty;
            flatButton32.Dock = DockStyle.Fill;
            flatButton32.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            flatButton32.IsPopup = true;
            flatButton32.Location = new System.Drawing.Point(71, 171);
            flatButton32.Name = "flatButton32";
            flatButton32.Size = new System.Drawing.Size(62, 52);
            flatButton32.TabIndex = 31;
            // z starts the letters of the bottom row one cell in, because column 0 of that row
            // holds the 输入法 key.
            flatButton32.Tag = "z";
            flatButton32.Text = "Z";
            flatButton32.TextAlign = ContentAlignment.MiddleCenter;
            flatButton32.Click += new EventHandler(btnLetter_Click);
            // 
            // flatButton31
            // 
            flatButton31.BorderColor = Color.Empty;
            flatButton31.Dock = DockStyle.Fill;
            flatButton31.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            flatButton31.IsPopup = true;
            // Column 0 of row 3, with TabIndex 30 = 3*10+0.
            flatButton31.Location = new System.Drawing.Point(3, 171);
            flatButton31.Name = "flatButton31";
            flatButton31.Size = new System.Drawing.Size(62, 52);
            flatButton31.TabIndex = 30;
            // In SendKeys, ^ and + are the prefixes for Ctrl and Shift. This Tag carries the two
            // modifiers and no other key, and btnLetter_Click follows it with a second send for
            // this key only.
            flatButton31.Tag = "^+";
            // Besides the Enter and close keys, this is the only bottom-row key whose caption is
            // not the letter it sends.
            flatButton31.Text = "输入法";
            flatButton31.TextAlign = ContentAlignment.MiddleCenter;
            flatButton31.Click += new EventHandler(btnLetter_Click);
            // 
            // flatButton30
            // 
            flatButton30.BorderColor = Color.Empty;
            flatButton30.Dock = DockStyle.Fill;
            // The only key set in the 宋体 font; every other key uses 12-point Arial.
            flatButton30.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            flatButton30.IsPopup = true;
            // Column 9 of row 2: X = 3+68*9 = 615 and Y = 3+56*2 = 115.
            flatButton30.Location = new System.Drawing.Point(615, 115);
            flatButton30.Name = "flatButton30";
            flatButton30.Size = new System.Drawing.Size(64, 50);
            flatButton30.TabIndex = 29;
            // {BACKSPACE} is the SendKeys code for Backspace. Each press removes the character
            // before the caret in the focused text box, or the selected text if there is a
            // selection.
            flatButton30.Tag = "{BACKSPACE}";
            flatButton30.Text = "退格";
            flatButton30.TextAlign = ContentAlignment.MiddleCenter;
            flatButton30.Click += new EventHandler(btnLetter_Click);
            // 
            // flatButton29
            // 
            flatButton29.BorderColor = Color.Empty;
            flatButton29.Dock = DockStyle.Fill;
            flatButton29.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            flatButton29.IsPopup = true;
            flatButton29.Location = new System.Drawing.Point(547, 115);
            flatButton29.Name = "flatButton29";
            flatButton29.Size = new System.Drawing.Size(62, 50);
            flatButton29.TabIndex = 28;
            // l ends the letters of row 2 in column 8, leaving column 9 to the backspace key.
            flatButton29.Tag = "l";
            flatButton29.Text = "L";
            flatButton29.TextAlign = ContentAlignment.MiddleCenter;
            flatButton29.Click += new EventHandler(btnLetter_Click);
            // 
            // flatButton28
            // 
            flatButton28.BorderColor = Color.Empty;
            flatButton28.Dock = DockStyle.Fill;
            flatButton28.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            flatButton28.IsPopup = true;
            // 479 = 3+68*7, the eighth column.
            flatButton28.Location = new System.Drawing.Point(479, 115);
            flatButton28.Name = "flatButton28";
            flatButton28.Size = new System.Drawing.Size(62, 50);
            flatButton28.TabIndex = 27;
            flatButton28.Tag = "k";
            flatButton28.Text = "K";
            flatButton28.TextAlign = ContentAlignment.MiddleCenter;
            flatButton28.Click += new EventHandler(btnLetter_Click);
            // 
            // flatButton27
            // 
            flatButton27.BorderColor = Color.Empty;
            flatButton27.Dock = DockStyle.Fill;
            flatButton27.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            flatButton27.IsPopup = true;
            flatButton27.Location = new System.Drawing.Point(411, 115);
            flatButton27.Name = "flatButton27";
            flatButton27.Size = new System.Drawing.Size(62, 50);
            // TabIndex 26 = 2*10+6, column 6 of row 2.
            flatButton27.TabIndex = 26;
            flatButton27.Tag = "j";
            flatButton27.Text = "J";
            flatButton27.TextAlign = ContentAlignment.MiddleCenter;
            flatButton27.Click += new EventHandler(btnLetter_Click);
            // 
            // flatButton26
            // 
            flatButton26.BorderColor = Color.Empty;
            flatButton26.Dock = DockStyle.Fill;
            flatButton26.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            flatButton26.IsPopup = true;
            flatButton26.Location = new System.Drawing.Point(343, 115);
            flatButton26.Name = "flatButton26";
            flatButton26.Size = new System.Drawing.Size(62, 50);
            flatButton26.TabIndex = 25;
            flatButton26.Tag = "h";
            flatButton26.Text = "H";
            flatButton26.TextAlign = ContentAlignment.MiddleCenter;
            flatButton26.Click += new EventHandler(btnLetter_Click);
            // 
            // flatButton25
            // 
            flatButton25.BorderColor = Color.Empty;
            flatButton25.Dock = DockStyle.Fill;
            flatButton25.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            flatButton25.IsPopup = true;
            flatButton25.Location = new System.Drawing.Point(275, 115);
            flatButton25.Name = "flatButton25";
            flatButton25.Size = new System.Drawing.Size(62, 50);
            // Worked index: flatButton25 sits at row (25-1)/10 = 2 and column (25-1)%10 = 4, with
            // TabIndex 24.
            flatButton25.TabIndex = 24;
            flatButton25.Tag = "g";
            flatButton25.Text = "G";
            flatButton25.TextAlign = ContentAlignment.MiddleCenter;
            flatButton25.Click += new EventHandler(btnLetter_Click);
            // 
            // flatButton24
            // 
            flatButton24.BorderColor = Color.Empty;
            flatButton24.Dock = DockStyle.Fill;
            flatButton24.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            flatButton24.IsPopup = true;
            // 207 = 3+68*3, the fourth column.
            flatButton24.Location = new System.Drawing.Point(207, 115);
            flatButton24.Name = "flatButton24";
            flatButton24.Size = new System.Drawing.Size(62, 50);
            flatButton24.TabIndex = 23;
            flatButton24.Tag = "f";
            flatButton24.Text = "F";
            flatButton24.TextAlign = ContentAlignment.MiddleCenter;
            flatButton24.Click += new EventHandler(btnLetter_Click);
            // 
            // flatButton23
            // 
            flatButton23.BorderColor = Color.Empty;
            flatButton23.Dock = DockStyle.Fill;
            flatButton23.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            flatButton23.IsPopup = true;
            flatButton23.Location = new System.Drawing.Point(139, 115);
            flatButton23.Name = "flatButton23";
            flatButton23.Size = new System.Drawing.Size(62, 50);
            flatButton23.TabIndex = 22;
            flatButton23.Tag = "d";
            flatButton23.Text = "D";
            flatButton23.TextAlign = ContentAlignment.MiddleCenter;
            flatButton23.Click += new EventHandler(btnLetter_Click);
            // 
            // flatButton22
            // 
            flatButton22.BorderColor = Color.Empty;
            flatButton22.Dock = DockStyle.Fill;
            flatButton22.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            flatButton22.IsPopup = true;
            // Every key of row 2 has Y = 115 = 3+56*2.
            flatButton22.Location = new System.Drawing.Point(71, 115);
            flatButton22.Name = "flatButton22";
            flatButton22.Size = new System.Drawing.Size(62, 50);
            flatButton22.TabIndex = 21;
            flatButton22.Tag = "s";
            flatButton22.Text = "S";
            flatButton22.TextAlign = ContentAlignment.MiddleCenter;
            flatButton22.Click += new EventHandler(btnLetter_Click);
            // 
            // flatButton21
            // 
            flatButton21.BorderColor = Color.Empty;
            flatButton21.Dock = DockStyle.Fill;
            flatButton21.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            flatButton21.IsPopup = true;
            flatButton21.Location = new System.Drawing.Point(3, 115);
            flatButton21.Name = "flatButton21";
            flatButton21.Size = new System.Drawing.Size(62, 50);
            flatButton21.TabIndex = 20;
            // Row 2 starts at column 0 with a. It holds the nine letters a to l and ends with
            // backspace in column 9.
            flatButton21.Tag = "a";
            flatButton21.Text = "A";
            flatButton21.TextAlign = ContentAlignment.MiddleCenter;
            flatButton21.Click += new EventHandler(btnLetter_Click);
            // 
            // flatButton20
            // 
            flatButton20.BorderColor = Color.Empty;
            flatButton20.Dock = DockStyle.Fill;
            flatButton20.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            flatButton20.IsPopup = true;
            // Column 9 of row 1, where Y = 59 = 3+56*1.
            flatButton20.Location = new System.Drawing.Point(615, 59);
            flatButton20.Name = "flatButton20";
            flatButton20.Size = new System.Drawing.Size(64, 50);
            flatButton20.TabIndex = 19;
            // p closes row 1 in the last column, which the column styles below make narrower than
            // the other nine.
            flatButton20.Tag = "p";
            flatButton20.Text = "P";
            flatButton20.TextAlign = ContentAlignment.MiddleCenter;
            flatButton20.Click += new EventHandler(btnLetter_Click);
            // 
            // flatButton19
            // 
            flatButton19.BorderColor = Color.Empty;
            flatButton19.Dock = DockStyle.Fill;
            flatButton19.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            flatButton19.IsPopup = true;
            flatButton19.Location = new System.Drawing.Point(547, 59);
            flatButton19.Name = "flatButton19";
            flatButton19.Size = new System.Drawing.Size(62, 50);
            flatButton19.TabIndex = 18;
            flatButton19.Tag = "o";
            flatButton19.Text = "O";
            flatButton19.TextAlign = ContentAlignment.MiddleCenter;
            flatButton19.Click += new EventHandler(btnLetter_Click);
            // 
            // flatButton18
            // 
            flatButton18.BorderColor = Color.Empty;
            flatButton18.Dock = DockStyle.Fill;
            flatButton18.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            flatButton18.IsPopup = true;
            flatButton18.Location = new System.Drawing.Point(479, 59);
            flatButton18.Name = "flatButton18";
            flatButton18.Size = new System.Drawing.Size(62, 50);
            flatButton18.TabIndex = 17;
            // i sits between u and o, in column 7 of row 1.
            flatButton18.Tag = "i";
            flatButton18.Text = "I";
            flatButton18.TextAlign = ContentAlignment.MiddleCenter;
            flatButton18.Click += new EventHandler(btnLetter_Click);
            // 
            // flatButton17
            // 
            flatButton17.BorderColor = Color.Empty;
            flatButton17.Dock = DockStyle.Fill;
            flatButton17.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            flatButton17.IsPopup = true;
            flatButton17.Location = new System.Drawing.Point(411, 59);
            flatButton17.Name = "flatButton17";
            flatButton17.Size = new System.Drawing.Size(62, 50);
            flatButton17.TabIndex = 16;
            flatButton17.Tag = "u";
            flatButton17.Text = "U";
            flatButton17.TextAlign = ContentAlignment.MiddleCenter;
            flatButton17.Click += new EventHandler(btnLetter_Click);
            // 
            // flatButton16
            // 
            flatButton16.BorderColor = Color.Empty;
            flatButton16.Dock = DockStyle.Fill;
            flatButton16.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            flatButton16.IsPopup = true;
            flatButton16.Location = new System.Drawing.Point(343, 59);
            flatButton16.Name = "flatButton16";
            flatButton16.Size = new System.Drawing.Size(62, 50);
            flatButton16.TabIndex = 15;
            // y is at column 5 of row 1, between t and u.
            flatButton16.Tag = "y";
            flatButton16.Text = "Y";
            flatButton16.TextAlign = ContentAlignment.MiddleCenter;
            flatButton16.Click += new EventHandler(btnLetter_Click);
            // 
            // flatButton15
            // 
            flatButton15.BorderColor = Color.Empty;
            flatButton15.Dock = DockStyle.Fill;
            flatButton15.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            flatButton15.IsPopup = true;
            flatButton15.Location = new System.Drawing.Point(275, 59);
            flatButton15.Name = "flatButton15";
            flatButton15.Size = new System.Drawing.Size(62, 50);
            flatButton15.TabIndex = 14;
            flatButton15.Tag = "t";
            flatButton15.Text = "T";
            flatButton15.TextAlign = ContentAlignment.MiddleCenter;
            flatButton15.Click += new EventHandler(btnLetter_Click);
            // 
            // flatButton14
            // 
            flatButton14.BorderColor = Color.Empty;
            flatButton14.Dock = DockStyle.Fill;
            flatButton14.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            flatButton14.IsPopup = true;
            flatButton14.Location = new System.Drawing.Point(207, 59);
            flatButton14.Name = "flatButton14";
            flatButton14.Size = new System.Drawing.Size(62, 50);
            flatButton14.TabIndex = 13;
            flatButton14.Tag = "r";
            flatButton14.Text = "R";
            flatButton14.TextAlign = ContentAlignment.MiddleCenter;
            flatButton14.Click += new EventHandler(btnLetter_Click);
            // 
            // flatButton13
            // 
            flatButton13.BorderColor = Color.Empty;
            flatButton13.Dock = DockStyle.Fill;
            flatButton13.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            flatButton13.IsPopup = true;
            flatButton13.Location = new System.Drawing.Point(139, 59);
            flatButton13.Name = "flatButton13";
            flatButton13.Size = new System.Drawing.Size(62, 50);
            flatButton13.TabIndex = 12;
            flatButton13.Tag = "e";
            flatButton13.Text = "E";
            flatButton13.TextAlign = ContentAlignment.MiddleCenter;
            flatButton13.Click += new EventHandler(btnLetter_Click);
            // 
            // flatButton12
            // 
            flatButton12.BorderColor = Color.Empty;
            flatButton12.Dock = DockStyle.Fill;
            flatButton12.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            flatButton12.IsPopup = true;
            flatButton12.Location = new System.Drawing.Point(71, 59);
            flatButton12.Name = "flatButton12";
            flatButton12.Size = new System.Drawing.Size(62, 50);
            flatButton12.TabIndex = 11;
            flatButton12.Tag = "w";
            flatButton12.Text = "W";
            flatButton12.TextAlign = ContentAlignment.MiddleCenter;
            flatButton12.Click += new EventHandler(btnLetter_Click);
            // 
            // flatButton11
            // 
            flatButton11.BorderColor = Color.Empty;
            flatButton11.Dock = DockStyle.Fill;
            flatButton11.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            flatButton11.IsPopup = true;
            flatButton11.Location = new System.Drawing.Point(3, 59);
            flatButton11.Name = "flatButton11";
            flatButton11.Size = new System.Drawing.Size(62, 50);
            flatButton11.TabIndex = 10;
            // Row 1 holds the ten letters q to p, left to right in QWERTY order, with TabIndex 10
            // to 19.
            flatButton11.Tag = "q";
            flatButton11.Text = "Q";
            flatButton11.TextAlign = ContentAlignment.MiddleCenter;
            flatButton11.Click += new EventHandler(btnLetter_Click);
            // 
            // flatButton10
            // 
            flatButton10.BorderColor = Color.Empty;
            flatButton10.Dock = DockStyle.Fill;
            flatButton10.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            flatButton10.IsPopup = true;
            // Column 9 of row 0: X = 615 and Y = 3, the top row's own margin.
            flatButton10.Location = new System.Drawing.Point(615, 3);
            flatButton10.Name = "flatButton10";
            flatButton10.Size = new System.Drawing.Size(64, 50);
            flatButton10.TabIndex = 9;
            // 0 follows 9 in column 9. Each digit key sends its digit unchanged.
            flatButton10.Tag = "0";
            flatButton10.Text = "0";
            flatButton10.TextAlign = ContentAlignment.MiddleCenter;
            flatButton10.Click += new EventHandler(btnLetter_Click);
            // 
            // flatButton9
            // 
            flatButton9.BorderColor = Color.Empty;
            flatButton9.Dock = DockStyle.Fill;
            flatButton9.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            flatButton9.IsPopup = true;
            flatButton9.Location = new System.Drawing.Point(547, 3);
            flatButton9.Name = "flatButton9";
            flatButton9.Size = new System.Drawing.Size(62, 50);
            flatButton9.TabIndex = 8;
            flatButton9.Tag = "9";
            flatButton9.Text = "9";
            flatButton9.TextAlign = ContentAlignment.MiddleCenter;
            flatButton9.Click += new EventHandler(btnLetter_Click);
            // 
            // flatButton8
            // 
            flatButton8.BorderColor = Color.Empty;
            flatButton8.Dock = DockStyle.Fill;
            flatButton8.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            flatButton8.IsPopup = true;
            flatButton8.Location = new System.Drawing.Point(479, 3);
            flatButton8.Name = "flatButton8";
            flatButton8.Size = new System.Drawing.Size(62, 50);
            // TabIndex 7 = 0*10+7, column 7 of the top row.
            flatButton8.TabIndex = 7;
            flatButton8.Tag = "8";
            flatButton8.Text = "8";
            flatButton8.TextAlign = ContentAlignment.MiddleCenter;
            flatButton8.Click += new EventHandler(btnLetter_Click);
            // 
            // flatButton7
            // 
            flatButton7.BorderColor = Color.Empty;
            flatButton7.Dock = DockStyle.Fill;
            flatButton7.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            flatButton7.IsPopup = true;
            flatButton7.Location = new System.Drawing.Point(411, 3);
            flatButton7.Name = "flatButton7";
            flatButton7.Size = new System.Drawing.Size(62, 50);
            flatButton7.TabIndex = 6;
            flatButton7.Tag = "7";
            flatButton7.Text = "7";
            flatButton7.TextAlign = ContentAlignment.MiddleCenter;
            flatButton7.Click += new EventHandler(btnLetter_Click);
            // 
            // flatButton6
            // 
            flatButton6.BorderColor = Color.Empty;
            flatButton6.Dock = DockStyle.Fill;
            flatButton6.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            flatButton6.IsPopup = true;
            flatButton6.Location = new System.Drawing.Point(343, 3);
            flatButton6.Name = "flatButton6";
            flatButton6.Size = new System.Drawing.Size(62, 50);
            flatButton6.TabIndex = 5;
            flatButton6.Tag = "6";
            flatButton6.Text = "6";
            flatButton6.TextAlign = ContentAlignment.MiddleCenter;
            flatButton6.Click += new EventHandler(btnLetter_Click);
            // 
            // flatButton5
            // 
            flatButton5.BorderColor = Color.Empty;
            flatButton5.Dock = DockStyle.Fill;
            flatButton5.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            flatButton5.IsPopup = true;
            flatButton5.Location = new System.Drawing.Point(275, 3);
            flatButton5.Name = "flatButton5";
            flatButton5.Size = new System.Drawing.Size(62, 50);
            flatButton5.TabIndex = 4;
            flatButton5.Tag = "5";
            flatButton5.Text = "5";
            flatButton5.TextAlign = ContentAlignment.MiddleCenter;
            flatButton5.Click += new EventHandler(btnLetter_Click);
            // 
            // flatButton4
            // 
            flatButton4.BorderColor = Color.Empty;
            flatButton4.Dock = DockStyle.Fill;
            flatButton4.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            flatButton4.IsPopup = true;
            // 207 = 3+68*3, the fourth column of the digit row.
            flatButton4.Location = new System.Drawing.Point(207, 3);
            flatButton4.Name = "flatButton4";
            flatButton4.Size = new System.Drawing.Size(62, 50);
            flatButton4.TabIndex = 3;
            flatButton4.Tag = "4";
            flatButton4.Text = "4";
            flatButton4.TextAlign = ContentAlignment.MiddleCenter;
            flatButton4.Click += new EventHandler(btnLetter_Click);
            // 
            // flatButton3
            // 
            flatButton3.BorderColor = Color.Empty;
            flatButton3.Dock = DockStyle.Fill;
            flatButton3.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            flatButton3.IsPopup = true;
            flatButton3.Location = new System.Drawing.Point(139, 3);
            flatButton3.Name = "flatButton3";
            flatButton3.Size = new System.Drawing.Size(62, 50);
            flatButton3.TabIndex = 2;
            flatButton3.Tag = "3";
            flatButton3.Text = "3";
            flatButton3.TextAlign = ContentAlignment.MiddleCenter;
            flatButton3.Click += new EventHandler(btnLetter_Click);
            // 
            // flatButton2
            // 
            flatButton2.BorderColor = Color.Empty;
            flatButton2.Dock = DockStyle.Fill;
            flatButton2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            flatButton2.IsPopup = true;
            flatButton2.Location = new System.Drawing.Point(71, 3);
            flatButton2.Name = "flatButton2";
            flatButton2.Size = new System.Drawing.Size(62, 50);
            flatButton2.TabIndex = 1;
            flatButton2.Tag = "2";
            flatButton2.Text = "2";
            flatButton2.TextAlign = ContentAlignment.MiddleCenter;
            flatButton2.Click += new EventHandler(btnLetter_Click);
            // 
            // btnLetter
            // 
            btnLetter.BorderColor = Color.Empty;
            btnLetter.Dock = DockStyle.Fill;
            btnLetter.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            btnLetter.IsPopup = true;
            // The origin cell (0,0). X = 3 and Y = 3 are just the key's own margin inside the
            // cell.
            btnLetter.Location = new System.Drawing.Point(3, 3);
            btnLetter.Name = "btnLetter";
            btnLetter.Size = new System.Drawing.Size(62, 50);
            btnLetter.TabIndex = 0;
            // The key that sends 1. Its field name matches the shared handler's name, but it is a
            // digit key like the others in this row.
            btnLetter.Tag = "1";
            btnLetter.Text = "1";
            btnLetter.TextAlign = ContentAlignment.MiddleCenter;
            btnLetter.Click += new EventHandler(btnLetter_Click);
            // 
            // tableLayoutPanel2
            // 
            tableLayoutPanel2.ColumnCount = 10;
            // Nine columns at 10.10101 percent and the last at 9.090908 percent sum to about 100.
            // At the 682-pixel width set below, that is roughly 68.9 pixels for each of the first
            // nine columns and 62 for the last.
            tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 10.10101F));
            tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 10.10101F));
            tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 10.10101F));
            tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 10.10101F));
            tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 10.10101F));
            tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 10.10101F));
            tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 10.10101F));
            tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 10.10101F));
            tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 10.10101F));
            tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 9.090908F));
            // Controls.Add(control, column, row) fixes each key's cell. The adds run from the
            // bottom-right cell back to the top-left, but the cell, not the order of the calls,
            // decides where a key appears.
            tableLayoutPanel2.Controls.Add(btnEnter, 9, 3);
            tableLayoutPanel2.Controls.Add(btnClose, 8, 3);
            tableLayoutPanel2.Controls.Add(flatButton38, 7, 3);
            tableLayoutPanel2.Controls.Add(flatButton37, 6, 3);
            tableLayoutPanel2.Controls.Add(flatButton36, 5, 3);
            tableLayoutPanel2.Controls.Add(flatButton35, 4, 3);
            tableLayoutPanel2.Controls.Add(flatButton34, 3, 3);
            tableLayoutPanel2.Controls.Add(flatButton33, 2, 3);
            tableLayoutPanel2.Controls.Add(flatButton32, 1, 3);
            tableLayoutPanel2.Controls.Add(flatButton31, 0, 3);
            tableLayoutPanel2.Controls.Add(flatButton30, 9, 2);
            tableLayoutPanel2.Controls.Add(flatButton29, 8, 2);
            tableLayoutPanel2.Controls.Add(flatButton28, 7, 2);
            tableLayoutPanel2.Controls.Add(flatButton27, 6, 2);
            tableLayoutPanel2.Controls.Add(flatButton26, 5, 2);
            tableLayoutPanel2.Controls.Add(flatButton25, 4, 2);
            tableLayoutPanel2.Controls.Add(flatButton24, 3, 2);
            tableLayoutPanel2.Controls.Add(flatButton23, 2, 2);
            tableLayoutPanel2.Controls.Add(flatButton22, 1, 2);
            tableLayoutPanel2.Controls.Add(flatButton21, 0, 2);
            tableLayoutPanel2.Controls.Add(flatButton20, 9, 1);
            tableLayoutPanel2.Controls.Add(flatButton19, 8, 1);
            tableLayoutPanel2.Controls.Add(flatButton18, 7, 1);
            tableLayoutPanel2.Controls.Add(flatButton17, 6, 1);
            tableLayoutPanel2.Controls.Add(flatButton16, 5, 1);
            tableLayoutPanel2.Controls.Add(flatButton15, 4, 1);
            tableLayoutPanel2.Controls.Add(flatButton14, 3, 1);
            tableLayoutPanel2.Controls.Add(flatButton13, 2, 1);
            tableLayoutPanel2.Controls.Add(flatButton12, 1, 1);
            tableLayoutPanel2.Controls.Add(flatButton11, 0, 1);
            tableLayoutPanel2.Controls.Add(flatButton10, 9, 0);
            tableLayoutPanel2.Controls.Add(flatButton9, 8, 0);
            tableLayoutPanel2.Controls.Add(flatButton8, 7, 0);
            tableLayoutPanel2.Controls.Add(flatButton7, 6, 0);
            tableLayoutPanel2.Controls.Add(flatButton6, 5, 0);
            tableLayoutPanel2.Controls.Add(flatButton5, 4, 0);
            tableLayoutPanel2.Controls.Add(flatButton4, 3, 0);
            tableLayoutPanel2.Controls.Add(flatButton3, 2, 0);
            tableLayoutPanel2.Controls.Add(flatButton2, 1, 0);
            tableLayoutPanel2.Controls.Add(btnLetter, 0, 0);
            // ShowKeyboard replaces this position every time it opens the keyboard. The panel is
            // in no container before then, so this value never decides where it appears.
            tableLayoutPanel2.Location = new System.Drawing.Point(0, 40);
            tableLayoutPanel2.Name = "tableLayoutPanel2";
            // Four rows of 25 percent each. At the 226-pixel height set below, each row is about
            // 56.5 pixels tall.
            tableLayoutPanel2.RowCount = 4;
            tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 25F));
            tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 25F));
            tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 25F));
            tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 25F));
            tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            // ShowKeyboard compares this 682 by 226 size against the parent's free space to decide
            // where to open. Changing the size changes that placement.
            tableLayoutPanel2.Size = new System.Drawing.Size(682, 226);
            tableLayoutPanel2.TabIndex = 6;
            // The transparent background lets the parent's background show through the margins
            // between the keys.
            tableLayoutPanel2.BackColor = System.Drawing.Color.Transparent;
            // The panel stays hidden until ShowKeyboard runs, and it is also outside every
            // container until then.
            tableLayoutPanel2.Visible = false;
            tableLayoutPanel2.ResumeLayout(false);
        }

        #endregion

        #region 构造控件

        /// <summary>
        /// 构造函数
        /// </summary>
        public KeyBox()
        {
            // The panel must exist before the handlers below are attached, because ShowKeyboard
            // reads its Width and Height and makes it visible.
            InitializeKeyBoard();
            // Entering the box, whether by Tab or by mouse, opens the keyboard and selects the
            // existing text.
            this.Enter += new EventHandler(KeyBox_Enter);
            // A click also opens the keyboard. This covers the case where the box already has
            // focus, so Enter does not fire again, for example after the close key has hidden the
            // grid while focus stayed in the box.
            this.Click += new EventHandler(KeyBox_Click);
            // Leaving the box hides the panel but keeps it in the parent's Controls, so the next
            // ShowKeyboard reuses the same panel.
            this.Leave += new EventHandler(KeyBox_Leave);
        }
        #endregion
        /// <summary>
        /// 显示键盘
        /// </summary>
        private void ShowKeyboard() {
            // Visible must be set back to true because Leave and the close key set it to false.
            // The panel is reused on every opening and never rebuilt.
            tableLayoutPanel2.Visible = true;
            // The panel starts left-aligned with the box and directly under it. Both values are in
            // the parent's client coordinates, because the box's Location is relative to its
            // parent.
            int left = this.Location.X;
            int top = this.Location.Y + this.Height;
            // The keyboard opens directly below the box, in the parent's client coordinates. If
            // the 682-wide panel would run past the parent's right edge, it moves left so its
            // right edge meets the parent's. Example: a box at X=100 in a 700-wide parent leaves
            // 700-100=600 < 682, so Left = 700-682 = 18. A parent narrower than 682 gives a
            // negative Left. If it would run past the bottom edge, it opens above the box instead.
            if (this.Parent.Width - this.Location.X < tableLayoutPanel2.Width) {
                left = this.Parent.Width - tableLayoutPanel2.Width;
            }
            // For example, a 30-high box at Y=300 in a 500-high parent gives top = 330, and
            // 500-330 = 170 < 226. So top becomes 300-226 = 74, and the panel ends exactly at the
            // box's top edge. A box near the top of a short parent can get a negative top.
            if (this.Parent.Height - top < tableLayoutPanel2.Height) {
                top = this.Location.Y - tableLayoutPanel2.Height;
            }
            tableLayoutPanel2.Location = new Point(left, top);
            // Puts the panel into the same container as the box, so the coordinates computed above
            // apply to it. This add runs on every opening.
            this.Parent.Controls.Add(tableLayoutPanel2);
            // Resumes the parent's layout without forcing an immediate layout pass.
            this.Parent.ResumeLayout(false);
            // Moves the panel to the top of the parent's z-order, so it covers any sibling
            // controls it overlaps, including ones added after the box.
            tableLayoutPanel2.BringToFront();
        }
        /// <summary>
        /// ShowKeyboard runs first and SelectAll second, so the first key pressed replaces all of
        /// the previous text instead of adding to it.
        /// </summary>
        void KeyBox_Enter(object sender, EventArgs e) {
            ShowKeyboard();
            SelectAll();
        }

        /// <summary>
        /// Only hides the panel. The text and the panel's position stay as they are.
        /// </summary>
        void KeyBox_Leave(object sender, EventArgs e) {
            tableLayoutPanel2.Visible = false;
        }
        /// <summary>
        /// Focus comes first because SendKeys delivers to the focused control. A click on a box
        /// that already has focus raises no Enter, so ShowKeyboard is called directly here.
        /// </summary>
        void KeyBox_Click(object sender, EventArgs e) {
            this.Focus();
            ShowKeyboard();
        }

        /// <summary>
        /// Sends the clicked key's Tag through SendKeys.Send, which queues the keystrokes to the
        /// active application, where the focused control, normally this box, receives them. For
        /// example, the key captioned G has Tag g and types g, and the 确定 key's Tag {ENTER} arrives
        /// as one Enter press.
        /// </summary>
        private void btnLetter_Click(object sender, EventArgs e) {
            // Every key wired to this handler is a FlatButton with a Tag set. btnClose, the one
            // key without a Tag, is wired to a different handler.
            var btn = sender as FlatButton;
            SendKeys.Send(btn.Tag.ToString());
            // For the 输入法 key only, the Ctrl and Shift send is followed by "+ ", which SendKeys
            // reads as Shift plus a space.
            if (btn.Tag.ToString() == "^+")
                SendKeys.Send("+ ");
        }
        /// <summary>
        /// Hides the panel only. The text is untouched, and a later click on the box or a new Enter
        /// reopens the same panel.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e) {
            tableLayoutPanel2.Visible = false;
        }
    }
}
