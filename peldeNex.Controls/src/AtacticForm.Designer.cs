namespace peldeNex.Controls
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public partial class AtacticForm
    {
        private Panel pnlTop;
        private PictureBox picIcon;
        private Label lblTitle;
        private PictureBox picClose;
        private ImageList imgs;
        private PictureBox picMinSize;
        private ToolTip toolTip;
        private ContextMenuStrip defaultContextMenu;
        private ToolStripMenuItem mnuExit;
        private NotifyIcon notifyIcon;
        private Label lblRB;
        public Panel pnlMain;

        private IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(AtacticForm));
            this.pnlTop = new Panel();
            this.picMinSize = new PictureBox();
            this.picClose = new PictureBox();
            this.lblTitle = new Label();
            this.picIcon = new PictureBox();
            this.imgs = new ImageList(this.components);
            this.toolTip = new ToolTip(this.components);
            this.notifyIcon = new NotifyIcon(this.components);
            this.defaultContextMenu = new ContextMenuStrip(this.components);
            this.mnuExit = new ToolStripMenuItem();
            this.lblRB = new Label();
            this.pnlMain = new Panel();
            this.pnlTop.SuspendLayout();
            ((ISupportInitialize)(this.picMinSize)).BeginInit();
            ((ISupportInitialize)(this.picClose)).BeginInit();
            ((ISupportInitialize)(this.picIcon)).BeginInit();
            this.defaultContextMenu.SuspendLayout();
            this.SuspendLayout();
            //
            // pnlTop
            //
            this.pnlTop.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.pnlTop.BackColor = Color.White;
            this.pnlTop.BackgroundImage = ((Image)(resources.GetObject("pnlTop.BackgroundImage")));
            this.pnlTop.Controls.Add(this.picMinSize);
            this.pnlTop.Controls.Add(this.picClose);
            this.pnlTop.Controls.Add(this.lblTitle);
            this.pnlTop.Controls.Add(this.picIcon);
            this.pnlTop.Location = new Point(1, 1);
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new Size(398, 23);
            this.pnlTop.TabIndex = 0;
            this.pnlTop.MouseMove += new MouseEventHandler(this.pnlTop_MouseMove);
            this.pnlTop.MouseDoubleClick += new MouseEventHandler(this.pnlTop_MouseDoubleClick);
            this.pnlTop.MouseDown += new MouseEventHandler(this.pnlTop_MouseDown);
            this.pnlTop.MouseUp += new MouseEventHandler(this.pnlTop_MouseUp);
            //
            // picMinSize
            //
            this.picMinSize.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.picMinSize.BackColor = Color.Transparent;
            this.picMinSize.Cursor = Cursors.Hand;
            this.picMinSize.Location = new Point(345, 6);
            this.picMinSize.Name = "picMinSize";
            this.picMinSize.Size = new Size(22, 13);
            this.picMinSize.TabIndex = 3;
            this.picMinSize.TabStop = false;
            this.picMinSize.MouseLeave += new System.EventHandler(this.picMinSize_MouseLeave);
            this.picMinSize.Click += new System.EventHandler(this.picMinSize_Click);
            this.picMinSize.MouseEnter += new System.EventHandler(this.picMinSize_MouseEnter);
            //
            // picClose
            //
            this.picClose.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.picClose.BackColor = Color.Transparent;
            this.picClose.Cursor = Cursors.Hand;
            this.picClose.Location = new Point(369, 6);
            this.picClose.Name = "picClose";
            this.picClose.Size = new Size(22, 13);
            this.picClose.TabIndex = 2;
            this.picClose.TabStop = false;
            this.picClose.MouseLeave += new System.EventHandler(this.picClose_MouseLeave);
            this.picClose.Click += new System.EventHandler(this.picClose_Click);
            this.picClose.MouseEnter += new System.EventHandler(this.picClose_MouseEnter);
            //
            // lblTitle
            //
            this.lblTitle.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lblTitle.AutoSize = true;
            this.lblTitle.BackColor = Color.Transparent;
            this.lblTitle.Font = new Font("宋体", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.lblTitle.ForeColor = Color.White;
            this.lblTitle.Location = new Point(32, 6);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new Size(31, 12);
            this.lblTitle.TabIndex = 1;
            this.lblTitle.Text = "标题";
            this.lblTitle.TextAlign = ContentAlignment.MiddleLeft;
            this.lblTitle.MouseMove += new MouseEventHandler(this.pnlTop_MouseMove);
            this.lblTitle.MouseDoubleClick += new MouseEventHandler(this.pnlTop_MouseDoubleClick);
            this.lblTitle.MouseDown += new MouseEventHandler(this.pnlTop_MouseDown);
            this.lblTitle.MouseUp += new MouseEventHandler(this.pnlTop_MouseUp);
            //
            // picIcon
            //
            this.picIcon.BackColor = Color.Transparent;
            this.picIcon.BackgroundImageLayout = ImageLayout.Stretch;
            this.picIcon.Location = new Point(7, 1);
            this.picIcon.Name = "picIcon";
            this.picIcon.Size = new Size(20, 20);
            this.picIcon.TabIndex = 0;
            this.picIcon.TabStop = false;
            this.picIcon.MouseMove += new MouseEventHandler(this.pnlTop_MouseMove);
            this.picIcon.MouseDoubleClick += new MouseEventHandler(this.pnlTop_MouseDoubleClick);
            this.picIcon.MouseDown += new MouseEventHandler(this.pnlTop_MouseDown);
            this.picIcon.MouseUp += new MouseEventHandler(this.pnlTop_MouseUp);
            //
            // imgs
            //
            this.imgs.ImageStream = ((ImageListStreamer)(resources.GetObject("imgs.ImageStream")));
            this.imgs.TransparentColor = Color.Transparent;
            this.imgs.Images.SetKeyName(0, "close1.bmp");
            this.imgs.Images.SetKeyName(1, "close2.bmp");
            this.imgs.Images.SetKeyName(2, "minsize1.bmp");
            this.imgs.Images.SetKeyName(3, "minsize2.bmp");
            //
            // notifyIcon
            //
            this.notifyIcon.ContextMenuStrip = this.defaultContextMenu;
            this.notifyIcon.MouseDoubleClick += new MouseEventHandler(this.notifyIcon_MouseDoubleClick);
            //
            // defaultContextMenu
            //
            this.defaultContextMenu.Items.AddRange(new ToolStripItem[] {
            this.mnuExit});
            this.defaultContextMenu.Name = "defaultContextMenu";
            this.defaultContextMenu.RenderMode = ToolStripRenderMode.System;
            this.defaultContextMenu.Size = new Size(119, 26);
            //
            // mnuExit
            //
            this.mnuExit.Image = ((Image)(resources.GetObject("mnuExit.Image")));
            this.mnuExit.Name = "mnuExit";
            this.mnuExit.Size = new Size(118, 22);
            this.mnuExit.Text = "退出系统";
            this.mnuExit.Click += new System.EventHandler(this.mnuExit_Click);
            //
            // lblRB
            //
            this.lblRB.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.lblRB.BackColor = Color.Transparent;
            this.lblRB.Cursor = Cursors.SizeNWSE;
            this.lblRB.Location = new Point(398, 297);
            this.lblRB.Name = "lblRB";
            this.lblRB.Size = new Size(14, 12);
            this.lblRB.TabIndex = 3;
            this.lblRB.MouseMove += new MouseEventHandler(this.lblRB_MouseMove);
            this.lblRB.MouseDown += new MouseEventHandler(this.lblRB_MouseDown);
            this.lblRB.MouseUp += new MouseEventHandler(this.lblRB_MouseUp);
            //
            // pnlMain
            //
            this.pnlMain.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.pnlMain.BackColor = Color.FromArgb(213, 236, 243);
            this.pnlMain.Location = new Point(1, 25);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new Size(398, 274);
            this.pnlMain.TabIndex = 1;
            //
            // AtacticForm
            //
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.SteelBlue;
            this.ClientSize = new Size(400, 300);
            this.Controls.Add(this.pnlMain);
            this.Controls.Add(this.lblRB);
            this.Controls.Add(this.pnlTop);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "AtacticForm";
            this.FormClosing += new FormClosingEventHandler(this.AtacticForm_FormClosing);
            this.pnlTop.ResumeLayout(false);
            this.pnlTop.PerformLayout();
            ((ISupportInitialize)(this.picMinSize)).EndInit();
            ((ISupportInitialize)(this.picClose)).EndInit();
            ((ISupportInitialize)(this.picIcon)).EndInit();
            this.defaultContextMenu.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
