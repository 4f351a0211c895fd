/*
 * Base page for a wizard hosted in a WizardForm. Each page supplies a title, reports through
 * CanNext whether moving on is allowed and through OnFinished whether the wizard may close, and
 * moves the host with TurnToNext and TurnToPrevious. WizardForm must be set before either move is
 * called, since both go straight to it.
 */
using System.Windows.Forms;

namespace peldeNex.Controls.Wizard
{
    public class BaseView : UserControl
    {
        private string _title;

        private WizardForm _parentForm;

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
            this.SuspendLayout();
            // 
            // BaseView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Name = "BaseView";
            this.Size = new System.Drawing.Size(508, 248);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// 获取或设置页面标题
        /// </summary>
        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }

        /// <summary>
        /// 获取或设置父窗口
        /// </summary>
        public WizardForm WizardForm
        {
            get { return _parentForm; }
            set { _parentForm = value; }
        }

        /// <summary>
        /// 将会被执行，如果该向导结束。
        /// 如果该视图不允许显示OK按钮，请直接返回true,即执行退出向导。
        /// 对于每一个启用向导的View都将在自己的函数内调用TurnToNext（）。
        /// 通过WizardForm.VisibleOKButton来设置是否显示OK按钮
        /// </summary>
        /// <returns></returns>
        public virtual bool OnFinished()
        {
            return true;
        }

        /// <summary>
        /// 将会在页面重新呈现的时候触发
        /// </summary>
        public virtual void ReloadFunction()
        {
        }

        /// <summary>
        /// 将会在页面跳转的时候触发，返回真将会跳转值下一页
        /// 如果该视图不允许执行下一页的操作，请返回false,并且显示提示内容。如下代码。
        /// <example>
        /// MessageBox.Show("请完成该步骤再进行下一操作！","提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        /// return false;
        /// </example>
        /// </summary>
        /// <returns></returns>
        public virtual bool CanNext()
        {
            // By default the page refuses to advance and shows the prompt, so a page must override
            // CanNext and return true before it allows moving on.
            MessageBox.Show("请完成该步骤再进行下一操作！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            return false;
        }

        private System.ComponentModel.IContainer components = null;

        public BaseView()
        {
            InitializeComponent();
        }

        protected void TurnToNext()
        {
            // Passing true asks the host for the next page, and passing false, below, asks for the
            // previous one.
            this._parentForm.TurnTo(true);
        }

        protected void TurnToPrevious()
        {
            this._parentForm.TurnTo(false);
        }
    }
}
