using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace LanteFen.Fund
{
    /// <summary>
    /// A plain dialog: a message, and the buttons a subclass adds along the bottom.
    /// </summary>
    public class MessageDialog : Form
    {
        protected Label lblMessage;
        protected FlowLayoutPanel pnlButtons;

        public MessageDialog(string title, string message)
        {
            Text = title;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(360, 150);
            pnlButtons = new FlowLayoutPanel();
            pnlButtons.Dock = DockStyle.Bottom;
            // The first button added sits at the right edge, and later ones go to its left.
            pnlButtons.FlowDirection = FlowDirection.RightToLeft;
            pnlButtons.Height = 36;
            lblMessage = new Label();
            lblMessage.Dock = DockStyle.Fill;
            lblMessage.Padding = new Padding(12);
            lblMessage.Text = message;
            // Docking runs from the last-added control back to the first. The bottom panel
            // therefore takes its 36 pixels first, and the label fills the rest.
            Controls.Add(lblMessage);
            Controls.Add(pnlButtons);
        }

        /// <summary>
        /// The button is returned so a subclass can make it the AcceptButton. Clicking a button
        /// with a DialogResult closes a modal dialog with that result.
        /// </summary>
        protected Button AddButton(string text, DialogResult result)
        {
            Button button = new Button();
            button.Text = text;
            button.DialogResult = result;
            pnlButtons.Controls.Add(button);
            return button;
        }
    }

    /// <summary>
    /// 等待提示框
    /// </summary>
    public class Waiting : MessageDialog
    {
        public Waiting(string text)
            : base("请稍候", text)
        {
            // Without a control box and without buttons, the user cannot close this dialog. The
            // code that shows it must close it.
            ControlBox = false;
            ClientSize = new Size(300, 80);
        }

        public void SetStatus(string text)
        {
            // This changes a control, so a worker thread has to reach it through Invoke.
            lblMessage.Text = text;
        }
    }

    /// <summary>
    /// 错误提示框
    /// </summary>
    public class ErrorForm : MessageDialog
    {
        public ErrorForm()
            : base("智汇财富", "程序发生错误，错误信息已记录到 ExceptionLog.txt。")
        {
            AcceptButton = AddButton("确定", DialogResult.OK);
        }
    }

    /// <summary>
    /// 关于
    /// </summary>
    public class AboutUs : MessageDialog
    {
        /// <summary>
        /// The version comes from the running assembly's metadata when the dialog is built.
        /// </summary>
        public AboutUs()
            : base("关于", "智汇理财家　-　基金版" + Environment.NewLine + "版本 " + Assembly.GetExecutingAssembly().GetName().Version)
        {
            AcceptButton = AddButton("确定", DialogResult.OK);
        }
    }
}
