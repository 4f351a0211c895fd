using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using peldeNex.Controls;
using peldeNex.Controls.Navigation;
using peldeNex.Controls.Utilities;
using peldeNex.Controls.Wizard;

// One tray-mode AtacticForm hosting every control of the library: close hides it to the tray,
// the tray icon's 退出系统 ends it.
class ExampleForm : AtacticForm
{
    public readonly KeyBox keyBox = new KeyBox();
    public readonly NumeralBox numeralBox = new NumeralBox();
    public readonly SmartTextBox smartTextBox = new SmartTextBox();
    public readonly CollapseNavigate navigate = new CollapseNavigate();
    private readonly Label lblStatus = new Label();

    public ExampleForm()
        : base("peldeNex.Controls", "app.ico", true)
    {
        ClientSize = new Size(960, 560);
        Add(new Label { Text = "KeyBox", Location = new Point(10, 12), AutoSize = true }, keyBox, new Point(110, 10));
        Add(new Label { Text = "NumeralBox", Location = new Point(10, 42), AutoSize = true }, numeralBox, new Point(110, 40));
        Add(new Label { Text = "SmartTextBox", Location = new Point(10, 72), AutoSize = true }, smartTextBox, new Point(110, 70));
        smartTextBox.AllSelectedItems = new ArrayList { "Growth", "Income", "Index", "Money Market" };
        Add(new SmartLabel { Text = "SmartLabel", BackColor = Color.LightSteelBlue, Size = new Size(100, 20) }, null, new Point(10, 100));
        Button wizard = new Button { Text = "Wizard...", Location = new Point(10, 130), Width = 100 };
        wizard.Click += delegate { ShowWizard(); };
        pnlMain.Controls.Add(wizard);
        Panel painted = new Panel { Location = new Point(10, 340), Size = new Size(200, 140) };
        painted.Paint += delegate(object sender, PaintEventArgs e)
        {
            PaintUtil.PaintShade(new Point(0, 0), painted.Size, Color.White, Color.SteelBlue, Color.Navy, LinearGradientMode.Vertical, true, e.Graphics);
            PaintUtil.PaintString("PaintUtil", new PointF(20, 30), 0, Color.Navy, Color.Red, e.Graphics);
            PaintUtil.PaintString("rotated", new PointF(170, 20), 90, Color.DarkGreen, e.Graphics);
        };
        pnlMain.Controls.Add(painted);
        lblStatus.Location = new Point(10, 170);
        lblStatus.AutoSize = true;
        pnlMain.Controls.Add(lblStatus);

        navigate.Dock = DockStyle.Right;
        navigate.Width = 220;
        navigate.OnItemClick += delegate(object sender, EventArgs e)
        {
            lblStatus.Text = "OnItemClick: " + ((CollapseNavigateItem)sender).Caption;
        };
        pnlMain.Controls.Add(navigate);
        foreach (string group in new[] { "基金", "资讯" })
        {
            CollapseNavigateChild child = new CollapseNavigateChild { Caption = group };
            navigate.CollapseNavigateChildCollection.Add(child);
            for (int i = 1; i <= 3; i++)
                child.CollapseNavigateItemCollection.Add(new CollapseNavigateItem { Caption = group + " " + i });
        }
    }

    private void Add(Control label, Control box, Point location)
    {
        pnlMain.Controls.Add(label);
        if (box == null)
        {
            label.Location = location;
            return;
        }
        box.Location = location;
        box.Width = 120;
        pnlMain.Controls.Add(box);
    }

    private void ShowWizard()
    {
        ConfirmPage first = new ConfirmPage();
        BaseView second = new BaseView { Title = "Step 2" };
        second.Controls.Add(new Label { Text = "Done: press 完成.", AutoSize = true, Location = new Point(20, 20) });
        using (WizardForm form = new WizardForm("Wizard", first, second))
            lblStatus.Text = "Wizard: " + form.ShowDialog(this);
    }

    class ConfirmPage : BaseView
    {
        private readonly CheckBox chkReady = new CheckBox { Text = "Ready to go on", AutoSize = true, Location = new Point(20, 20) };

        public ConfirmPage()
        {
            Title = "Step 1";
            Controls.Add(chkReady);
        }

        public override bool CanNext()
        {
            return chkReady.Checked || base.CanNext();
        }
    }

    [STAThread]
    static void Main()
    {
        Application.EnableVisualStyles();
        Application.Run(new ExampleForm());
    }
}
