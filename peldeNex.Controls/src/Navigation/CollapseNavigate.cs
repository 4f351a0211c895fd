/*
 * Hosts a collapsible navigation list as a WinForms user control. RefreshItems places the child
 * panels held in CollapseNavigateChildCollection into a flow panel. RefreshScroll then sizes a
 * vertical scroll bar that moves that panel's Top in 20-pixel steps. A narrow left strip draws the
 * selected item's caption vertically. A left click on its top icon hides the strip, shows the list
 * and scroll bar, and restores the width held in OldWidth, through AnimationUtil when Animation is
 * set. Assigning SelectedItem raises OnItemClick.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace peldeNex.Controls.Navigation
{
	/// <summary>
	/// 折叠式导航菜单
	/// </summary>
	public class CollapseNavigate : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Holds the child panels. Scrolling moves this panel's Top rather than using its own
        /// scrolling, and PnlMain_SizeChanged ties each child's width to the control's width.
        /// </summary>
        private FlowLayoutPanel PnlMain;
        private System.Windows.Forms.ToolStripButton btnNavigateList;
        public System.Windows.Forms.ToolStrip ToolStrip;
        private System.Windows.Forms.Panel PnlLeftBottom;
        private System.Windows.Forms.Panel PnlLeftTop;
        /// <summary>
        /// Narrow 40-pixel bar for the collapsed state: PnlLeftTop carries the clickable icon and
        /// PnlLeftBottom paints the selected caption. util_FinishWork hides it when the list is
        /// shown again.
        /// </summary>
        public Panel PnlLeft;
        private System.Windows.Forms.PictureBox picOpen;
        private System.Windows.Forms.ImageList imgs;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.ImageList imgs2;
        /// <summary>
        /// Disabled until RefreshScroll finds the children taller than the control; each unit of
        /// its value equals 20 pixels of PnlMain offset.
        /// </summary>
        public VScrollBar scrForMainPanel;
        /// <summary>
        /// Built in the constructor with this control as owner; RefreshItems copies its children
        /// into PnlMain in enumeration order.
        /// </summary>
        private CollapseNavigateChildCollection _childCollections = null;
        private CollapseNavigateItem _selectedItem = null;
        private bool _animation = false;
    
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 构造实例
        /// </summary>
        public CollapseNavigate()
        {
            // 初始化控件（有设计器生成）
            InitializeComponent();
            // 创建子控件集合
            _childCollections = new CollapseNavigateChildCollection(this);
            // 使用图标
            this.picOpen.Image = imgs.Images[0];
        }
        
        /// <summary>
        /// Raised by the SelectedItem setter on every assignment, including null or the item
        /// already selected, with the item itself as sender and empty EventArgs.
        /// </summary>
        [Category("选项事件")]
        public event EventHandler OnItemClick;
     
        /// <summary>
        /// 使用动画
        /// </summary>
        [Category("行为")]
        public bool Animation
        {
            get { return this._animation; }
            set { this._animation = value; }
        }
        /// <summary>
        /// Width restored when the list is shown again, by both the icon click and
        /// btnNavigateList_Click. It stays 0 until a caller sets it, so it should be set before
        /// either can run.
        /// </summary>
        public int OldWidth
        {
            get { return this._oldwidth; }
            set { this._oldwidth = value; }
        }
        /// <summary>
        /// Write-only; the text goes to btnNavigateList, which the ToolStrip shows rotated by 90
        /// degrees.
        /// </summary>
        public string NavigateName
        {
            set
            {
                this.btnNavigateList.Text = value;
            }
        }

        /// <summary>
        /// 获取现在已创建的所有子控件
        /// </summary>
        [Category("数据"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public CollapseNavigateChildCollection CollapseNavigateChildCollection
        {
            get { return this._childCollections; }
        }

        /// <summary>
        /// 获取当前活动头部
        /// </summary>
        public CollapseNavigateItem SelectedItem
        {
            get { return _selectedItem; }
            set 
            { 
                // The value is stored before the event fires, so handlers reading SelectedItem see
                // the new item.
                _selectedItem = value;
                if (OnItemClick != null)
                {
                    OnItemClick(_selectedItem, new System.EventArgs());
                }
            }
        }

		#region Windows Form Designer generated code
        /// <summary>
        /// 初始化控件
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CollapseNavigate));
            this.PnlMain = new FlowLayoutPanel();
            this.ToolStrip = new System.Windows.Forms.ToolStrip();
            this.btnNavigateList = new System.Windows.Forms.ToolStripButton();
            this.PnlLeft = new Panel();
            this.PnlLeftTop = new System.Windows.Forms.Panel();
            this.picOpen = new System.Windows.Forms.PictureBox();
            this.PnlLeftBottom = new System.Windows.Forms.Panel();
            this.imgs = new System.Windows.Forms.ImageList(this.components);
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.imgs2 = new System.Windows.Forms.ImageList(this.components);
            this.scrForMainPanel = new System.Windows.Forms.VScrollBar();
            this.ToolStrip.SuspendLayout();
            this.PnlLeft.SuspendLayout();
            this.PnlLeftTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picOpen)).BeginInit();
            this.SuspendLayout();
            // 
            // PnlMain
            // 
            this.PnlMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.PnlMain.AutoSize = true;
            this.PnlMain.Location = new System.Drawing.Point(1, 1);
            this.PnlMain.Name = "PnlMain";
            this.PnlMain.Size = new System.Drawing.Size(191, 248);
            this.PnlMain.TabIndex = 0;
            this.PnlMain.SizeChanged += new System.EventHandler(this.PnlMain_SizeChanged);
            // 
            // ToolStrip
            // 
            this.ToolStrip.Dock = System.Windows.Forms.DockStyle.Left;
            this.ToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.ToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnNavigateList});
            this.ToolStrip.Location = new System.Drawing.Point(0, 0);
            this.ToolStrip.Name = "ToolStrip";
            this.ToolStrip.Size = new System.Drawing.Size(32, 250);
            this.ToolStrip.TabIndex = 0;
            this.ToolStrip.Text = "toolStrip1";
            this.ToolStrip.TextDirection = System.Windows.Forms.ToolStripTextDirection.Vertical90;
            this.ToolStrip.Visible = false;
            // 
            // btnNavigateList
            // 
            this.btnNavigateList.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnNavigateList.Image = ((System.Drawing.Image)(resources.GetObject("btnNavigateList.Image")));
            this.btnNavigateList.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnNavigateList.Name = "btnNavigateList";
            this.btnNavigateList.Size = new System.Drawing.Size(21, 69);
            this.btnNavigateList.Text = " 导航列表 ";
            this.btnNavigateList.ToolTipText = "展开";
            this.btnNavigateList.Click += new System.EventHandler(this.btnNavigateList_Click);
            // 
            // PnlLeft
            // 
            this.PnlLeft.BackColor = System.Drawing.Color.FromArgb(150, 184, 228);
            this.PnlLeft.Controls.Add(this.PnlLeftTop);
            this.PnlLeft.Controls.Add(this.PnlLeftBottom);
            this.PnlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.PnlLeft.Location = new System.Drawing.Point(0, 0);
            this.PnlLeft.Name = "PnlLeft";
            this.PnlLeft.Size = new System.Drawing.Size(40, 250);
            this.PnlLeft.TabIndex = 0;
            this.PnlLeft.Visible = false;
            // 
            // PnlLeftTop
            // 
            this.PnlLeftTop.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.PnlLeftTop.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PnlLeftTop.BackgroundImage")));
            this.PnlLeftTop.Controls.Add(this.picOpen);
            this.PnlLeftTop.Location = new System.Drawing.Point(1, 1);
            this.PnlLeftTop.Name = "PnlLeftTop";
            this.PnlLeftTop.Size = new System.Drawing.Size(38, 30);
            this.PnlLeftTop.TabIndex = 1;
            // 
            // picOpen
            // 
            this.picOpen.BackColor = System.Drawing.Color.Transparent;
            this.picOpen.Location = new System.Drawing.Point(7, 0);
            this.picOpen.Name = "picOpen";
            this.picOpen.Size = new System.Drawing.Size(24, 30);
            this.picOpen.TabIndex = 0;
            this.picOpen.TabStop = false;
            this.picOpen.MouseLeave += new System.EventHandler(this.picOpen_MouseLeave);
            this.picOpen.Click += new System.EventHandler(this.picOpen_Click);
            this.picOpen.MouseClick += new System.Windows.Forms.MouseEventHandler(this.picOpen_MouseClick);
            this.picOpen.MouseDown += new System.Windows.Forms.MouseEventHandler(this.picOpen_MouseDown);
            this.picOpen.MouseUp += new System.Windows.Forms.MouseEventHandler(this.picOpen_MouseUp);
            this.picOpen.MouseEnter += new System.EventHandler(this.picOpen_MouseEnter);
            // 
            // PnlLeftBottom
            // 
            this.PnlLeftBottom.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));

            this.PnlLeftBottom.BackColor = System.Drawing.Color.FromArgb(245, 249, 255);
            this.PnlLeftBottom.Cursor = System.Windows.Forms.Cursors.Hand;
            this.PnlLeftBottom.Location = new System.Drawing.Point(1, 32);
            this.PnlLeftBottom.Name = "PnlLeftBottom";
            this.PnlLeftBottom.Size = new System.Drawing.Size(38, 217);
            this.PnlLeftBottom.TabIndex = 0;
            this.PnlLeftBottom.MouseLeave += new System.EventHandler(this.PnlLeftBottom_MouseLeave);
            this.PnlLeftBottom.Paint += new System.Windows.Forms.PaintEventHandler(this.PnlLeftBottom_Paint);
            this.PnlLeftBottom.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PnlLeftBottom_MouseDown);
            this.PnlLeftBottom.MouseUp += new System.Windows.Forms.MouseEventHandler(this.PnlLeftBottom_MouseUp);
            this.PnlLeftBottom.MouseEnter += new System.EventHandler(this.PnlLeftBottom_MouseEnter);
            // 
            // imgs
            // 
            this.imgs.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgs.ImageStream")));
            this.imgs.TransparentColor = System.Drawing.Color.Transparent;
            this.imgs.Images.SetKeyName(0, "444.bmp");
            this.imgs.Images.SetKeyName(1, "333.bmp");
            this.imgs.Images.SetKeyName(2, "222.bmp");
            // 
            // imgs2
            // 
            this.imgs2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgs2.ImageStream")));
            this.imgs2.TransparentColor = System.Drawing.Color.Transparent;
            this.imgs2.Images.SetKeyName(0, "77.bmp");
            this.imgs2.Images.SetKeyName(1, "888.bmp");
            // 
            // scrForMainPanel
            // 
            this.scrForMainPanel.Dock = System.Windows.Forms.DockStyle.Right;
            this.scrForMainPanel.Enabled = false;
            this.scrForMainPanel.Location = new System.Drawing.Point(193, 0);
            this.scrForMainPanel.Name = "scrForMainPanel";
            this.scrForMainPanel.Size = new System.Drawing.Size(17, 250);
            this.scrForMainPanel.TabIndex = 1;
            this.scrForMainPanel.Scroll += new System.Windows.Forms.ScrollEventHandler(this.scrForMainPanel_Scroll);
            // 
            // CollapseNavigate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;

            this.BackColor = System.Drawing.Color.FromArgb(227, 239, 255);
            this.Controls.Add(this.scrForMainPanel);
            this.Controls.Add(this.PnlLeft);
            this.Controls.Add(this.PnlMain);
            this.Controls.Add(this.ToolStrip);
            this.Name = "CollapseNavigate";
            this.Size = new System.Drawing.Size(210, 250);

            this.ToolStrip.ResumeLayout(false);
            this.ToolStrip.PerformLayout();
            this.PnlLeft.ResumeLayout(false);
            this.PnlLeftTop.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picOpen)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

        int _oldwidth = 0;
        /// <summary>
        /// 销毁
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 刷新子控件集合
        /// </summary>
        public void RefreshItems()
        {
            // 清除控件
            this.PnlMain.Controls.Clear();
            // 添加集合中子控件
            foreach (CollapseNavigateChild child in this._childCollections)
            {
                // Children are added in collection order, and RefreshScroll runs afterwards so the
                // scroll range matches the new total height.
                this.PnlMain.Controls.Add(child);
            }
            // 刷新滚动条
            this.RefreshScroll();
        }

        /// <summary>
        /// 收缩左边导航菜单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnNavigateList_Click(object sender, System.EventArgs e)
        {
            // 隐藏菜单
            this.ToolStrip.Visible = false;
            // Shows the first FlowLayoutPanel found directly on the control, which in the designer
            // layout is PnlMain; controls nested deeper are not searched.
            foreach (Control child in this.Controls)
            {
                if (child is FlowLayoutPanel)
                {
                    child.Visible = true;
                    break;
                }
            }
            this.Width = this.OldWidth;
        }
        /// <summary>
        /// 导航列表发生大小改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PnlMain_SizeChanged(object sender, System.EventArgs e)
        {
            // Keeps every child 25 pixels narrower than the whole control, for example 185 pixels
            // at the designer width of 210.
            foreach (Control child in PnlMain.Controls)
            {
                // 修正宽度
                child.Width = this.Width - 25;
            }
        }
        private void picOpen_Click(object sender, System.EventArgs e)
        {
        }
        /// <summary>
        /// 工作完成
        /// </summary>
        private void util_FinishWork()
        {
            // Runs at the end of the icon click, either from AnimationUtil's FinishWork or
            // directly, and swaps the left strip for the list and its scroll bar.
            PnlLeft.Visible = false;
            foreach (Control c in this.Controls)
            {
                if (c is System.Windows.Forms.FlowLayoutPanel || c is VScrollBar)
                    c.Visible = true;
            }
            // Pairs with the SuspendLayout in picOpen_MouseClick, so the layout changes above are
            // applied together.
            this.ResumeLayout();
        }
        /// <summary>
        /// 鼠标进入
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void picOpen_MouseEnter(object sender, System.EventArgs e)
        {
            // The three imgs entries serve as icon states: 0 normal, 1 hovered, 2 pressed with the
            // left button.
            this.picOpen.Image = this.imgs.Images[1];
        }
        /// <summary>
        /// 鼠标离开
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void picOpen_MouseLeave(object sender, System.EventArgs e)
        {
            toolTip.Hide(this);
            this.picOpen.Image = this.imgs.Images[0];
        }
        /// <summary>
        /// 鼠标按下
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void picOpen_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
                return;
            this.picOpen.Image = this.imgs.Images[2];
        }
        /// <summary>
        /// 鼠标弹开
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void picOpen_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
                return;
            this.picOpen.Image = this.imgs.Images[0];
        }

        /// <summary>
        /// 左边窗体绘制事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PnlLeftBottom_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            // Text is drawn at angle -90 from point (19,120) in the 40-pixel bar. It shows the
            // fixed notice when nothing is selected, otherwise the parent caption, a dash and the
            // item caption.
            if (this._selectedItem == null)
                peldeNex.Controls.Utilities.PaintUtil.PaintString("当前没有选中项", new PointF(19, 120), -90, Color.FromArgb(21, 66, 139), e.Graphics);
            else
                peldeNex.Controls.Utilities.PaintUtil.PaintString(_selectedItem.ParentNav.Caption + " - " + _selectedItem.Caption, new PointF(19, 120), -90, Color.FromArgb(21, 66, 139), e.Graphics);
        }
        /// <summary>
        /// 激活左侧导航菜单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PnlLeftBottom_MouseEnter(object sender, System.EventArgs e)
        {
            // Hover shows imgs2 entry 1 as background; MouseLeave sets it to null, so no
            // background image remains otherwise.
            this.PnlLeftBottom.BackgroundImage = this.imgs2.Images[1];
        }
        /// <summary>
        /// 返回正常导航菜单皮肤
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PnlLeftBottom_MouseLeave(object sender, System.EventArgs e)
        {
            this.PnlLeftBottom.BackgroundImage = null;
        }
        private void PnlLeftBottom_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
        }
        private void PnlLeftBottom_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
        }

        private void scroll_Scroll(object sender, ScrollEventArgs e)
        {
            if (e.NewValue > e.OldValue)
                this.PnlMain.Top -= e.NewValue - e.OldValue;
            else
                this.PnlMain.Top += e.OldValue - e.NewValue;
            this.PnlMain.Height += e.NewValue - e.OldValue;
        }
        /// <summary>
        /// 当用户发生滚动时智能刷新总体位置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void scrForMainPanel_Scroll(object sender, ScrollEventArgs e)
        {
            // Each scroll unit moves PnlMain by 20 pixels. Going from value 3 to 5 shifts it 40
            // pixels up, and scrolling back shifts it down by the same amount.
            PnlMain.Location = new Point(PnlMain.Location.X, PnlMain.Location.Y - (e.NewValue - e.OldValue)*20);
        }
        /// <summary>
        /// 刷新滚动条
        /// </summary>
        public void RefreshScroll()
        {
            // 计算总体高度
            int totalHigh = 0;
            foreach (Control con in PnlMain.Controls)
            {
                // Each child counts as its height plus 5 pixels; children of 100, 60 and 40 pixels
                // give 215.
                totalHigh += con.Height + 5;
            }
            // 计算滚动条最大值
            this.scrForMainPanel.Maximum = totalHigh/20;
            // 如果总高度小于控件高度
            if (totalHigh < this.Height)
            {
                // When everything fits, the value is reset and PnlMain goes back to Top 1, its
                // designer position, so an earlier scroll offset does not remain.
                this.scrForMainPanel.Value = 0;
                this.scrForMainPanel.Enabled = false;
                this.PnlMain.Top = 1;
            }
            // 如果总高度大于控件高度
            else
            {
                this.scrForMainPanel.Enabled = true;
            }
        }
        /// <summary>
        /// 选中项改变
        /// </summary>
        /// <param name="item"></param>
        public void SelectItem(CollapseNavigateChild item)
        {
            // 改变状态
            item.ChangeFlag = !item.ChangeFlag;
            // 改变子控件大小
            item.Height = item.MaxHeight;
            // 改变内部面板大小
            item.PnlMain.Height = item.Height - 29;
        }

        private void picOpen_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Other buttons are ignored here, as in MouseDown and MouseUp.
            if (e.Button != MouseButtons.Left)
                return;

            // 暂停布局
            this.SuspendLayout();

            // Layout stays suspended until util_FinishWork calls ResumeLayout; with animation that
            // happens only when AnimationUtil raises FinishWork.
            if (_animation)
            {
                // 创建
                peldeNex.Controls.Utilities.AnimationUtil util = new peldeNex.Controls.Utilities.AnimationUtil(this, OldWidth, 30, 1, true, true);
                // 设置动画完成事件
                util.FinishWork += new Utilities.AnimationUtil.AnimationFinish(util_FinishWork);
                // Unlike the branch below, Width is not set here; OldWidth is only passed to
                // AnimationUtil.
                util.Start();
            }
            else
            {
                // 调用动画完成事件
                util_FinishWork();
                // Without animation the panels are swapped first and the width is set directly
                // afterwards.
                this.Width = OldWidth;
            }
        }
	}
}
