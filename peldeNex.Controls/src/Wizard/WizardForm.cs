using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace peldeNex.Controls.Wizard
{
    /// <summary>
    /// A dialog that shows its BaseView pages one at a time. Moving on asks the page's CanNext,
    /// finishing asks its OnFinished, and a page shown again runs its ReloadFunction.
    /// </summary>
    public class WizardForm : Form
    {
        private readonly List<BaseView> _views = new List<BaseView>();
        private readonly List<BaseView> _shown = new List<BaseView>();
        private int _index = -1;
        private Panel pnlView;
        private Button btnPrevious;
        private Button btnNext;
        private Button btnOK;
        private Button btnCancel;

        /// <summary>
        /// With no views, ShowPage(0) does nothing and CurrentView stays null, so OK closes at once
        /// without asking any page.
        /// </summary>
        public WizardForm(string title, params BaseView[] views)
        {
            InitializeComponent();
            Text = title;
            foreach (BaseView view in views)
            {
                // Each view gets a back-reference to this form before it is shown.
                view.WizardForm = this;
                view.Dock = DockStyle.Fill;
                _views.Add(view);
            }
            ShowPage(0);
        }

        /// <summary>
        /// 获取当前页面
        /// </summary>
        public BaseView CurrentView
        {
            get { return _index < 0 ? null : _views[_index]; }
        }

        /// <summary>
        /// 获取或设置是否显示完成按钮
        /// </summary>
        public bool VisibleOKButton
        {
            get { return btnOK.Visible; }
            set { btnOK.Visible = value; }
        }

        /// <summary>
        /// 跳转到下一页（true）或上一页（false）；下一页须当前页面的CanNext允许
        /// </summary>
        public void TurnTo(bool next)
        {
            if (next)
            {
                // CanNext is asked only when a later page exists. CurrentView is then never null,
                // because ShowPage(0) has set a valid index.
                if (_index < _views.Count - 1 && CurrentView.CanNext())
                    ShowPage(_index + 1);
            }
            else if (_index > 0)
            {
                ShowPage(_index - 1);
            }
        }

        private void ShowPage(int index)
        {
            if (index >= _views.Count)
                return;
            _index = index;
            BaseView view = _views[index];
            // Clear detaches the previous page without disposing it, so the same view can be added
            // again later.
            pnlView.Controls.Clear();
            pnlView.Controls.Add(view);
            if (_shown.Contains(view))
                view.ReloadFunction();
            else
                _shown.Add(view);
            if (!string.IsNullOrEmpty(view.Title))
                Text = view.Title;
            // Next is enabled by position alone; CanNext is checked only when the button is
            // clicked.
            btnPrevious.Enabled = index > 0;
            btnNext.Enabled = index < _views.Count - 1;
        }

        private void btnPrevious_Click(object sender, EventArgs e)
        {
            TurnTo(false);
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            TurnTo(true);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // OK works from any page, and only the current page's OnFinished is asked. Cancel
            // closes through CancelButton without calling OnFinished.
            if (CurrentView != null && !CurrentView.OnFinished())
                return;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            this.pnlView = new Panel();
            this.btnPrevious = new Button();
            this.btnNext = new Button();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.pnlView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.pnlView.Location = new Point(0, 0);
            this.pnlView.Size = new Size(508, 248);
            this.btnPrevious.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnPrevious.Location = new Point(180, 256);
            this.btnPrevious.Size = new Size(75, 23);
            this.btnPrevious.Text = "上一步";
            this.btnPrevious.Click += new EventHandler(this.btnPrevious_Click);
            this.btnNext.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnNext.Location = new Point(261, 256);
            this.btnNext.Size = new Size(75, 23);
            this.btnNext.Text = "下一步";
            this.btnNext.Click += new EventHandler(this.btnNext_Click);
            this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOK.Location = new Point(342, 256);
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.Text = "完成";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(423, 256);
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.Text = "取消";
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(508, 288);
            this.Controls.Add(this.pnlView);
            this.Controls.Add(this.btnPrevious);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }
    }
}
