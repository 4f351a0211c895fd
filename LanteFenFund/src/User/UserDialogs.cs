using System;
using System.Configuration;
using System.Drawing;
using System.Windows.Forms;

namespace LanteFen.Fund.User
{
    /// <summary>
    /// A dialog of labelled fields, one a row, with buttons along the bottom.
    /// </summary>
    public class FieldDialog : MessageDialog
    {
        private TableLayoutPanel pnlFields;

        public FieldDialog(string title)
            : base(title, "")
        {
            lblMessage.Dock = DockStyle.Bottom;
            lblMessage.Height = 30;
            lblMessage.Padding = new Padding(12, 4, 12, 4);
            pnlFields = new TableLayoutPanel();
            pnlFields.Dock = DockStyle.Fill;
            pnlFields.ColumnCount = 2;
            pnlFields.Padding = new Padding(8);
            Controls.Add(pnlFields);
            pnlFields.BringToFront();
        }

        protected TextBox AddField(string caption, string value, bool readOnly)
        {
            Label label = new Label();
            label.Text = caption;
            label.AutoSize = true;
            label.Anchor = AnchorStyles.Left;
            TextBox box = new TextBox();
            box.Text = value;
            box.ReadOnly = readOnly;
            box.Width = 220;
            pnlFields.Controls.Add(label);
            pnlFields.Controls.Add(box);
            return box;
        }
    }

    /// <summary>
    /// 个人资料
    /// </summary>
    public class UDetail : FieldDialog
    {
        public UDetail()
            : base("个人资料")
        {
            AddField("用户名：", ApplicationContext.UserID, true);
            AddField("真实姓名：", ApplicationContext.RealName, true);
            AddField("用户组：", ApplicationContext.UserGroupName, true);
            AcceptButton = AddButton("确定", DialogResult.OK);
        }
    }

    /// <summary>
    /// 修改密码
    /// </summary>
    public class ChangePassword : FieldDialog
    {
        public TextBox txtOld;
        public TextBox txtNew;
        public TextBox txtConfirm;
        public Button btnOK;

        public ChangePassword()
            : base("修改密码")
        {
            txtOld = AddField("原密码：", "", false);
            txtNew = AddField("新密码：", "", false);
            txtConfirm = AddField("确认密码：", "", false);
            txtOld.UseSystemPasswordChar = txtNew.UseSystemPasswordChar = txtConfirm.UseSystemPasswordChar = true;
            CancelButton = AddButton("取消", DialogResult.Cancel);
            btnOK = AddButton("确定", DialogResult.None);
            btnOK.Click += new EventHandler(btnOK_Click);
            AcceptButton = btnOK;
        }

        public string Status
        {
            get { return lblMessage.Text; }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (txtOld.Text == "" || txtNew.Text == "" || txtConfirm.Text == "")
                lblMessage.Text = "请填写原密码、新密码和确认密码。";
            else if (txtNew.Text != txtConfirm.Text)
                lblMessage.Text = "两次输入的新密码不一致。";
            else if (ServiceFactory.UserService.ChangePassword(ApplicationContext.UserID, txtOld.Text, txtNew.Text))
                lblMessage.Text = "密码修改成功。";
            else
                lblMessage.Text = "原密码错误，密码未修改。";
        }
    }

    /// <summary>
    /// 推广赚钱：用户的推广链接（带用户名的购买页）
    /// </summary>
    public class UserRecommend : FieldDialog
    {
        public TextBox txtLink;

        public UserRecommend()
            : base("推广赚钱")
        {
            txtLink = AddField("推广链接：", ConfigurationManager.AppSettings["ReportHost"] + "BuyProduct/ProductInfo.aspx?Recommender=" + Uri.EscapeDataString(ApplicationContext.UserID ?? ""), true);
            AcceptButton = AddButton("关闭", DialogResult.OK);
            Button btnCopy = AddButton("复制链接", DialogResult.None);
            btnCopy.Click += delegate
            {
                Clipboard.SetText(txtLink.Text);
                lblMessage.Text = "推广链接已复制。";
            };
        }
    }
}
