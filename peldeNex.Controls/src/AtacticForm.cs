namespace peldeNex.Controls
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// 自定义窗口
    /// </summary>
    public partial class AtacticForm : Form
    {
        private int _oldX = 0;
        private int _oldY = 0;
        private bool _canMove = false;
        private bool _canChange = false;
        private bool _exitOrMinimized = false;
        private bool _move = true;
        private bool _resize = true;

        /// <summary>
        /// Initializes a new instance of the <see cref="AtacticForm"/> class.
        /// </summary>
        public AtacticForm()
        {
            // InitializeComponent must run first, since it loads imgs from resources. Indexes 0/1
            // are the close button's normal/hover images and 2/3 the minimise button's.
            InitializeComponent();
            picClose.Image = imgs.Images[0];
            picMinSize.Image = imgs.Images[2];
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AtacticForm"/> class.
        /// </summary>
        /// <param name="title">The title.</param>
        public AtacticForm(string title)
            : this()
        {
            Text = title;
            lblTitle.Text = title;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AtacticForm"/> class.
        /// </summary>
        /// <param name="title">The title.</param>
        /// <param name="icon">The icon.</param>
        public AtacticForm(string title, string icon)
            : this(title)
        {
            if (!string.IsNullOrEmpty(icon))
            {
                // The path is relative to the process working directory, not the assembly folder.
                // The same file must load both as an Icon and as an Image.
                Icon = new Icon("Images/" + icon);
                picIcon.BackgroundImage = Image.FromFile("Images/" + icon);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AtacticForm"/> class.
        /// </summary>
        /// <param name="title">The title.</param>
        /// <param name="icon">The icon.</param>
        /// <param name="exitOrMinimized">if set to <c>true</c> [exit or minimized].</param>
        public AtacticForm(string title, string icon, bool exitOrMinimized)
            : this(title, icon)
        {
            // Without tray mode the notify icon stays hidden and closing really closes the form.
            if (exitOrMinimized)
            {
                _exitOrMinimized = exitOrMinimized;
                // This reuses the icon path without the empty check in the previous constructor,
                // so tray mode needs a non-empty icon name.
                notifyIcon.Icon = new Icon("Images/" + icon);
                notifyIcon.Visible = true;
                notifyIcon.Text = title;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AtacticForm"/> class.
        /// </summary>
        /// <param name="title">The title.</param>
        /// <param name="icon">The icon.</param>
        /// <param name="exitOrMinimized">if set to <c>true</c> [exit or minimized].</param>
        /// <param name="contextMenu">The context menu.</param>
        public AtacticForm(string title, string icon, bool exitOrMinimized, ContextMenu contextMenu)
            : this(title, icon, exitOrMinimized)
        {
            // A null menu keeps the designer's default strip with its exit item. A non-null
            // ContextMenu is assigned alongside that strip.
            if (contextMenu != null)
                notifyIcon.ContextMenu = contextMenu;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AtacticForm" /> class.
        /// </summary>
        /// <param name="title">The title.</param>
        /// <param name="icon">The icon.</param>
        /// <param name="exitOrMinimized">if set to <c>true</c> [exit or minimized].</param>
        /// <param name="contextMenu">The context menu.</param>
        /// <param name="showMinimized">if set to <c>true</c> [show minimized].</param>
        /// <param name="canMove">if set to <c>true</c> [can move].</param>
        /// <param name="canResize">if set to <c>true</c> [can resize].</param>
        public AtacticForm(string title, string icon, bool exitOrMinimized, ContextMenu contextMenu, bool showMinimized, bool canMove, bool canResize)
            : this(title, icon, exitOrMinimized, contextMenu)
        {
            // The close button keeps its designer position, so hiding the minimise button leaves a
            // gap to its left.
            if (!showMinimized)
                picMinSize.Visible = false;
            _move = canMove;
            _resize = canResize;
        }

        /// <summary>
        /// The title label and icon share these handlers. Their own coordinates are used
        /// consistently between down and move, so dragging any of them moves the form.
        /// </summary>
        private void pnlTop_MouseDown(object sender, MouseEventArgs e)
        {
            _canMove = true;
            _oldX = e.X;
            _oldY = e.Y;
        }

        private void pnlTop_MouseUp(object sender, MouseEventArgs e)
        {
            _canMove = false;
        }

        /// <summary>
        /// e.X - _oldX is the cursor's offset from where it was grabbed. For example, a grab at 10
        /// followed by a move reading 15 shifts the form 5 pixels right. The control moves with the
        /// form, so the grab point stays under the cursor.
        /// </summary>
        private void pnlTop_MouseMove(object sender, MouseEventArgs e)
        {
            if (_move)
            {
                if (_canMove)
                    Location = new Point(Location.X + e.X - _oldX, Location.Y + e.Y - _oldY);
            }
        }

        protected virtual void picClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void picClose_MouseEnter(object sender, EventArgs e)
        {
            if (_exitOrMinimized)
                toolTip.Show("最小化到托盘", this, picClose.Location.X + 5, picClose.Location.Y + 30);
            else
                toolTip.Show("关闭", this, picClose.Location.X + 5, picClose.Location.Y + 30);
            // Hover swaps in the highlighted image, and leaving restores image 0.
            picClose.Image = imgs.Images[1];
        }

        private void picClose_MouseLeave(object sender, EventArgs e)
        {
            toolTip.Hide(this);
            if (imgs.Images.Count > 0)
                picClose.Image = imgs.Images[0];
        }

        /// <summary>
        /// The _resize flag governs maximising as well as corner dragging.
        /// </summary>
        private void pnlTop_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (!_resize) return;
            if (WindowState == FormWindowState.Maximized)
            {
                WindowState = FormWindowState.Normal;
                if (StartPosition == FormStartPosition.CenterScreen)
                    StartPosition = FormStartPosition.CenterScreen;
            }
            else if (WindowState == FormWindowState.Normal)
            {
                WindowState = FormWindowState.Maximized;
            }
        }

        private void picMinSize_Click(object sender, EventArgs e)
        {
            WindowState = FormWindowState.Minimized;
        }

        private void picMinSize_MouseEnter(object sender, EventArgs e)
        {
            toolTip.Show("最小化", this, picMinSize.Location.X + 5, picMinSize.Location.Y + 30);
            picMinSize.Image = imgs.Images[3];
        }

        private void picMinSize_MouseLeave(object sender, EventArgs e)
        {
            toolTip.Hide(this);
            picMinSize.Image = imgs.Images[2];
        }

        /// <summary>
        /// In tray mode a close by the user, from the close button or the taskbar, is cancelled
        /// and turned into a hide. mnuExit's Application.Exit and a system shutdown still close.
        /// </summary>
        private void AtacticForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (_exitOrMinimized && e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                this.Visible = false;
                this.ShowInTaskbar = false;
                // The mouse leaves the button as the form hides, so its normal image is reset
                // here.
                picClose.Image = imgs.Images[0];
            }
        }

        private void mnuExit_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        /// <summary>
        /// Restoring from the tray undoes what FormClosing and minimising changed.
        /// </summary>
        private void notifyIcon_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (WindowState == FormWindowState.Minimized)
                WindowState = FormWindowState.Normal;
            this.Visible = true;
            ShowInTaskbar = true;
            Activate();
        }

        private void lblRB_MouseDown(object sender, MouseEventArgs e)
        {
            _canChange = true;
            _oldX = e.X;
            _oldY = e.Y;
        }

        private void lblRB_MouseUp(object sender, MouseEventArgs e)
        {
            _canChange = false;
        }

        /// <summary>
        /// The grip is anchored bottom-right, so it moves with the new edge. Measuring against the
        /// fixed _oldX/_oldY gives each step's extra growth. No minimum size is enforced here, so a
        /// large inward drag can shrink the form below the grip.
        /// </summary>
        private void lblRB_MouseMove(object sender, MouseEventArgs e)
        {
            if (_resize)
            {
                if (_canChange)
                    Size = new Size(Size.Width + e.X - _oldX, Size.Height + e.Y - _oldY);
            }
        }
    }
}
