/*
 * A collapsible navigation group. It has a header strip with a logo, a caption label and a
 * collapse button, and below it a flow panel of navigation items. Clicking the caption switches
 * the control between the 28-pixel header height and the full height that RefreshItems computes,
 * either at once or through AnimationUtil. Its FinishWork callback, TimerFinish, re-enables
 * clicks, resizes the item panel and refreshes the owning CollapseNavigate's scrolling. Pressing
 * the collapse button records the owner's width and shrinks it to its 40-pixel left strip. The
 * control expects a FlowLayoutPanel parent whose own parent is a CollapseNavigate.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using peldeNex.Controls.Utilities;

namespace peldeNex.Controls.Navigation
{
    /// <summary>
    /// 单个导航框的子导航控件，显示在导航面板里的导航列表
    /// </summary>
    public class CollapseNavigateChild : UserControl
    {
        #region Field

        /// <summary>
        /// 控件的标识
        /// </summary>
        private string _key;

        /// <summary>
        /// 列表
        /// </summary>
        private CollapseNavigateItemCollection _itemCollections;

        private Panel Pnl;
        private Panel PnlTop;
        private Label lblNavName;
        private PictureBox picPucker;
        private ImageList imgs;
        private ToolTip toolTip;
        private PictureBox picLogo;
        public FlowLayoutPanel PnlMain;

        /// <summary>
        /// 该控件是否已跳转的标记
        /// </summary>
        private bool _flag = false;

        /// <summary>
        /// Cleared while an animation runs and set again by TimerFinish, so caption clicks during
        /// an animation are ignored.
        /// </summary>
        private bool _canChange = true;

        private System.ComponentModel.IContainer components = null;

        #endregion

        #region Property

        /// <summary>
        /// 获取子窗体完全展开时的最大高度值
        /// </summary>
        public int MaxHeight
        {
            get
            {
                // Stays zero until RefreshItems runs, and a zero value makes the caption click
                // choose the collapsed height.
                return this._maxHeight;
            }
        }

        /// <summary>
        ///  获取跳转标记
        /// </summary>
        public bool ChangeFlag
        {
            get
            {
                return this._flag;
            }

            set
            {
                this._flag = value;
            }
        }

        /// <summary>
        /// 获取控件的标识
        /// </summary>
        [System.ComponentModel.Category("标识")]
        public string Key
        {
            get
            {
                // The key is created lazily as a new GUID on first read and then stays the same
                // for this instance.
                if (_key == null)
                    _key = Guid.NewGuid().ToString();
                return _key;
            }

        }

        /// <summary>
        /// 获取或设置logo图片
        /// </summary>
        [System.ComponentModel.Category("外观")]
        public Image Logo
        {
            get
            {
                return this.picLogo.Image;
            }

            set
            {
                this.picLogo.Image = value;
            }
        }

        [System.ComponentModel.Category("外观")]
        public PictureBoxSizeMode ImageSizeMode
        {
            get
            {
                return this.picLogo.SizeMode;
            }

            set
            {
                this.picLogo.SizeMode = value;
            }
        }

        /// <summary>
        /// 获取控件的列表
        /// </summary>
        [System.ComponentModel.Category("数据")]
        [System.ComponentModel.DesignerSerializationVisibility(
            System.ComponentModel.DesignerSerializationVisibility.Content)]
        public CollapseNavigateItemCollection CollapseNavigateItemCollection
        {
            get
            {
                return _itemCollections;
            }

        }

        /// <summary>
        /// 获取或设置子导航的标题
        /// </summary>
        [System.ComponentModel.Category("设计")]
        public string Caption
        {
            get
            {
                return this.lblNavName.Text;
            }

            set
            {
                this.lblNavName.Text = value;
            }
        }

        private int _maxHeight = 0;

        /// <summary>
        /// 获取该控件所属的面板
        /// </summary>
        public FlowLayoutPanel ParentNavForm
        {
            get
            {
                // Returns null when the control is not hosted directly in a FlowLayoutPanel.
                return this.Parent as FlowLayoutPanel;
            }

        }
        #endregion

        #region Constructor

        /// <summary>
        /// 构造函数
        /// </summary>
        public CollapseNavigateChild()
        {
            // InitializeComponent must run first so imgs and picPucker exist; image 0 is the
            // button's resting image.
            InitializeComponent();
            //初始化收缩icon
            this.picPucker.Image = imgs.Images[0];
            _itemCollections = new CollapseNavigateItemCollection(this);
        }

        #endregion

        #region 方法

        /// <summary>
        /// 重绘导航项
        /// </summary>
        public void RefreshItems()
        {
            // The height is a 38-pixel base plus each item's height plus 6 spacing; for example,
            // two 30-pixel items give 38 + 36 + 36 = 110.
            int height = 38;
            foreach (CollapseNavigateItem item in this._itemCollections)
            {
                height += item.Height + 6;
                this.PnlMain.Controls.Add(item);
            }

            this._maxHeight = height;
        }

        /// <summary>
        /// Runs as the animation's FinishWork callback or directly. It resumes the layout suspended
        /// in the click handler and makes the item panel fill the height below the header, so 110
        /// gives 81.
        /// </summary>
        private void TimerFinish()
        {
            this._canChange = true;
            this.ResumeLayout();
            this.PnlMain.Height = this.Height - 29;
            (this.ParentNavForm.Parent as CollapseNavigate).RefreshScroll();
        }
        #endregion

        #region 事件

        private void lblNavName_MouseClick(object sender, MouseEventArgs e)
        {
            // Only left clicks act, and none while an animation is pending.
            if (e.Button != MouseButtons.Left || !this._canChange)
                return;
            // Layout stays suspended until TimerFinish resumes it.
            this.SuspendLayout();
            CollapseNavigate pnl = this.ParentNavForm.Parent as CollapseNavigate;
            if (pnl.Animation)
            {
                AnimationUtil util;
                // The same choice appears in both branches: 28 when the flag is set or no height
                // has been measured, otherwise _maxHeight.
                if (this._flag || this._maxHeight == 0)
                    util = new AnimationUtil(this, 28, 30, 1, false, false);
                else
                    util = new AnimationUtil(this, this._maxHeight, 30, 1, true, false);
                util.FinishWork += TimerFinish;
                util.Start();
                // Further clicks are blocked until TimerFinish runs.
                this._canChange = false;
            }
            else
            {
                if (this._flag || this._maxHeight == 0)
                    this.Height = 28;
                else
                    this.Height = this._maxHeight;
                TimerFinish();
            }
            // The flag flips after either branch, so successive clicks alternate between the two
            // heights.
            this._flag = !this._flag;
        }

        private void picPucker_MouseClick(object sender, MouseEventArgs e)
        {

        }
        /// <summary>
        /// 计时器完成后执行的方法
        /// </summary>
        private void util_FinishWork()
        {
            // Hides the item host, shows the owner's PnlLeft, hides its scroll bar, narrows it to
            // 40 and resumes the layout suspended in picPucker_MouseDown.
            this.ParentNavForm.Visible = false;
            CollapseNavigate pnl = this.ParentNavForm.Parent as CollapseNavigate;
            pnl.PnlLeft.Visible = true;
            pnl.scrForMainPanel.Visible = false;
            pnl.Width = 40;
            this.Parent.Parent.ResumeLayout();
        }
        private void picPucker_MouseEnter(object sender, EventArgs e)
        {
            // Image 1 is shown while the pointer hovers over the button.
            this.picPucker.Image = imgs.Images[1];
        }

        private void picPucker_MouseLeave(object sender, EventArgs e)
        {
            // Hides any tooltip currently shown for this control before the image is reset.
            this.toolTip.Hide(this);
            this.picPucker.Image = imgs.Images[0];
        }

        private void picPucker_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
                return;
            CollapseNavigate pnl = this.ParentNavForm.Parent as CollapseNavigate;
            // Image 2 is the pressed look; MouseUp or MouseLeave restores image 0.
            this.picPucker.Image = imgs.Images[2];
            // The owner's width is recorded before it is shrunk.
            pnl.OldWidth = pnl.Width;
            this.Parent.Parent.SuspendLayout();
            if (pnl.Animation)
            {
                // The animation targets the grandparent CollapseNavigate rather than this control.
                AnimationUtil util = new AnimationUtil(this.Parent.Parent, 70, 30, 1, false, true);
                util.FinishWork += util_FinishWork;
                util.Start();
            }
            else
                this.util_FinishWork();
        }
        private void picPucker_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
                return;
            this.picPucker.Image = imgs.Images[0];
        }
        #endregion

        /// <summary>
        /// 让panel中的每一行都占满整个panel
        /// </summary>
        private void PnlMain_SizeChanged(object sender, EventArgs e)
        {
            // Each item is kept 6 pixels narrower than the panel, so a 214-pixel panel gives
            // 208-pixel items.
            foreach (Control ctrl in this.PnlMain.Controls)
                ctrl.Width = this.PnlMain.Width - 6;
        }
        private void CollapseNavigateChild_SizeChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The components container owns imgs and toolTip, so disposing it releases both.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The header is 26 pixels high at y = 1 and PnlMain starts at y = 28, so the default
        /// 216×28 size shows only the header.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CollapseNavigateChild));
            this.Pnl = new Panel();
            this.PnlTop = new Panel();
            this.picLogo = new PictureBox();
            this.picPucker = new PictureBox();
            this.lblNavName = new Label();
            this.PnlMain = new FlowLayoutPanel();
            this.imgs = new ImageList(this.components);
            this.toolTip = new ToolTip(this.components);
            this.Pnl.SuspendLayout();
            this.PnlTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picLogo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picPucker)).BeginInit();
            this.SuspendLayout();
            // 
            // Pnl
            // 
            this.Pnl.BackColor = Color.FromArgb(150, 184, 228);
            this.Pnl.Controls.Add(this.PnlTop);
            this.Pnl.Controls.Add(this.PnlMain);
            this.Pnl.Dock = DockStyle.Fill;
            this.Pnl.Location = new Point(0, 0);
            this.Pnl.Name = "Pnl";
            this.Pnl.Size = new Size(216, 28);
            this.Pnl.TabIndex = 0;
            // 
            // PnlTop
            // 
            this.PnlTop.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.PnlTop.BackgroundImage = (Image)resources.GetObject("PnlTop.BackgroundImage");
            this.PnlTop.Controls.Add(this.picLogo);
            this.PnlTop.Controls.Add(this.picPucker);
            this.PnlTop.Controls.Add(this.lblNavName);
            this.PnlTop.Location = new Point(1, 1);
            this.PnlTop.Name = "PnlTop";
            this.PnlTop.Size = new Size(214, 26);
            this.PnlTop.TabIndex = 0;
            // 
            // picLogo
            // 
            this.picLogo.BackColor = Color.Transparent;
            this.picLogo.Location = new Point(0, 0);
            this.picLogo.Name = "picLogo";
            this.picLogo.Size = new Size(23, 26);
            this.picLogo.TabIndex = 2;
            this.picLogo.TabStop = false;
            // 
            // picPucker
            // 
            this.picPucker.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.picPucker.BackColor = Color.Transparent;
            this.picPucker.Location = new Point(188, 0);
            this.picPucker.Name = "picPucker";
            this.picPucker.Size = new Size(25, 26);
            this.picPucker.TabIndex = 1;
            this.picPucker.TabStop = false;
            this.picPucker.MouseLeave += new EventHandler(this.picPucker_MouseLeave);
            this.picPucker.MouseClick += new MouseEventHandler(this.picPucker_MouseClick);
            this.picPucker.MouseDown += new MouseEventHandler(this.picPucker_MouseDown);
            this.picPucker.MouseUp += new MouseEventHandler(this.picPucker_MouseUp);
            this.picPucker.MouseEnter += new EventHandler(this.picPucker_MouseEnter);
            // 
            // lblNavName
            // 
            this.lblNavName.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lblNavName.BackColor = Color.Transparent;
            this.lblNavName.Cursor = Cursors.Hand;
            this.lblNavName.Font = new Font("宋体", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.lblNavName.ForeColor = Color.SteelBlue;
            this.lblNavName.Location = new Point(25, 0);
            this.lblNavName.Name = "lblNavName";
            this.lblNavName.Size = new Size(162, 26);
            this.lblNavName.TabIndex = 0;
            this.lblNavName.Text = "NavigatorName";
            this.lblNavName.TextAlign = ContentAlignment.MiddleLeft;
            this.lblNavName.MouseClick += new MouseEventHandler(this.lblNavName_MouseClick);
            // 
            // PnlMain
            // 
            this.PnlMain.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.PnlMain.BackColor = Color.FromArgb(245, 249, 255);
            this.PnlMain.BackgroundImageLayout = ImageLayout.Stretch;
            this.PnlMain.Location = new Point(1, 28);
            this.PnlMain.Name = "PnlMain";
            this.PnlMain.Size = new Size(214, 3);
            this.PnlMain.TabIndex = 0;
            this.PnlMain.SizeChanged += new EventHandler(this.PnlMain_SizeChanged);
            // 
            // imgs
            // 
            this.imgs.ImageStream = (ImageListStreamer)resources.GetObject("imgs.ImageStream");
            this.imgs.TransparentColor = Color.Transparent;
            this.imgs.Images.SetKeyName(0, "u1.bmp");
            this.imgs.Images.SetKeyName(1, "u5.bmp");
            this.imgs.Images.SetKeyName(2, "u2.bmp");
            // 
            // CollapseNavigateChild
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.Pnl);
            this.Name = "CollapseNavigateChild";
            this.Size = new Size(216, 28);
            this.SizeChanged += new EventHandler(this.CollapseNavigateChild_SizeChanged);
            this.Pnl.ResumeLayout(false);
            this.PnlTop.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picLogo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picPucker)).EndInit();
            this.ResumeLayout(false);
        }

        private delegate void CrossThreadOperationControl();
    }
}
