/*
 * Tests for the fund program's main window, its helpers and its application context. A class
 * fixture starts one user-service process under mono, and every test in the class shares it. The
 * "UI" collection runs these tests one at a time, because they share the static ApplicationContext
 * user fields, the saved settings, ExceptionLog.txt and that one service. Each test builds a
 * MainForm with Start, checks its tabs, menus or dialogs, and disposes it with Discard. Dispose
 * then puts back the client configuration system captured when the class was first used.
 */
using System;
using System.Configuration;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using LanteFen.Fund;
using Xunit;
using AppContext = LanteFen.Fund.ApplicationContext;

/// <summary>
/// Turning off parallel runs keeps these tests from overlapping one another or other collections,
/// since they change static and on-disk state that the others read.
/// </summary>
[CollectionDefinition("UI", DisableParallelization = true)]
public class UiCollection { }

/// <summary>
/// Starts the user-service stand-in on the port App.config names, with user guest (password old).
/// </summary>
public class UserServiceFixture : IDisposable
{
    /// <summary>
    /// Runs UserServiceStub.exe under mono with port 8731, the number 7 and the account guest:old.
    /// The probe test later expects a client count of 7.
    /// </summary>
    public readonly Process Process;
    /// <summary>
    /// Gathers every line the process prints. OutputDataReceived fires on another thread, so each
    /// write and read locks on this writer.
    /// </summary>
    public readonly StringWriter Output = new StringWriter();

    public UserServiceFixture()
    {
        // UseShellExecute must be false for standard output to be redirected.
        Process = Process.Start(new ProcessStartInfo("mono", "UserServiceStub.exe 8731 7 guest:old") { UseShellExecute = false, RedirectStandardOutput = true });
        Process.OutputDataReceived += (s, e) => { lock (Output) Output.WriteLine(e.Data); };
        Process.BeginOutputReadLine();
        // Waits at most 100 × 50 ms = 5 s for "listening". If it never appears, the constructor
        // still returns and the tests that call the service fail later.
        for (int i = 0; i < 100 && !Printed("listening"); i++)
            Thread.Sleep(50);
    }

    /// <summary>
    /// Searches everything printed so far, so a text seen once stays true for the rest of the
    /// class's tests, including later tests.
    /// </summary>
    public bool Printed(string text)
    {
        lock (Output) return Output.ToString().Contains(text);
    }

    public void Dispose()
    {
        // Runs once, after every test in the class has finished, because the fixture is shared by
        // the class.
        Process.Kill();
    }
}

[Collection("UI")]
public class ProgramTests : IClassFixture<UserServiceFixture>, IDisposable
{
    // Under Mono the first web-service proxy switches the configuration system to the web one,
    // which outside an exe's own domain has no appSettings: each test puts the client one back.
    static readonly System.Reflection.FieldInfo ConfigSystemField = typeof(ConfigurationManager).GetField("configSystem", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic);
    /// <summary>
    /// Captured during static initialization, before any test in this class has created a service
    /// proxy.
    /// </summary>
    static readonly object ClientConfigSystem = ConfigSystemField.GetValue(null);

    public void Dispose()
    {
        // xUnit builds a new instance per test, so this restore runs after each test.
        ConfigSystemField.SetValue(null, ClientConfigSystem);
    }

    readonly UserServiceFixture _service;
    /// <summary>
    /// Read once. Expected addresses are this value with a relative path appended, with no
    /// separator added.
    /// </summary>
    static readonly string ReportHost = ConfigurationManager.AppSettings["ReportHost"];

    /// <summary>
    /// Runs before each test. It sets the static user to guest, the account the service was started
    /// with. The group name 基金版 shows up in the title and in the status label.
    /// </summary>
    public ProgramTests(UserServiceFixture service)
    {
        _service = service;
        AppContext.UserID = "guest";
        AppContext.UserGroupName = "基金版";
    }

    static System.Configuration.ApplicationSettingsBase Settings
    {
        // Finds the program's settings type by name in the MainForm assembly and reads its static
        // Default property, with null as the instance.
        get { return (System.Configuration.ApplicationSettingsBase)typeof(MainForm).Assembly.GetType("LanteFen.Fund.Properties.Settings").GetProperty("Default").GetValue(null); }
    }

    /// <summary>
    /// Returns a visible form. Every caller must pass it to Discard, or later tests find an extra
    /// open window.
    /// </summary>
    static MainForm Start()
    {
        MainForm form = new MainForm();
        form.WindowState = FormWindowState.Normal;
        form.Show();
        Ui.Pump(300);
        return form;
    }

    static LanteFen.WinformComponents.TabControlEx Tabs(MainForm form)
    {
        // The tab control is read from the form's field named MainTab.
        return Ui.Field<LanteFen.WinformComponents.TabControlEx>(form, "MainTab");
    }

    static CustomTabpage Selected(MainForm form)
    {
        return (CustomTabpage)Tabs(form).SelectedTab;
    }

    static void Click(MainForm form, string item)
    {
        Ui.Field<ToolStripItem>(form, item).PerformClick();
        Ui.Pump(150);
    }

    static void Discard(MainForm form)
    {
        form.Dispose();
        Ui.Pump(100);
    }

    /// <summary>
    /// The greeting follows the current hour: 12 gives 中午好！, 13–18 gives 下午好！, 19–23 gives 晚上好！,
    /// and 0–11 gives 上午好！. Hour 18 still counts as afternoon because the test is hour &gt; 18.
    /// </summary>
    [Fact]
    public void StartShowsTitleHomeTabUserGreetingClockAndSkins()
    {
        Ui.Run(() =>
        {
            MainForm form = Start();
            Assert.Equal("智汇理财家 - 基金版", form.Text);
            Assert.Equal(1, Tabs(form).TabCount);
            Assert.Equal("我的首页", Selected(form).Text);
            Assert.Equal(ReportHost + "FundVersion/FundDefault.aspx", Selected(form).Navigate);
            // The label starts with a full-width space and takes the user from the saved settings,
            // not from ApplicationContext.UserID.
            Assert.Equal("　" + Settings["UserID"] + " [基金版]", Ui.Field<ToolStripStatusLabel>(form, "lblUser").Text);
            int hour = DateTime.Now.Hour;
            string greeting = hour == 12 ? "中午好！" : hour > 18 ? "晚上好！" : hour > 12 ? "下午好！" : "上午好！";
            Assert.EndsWith(":" + greeting, Ui.Field<ToolStripMenuItem>(form, "mnuTitle").Text);
            Assert.False(string.IsNullOrEmpty(Ui.Field<ToolStripStatusLabel>(form, "lblDateTime").Text));
            ToolStripMenuItem skins = Ui.Field<ToolStripMenuItem>(form, "mnuSkin");
            Assert.Equal(7, skins.DropDownItems.Count);
            // Exactly one of the seven skin items may be checked.
            Assert.Equal(1, skins.DropDownItems.Cast<ToolStripMenuItem>().Count(i => i.Checked));
            Assert.True(Ui.Field<MenuStrip>(form, "MainMenu").Visible && Ui.Field<ToolStrip>(form, "MainTool").Visible && Ui.Field<StatusStrip>(form, "MainStatus").Visible);
            Discard(form);
        });
    }

    [Fact]
    public void WebItemsOpenOrSelectTheirTabAndTheSixteenthIsRefused()
    {
        Ui.Run(() =>
        {
            MainForm form = Start();
            // Three clicks before the window gets its next message: two tabs, each with its page.
            foreach (string item in new[] { "mnuOpenFund", "mnuFundCompare", "mnuFundCompare" })
                Ui.Field<ToolStripItem>(form, item).PerformClick();
            // After the three clicks there is the home tab, 开放式基金 and the fund comparison, so 3
            // tabs. The second comparison click adds nothing.
            Ui.Pump(150);
            Assert.Equal(3, Tabs(form).TabCount);
            Assert.Equal("开放式基金", Tabs(form).TabPages[1].Text);
            Assert.Equal(ReportHost + "Fund/OpenFundList.aspx", ((CustomTabpage)Tabs(form).TabPages[1]).Navigate);
            // The toolbar comparison button opens the same page as the menu item, so the count
            // stays 3.
            Click(form, "tsbCompare");
            Assert.Equal(3, Tabs(form).TabCount);
            // Adds the fourth tab, and the new tab is selected. mnuHowToUse adds a fifth tab, and
            // mnuOpenFund then only selects the one already open.
            Click(form, "mnuBuy");
            Assert.Equal(ReportHost + "BuyProduct/ProductInfo.aspx", Selected(form).Navigate);
            Click(form, "mnuHowToUse");
            Click(form, "mnuOpenFund");
            Assert.Equal("开放式基金", Selected(form).Text);
            string[] items = { "mnuCloseFund", "mnuCurrencyFund", "mnuHKFund", "mnuNewFundList", "mnuFundSplit", "mnuFundBonus", "mnuFundTx", "mnuFundSearch", "mnuFundAnalyse", "mnuFundList" };
            foreach (string item in items)
                Click(form, item);
            // 5 tabs plus the ten items = 15, which is the limit for web pages.
            Assert.Equal(15, Tabs(form).TabCount);
            Func<string> refusal = Ui.Answer(DialogResult.OK);
            // A sixteenth page is refused with a dialog that only has OK, and no tab is added.
            Click(form, "mnuFundAsset");
            Assert.Equal("智汇财富|OK|", refusal());
            Assert.Equal(15, Tabs(form).TabCount);
            Click(form, "mnuFirst");
            Assert.Equal("我的首页", Selected(form).Text);
            Discard(form);
        });
    }

    /// <summary>
    /// The parameterless constructor serves ShowView calls that pass no arguments. The string
    /// constructor receives the object array.
    /// </summary>
    public class FundView : peldeNex.Controls.Wizard.BaseView
    {
        public readonly string Code;
        public FundView() { }
        public FundView(string code) { Code = code; }
    }

    [Fact]
    public void ShowViewReusesOrReplacesViewsAndTheEleventhIsRefused()
    {
        Ui.Run(() =>
        {
            MainForm form = Start();
            // The first call opens tab 2 with code A. The second call has the same caption, so the
            // existing view is kept and B is dropped.
            form.ShowView(typeof(FundView), "基金", new object[] { "A" });
            form.ShowView(typeof(FundView), "基金", new object[] { "B" });
            Assert.Equal(2, Tabs(form).TabCount);
            Assert.Equal("A", ((FundView)Selected(form).Controls[0]).Code);
            // With the two flags set, the view in the same tab is replaced by C and no tab is
            // added.
            form.ShowView(typeof(FundView), "基金", true, true, new object[] { "C" });
            Assert.Equal(2, Tabs(form).TabCount);
            Assert.Equal("C", ((FundView)Selected(form).Controls[0]).Code);
            // With one flag, a third tab is opened even though the caption is the same.
            form.ShowView(typeof(FundView), "基金", true, new object[] { "D" });
            Assert.Equal(3, Tabs(form).TabCount);
            Assert.Equal(DockStyle.Fill, Selected(form).Controls[0].Dock);
            // 3 + 7 = 10 tabs, which is the limit for views. That is lower than the 15 allowed for
            // web pages.
            for (int i = 0; i < 7; i++)
                form.ShowView(typeof(FundView), "视图" + i);
            Assert.Equal(10, Tabs(form).TabCount);
            Func<string> refusal = Ui.Answer(DialogResult.OK);
            form.ShowView(typeof(FundView), "视图10");
            Assert.Equal("智汇财富|OK|", refusal());
            Assert.Equal(10, Tabs(form).TabCount);
            Discard(form);
        });
    }

    [Fact]
    public void ExitAsksFirstAndTellsTheUserService()
    {
        Ui.Run(() =>
        {
            MainForm form = Start();
            // Cancelling the exit question leaves the form alive and sends nothing to the service.
            Ui.Answer(DialogResult.Cancel);
            form.Close();
            Assert.False(form.IsDisposed);
            Assert.False(_service.Printed("UserExit guest"));
            Ui.Answer(DialogResult.OK);
            Click(form, "mnuExit");
            form.Close();
            Ui.Pump(300);
            Assert.True(form.IsDisposed);
        });
        // The service prints asynchronously, so its output is polled for up to 50 × 50 ms = 2.5 s
        // after the form is gone.
        for (int i = 0; i < 50 && !_service.Printed("UserExit guest"); i++)
            Thread.Sleep(50);
        Assert.True(_service.Printed("UserExit guest"));
    }

    [Fact]
    public void ReloginAsksFirst()
    {
        Ui.Run(() =>
        {
            MainForm form = Start();
            Func<string> question = Ui.Answer(DialogResult.Cancel);
            Click(form, "mnuRelogin");
            Assert.Equal("智汇财富|OK|Cancel|", question());
            // A cancelled relogin must leave the restart flag false.
            Assert.False(Ui.Field<bool>(form, "_isReStart"));
            Discard(form);
        });
    }

    [Fact]
    public void DialogsShowTheUserAndChangeThePasswordThroughTheService()
    {
        Ui.Run(() =>
        {
            // RealName is static and stays set for the tests that run afterwards.
            AppContext.RealName = "张三";
            MainForm form = Start();
            Func<string> detail = Ui.Answer(DialogResult.OK);
            Click(form, "mnuUserDetail");
            Assert.Contains("guest|", detail());
            Assert.Contains("张三|", detail());
            Func<string> about = Ui.Answer(DialogResult.OK);
            Click(form, "mnuAbout");
            Assert.Contains("版本", about());
            Func<string> recommend = Ui.Answer(DialogResult.OK);
            Click(form, "tbRecommend");
            Assert.Contains(ReportHost + "BuyProduct/ProductInfo.aspx?Recommender=guest", recommend());
            Discard(form);

            LanteFen.Fund.User.ChangePassword change = new LanteFen.Fund.User.ChangePassword();
            change.Show();
            Func<string, string, string, string> attempt = (oldPassword, newPassword, confirm) =>
            {
                change.txtOld.Text = oldPassword;
                change.txtNew.Text = newPassword;
                change.txtConfirm.Text = confirm;
                change.btnOK.PerformClick();
                return change.Status;
            };
            // Expected results, in order: an empty new password, then a mismatched confirmation,
            // then a wrong old password. The successful change makes the service store "new" for
            // guest, so "old" then fails. That stored change lasts for the rest of the class's
            // run.
            Assert.Contains("请填写", attempt("old", "", "new"));
            Assert.Contains("不一致", attempt("old", "new", "other"));
            Assert.Contains("原密码错误", attempt("wrong", "new", "new"));
            Assert.Contains("成功", attempt("old", "new", "new"));
            Assert.Contains("原密码错误", attempt("old", "again", "again"));
            change.Dispose();
        });
    }

    [Fact]
    public void ApplicationContextWaitsCountsClientsAndOpensTheLocalDatabase()
    {
        Ui.Run(() =>
        {
            bool waitingSeen = false;
            string status = null;
            // A Windows Forms timer ticks on the UI thread, inside the modal wait that ShowWaiting
            // starts. Stopping it first makes it fire only once.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += delegate
            {
                timer.Stop();
                waitingSeen = AppContext.IsWaiting;
                AppContext.SetWaiting("第二步");
                // Finds the one open Waiting form and reads its message label, to check that
                // SetWaiting changed the text in place.
                status = Ui.Field<Label>(Application.OpenForms.OfType<Waiting>().Single(), "lblMessage").Text;
                AppContext.CloseWaiting();
            };
            timer.Start();
            // Blocks until the tick calls CloseWaiting, so the locals set in the tick are ready
            // when the asserts run.
            AppContext.ShowWaiting("第一步");
            Assert.True(waitingSeen);
            Assert.Equal("第二步", status);
            Assert.False(AppContext.IsWaiting);
        });

        // The service, then the database, in a fresh process with the program's own config: only
        // there does the service proxy's switch to the web configuration system read that config.
        string folder = AppDomain.CurrentDomain.BaseDirectory;
        // Compiles Probe.exe into the test folder. It prints MaxClientCount, inserts a row keyed
        // by TickCount into table Probe, and prints whether that row exists. TickCount differs
        // between runs, so the row persists in a table kept across runs without clashing with
        // earlier rows.
        System.CodeDom.Compiler.CompilerParameters options = new System.CodeDom.Compiler.CompilerParameters(new[] { "LanteFenFund.exe", "peldeNex.Data.dll", "System.Data.dll" }, Path.Combine(folder, "Probe.exe")) { GenerateExecutable = true };
        Assert.False(new Microsoft.CSharp.CSharpCodeProvider().CompileAssemblyFromSource(options, @"class Probe { static void Main() {
            System.Console.Write(LanteFen.Fund.ApplicationContext.MaxClientCount);
            peldeNex.Data.DataOperator data = LanteFen.Fund.ApplicationContext.DataOperator;
            data.ExecuteCommand(""CREATE TABLE IF NOT EXISTS Probe (Id INTEGER)"");
            int id = System.Environment.TickCount;
            data.Insert(""Probe"", new[] { ""Id"" }, new object[] { id });
            System.Console.Write("" "" + data.Exists(""Probe"", new[] { ""Id"" }, new object[] { id }));
        } }").Errors.HasErrors);
        // Gives the probe the program's own settings by copying the program's config file next to
        // it.
        File.Copy(Path.Combine(folder, "LanteFenFund.exe.config"), Path.Combine(folder, "Probe.exe.config"), true);
        Process probe = Process.Start(new ProcessStartInfo("mono", "Probe.exe") { WorkingDirectory = folder, UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
        // Standard error is appended to the output, so any error text breaks the match with "7
        // True".
        string output = probe.StandardOutput.ReadToEnd() + probe.StandardError.ReadToEnd();
        probe.WaitForExit();
        Assert.Equal("7 True", output);
    }

    [Fact]
    public void AppUtilLogsErrorsAndSetsUpGrids()
    {
        Ui.Run(() =>
        {
            // Starts from no log. File.Delete does nothing if the file is missing.
            File.Delete("ExceptionLog.txt");
            Func<string> error = Ui.Answer(DialogResult.OK);
            AppUtil.SaveErrorLog(new InvalidOperationException("first"));
            // The first error shows a dialog that names the log file. The second must be appended
            // after the first.
            Assert.Contains("ExceptionLog.txt", error());
            Ui.Answer(DialogResult.OK);
            AppUtil.SaveErrorLog(new InvalidOperationException("second"));
            string log = File.ReadAllText("ExceptionLog.txt");
            Assert.True(log.IndexOf("first") >= 0 && log.IndexOf("second") > log.IndexOf("first"));

            Form host = new Form();
            DataGridView grid = new DataGridView();
            host.Controls.Add(grid);
            host.Show();
            AppUtil.SetDataGridView(new[] { grid });
            // SetDataGridView turns off automatic columns, so only the two columns added here are
            // shown.
            Assert.False(grid.AutoGenerateColumns);
            grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "A" });
            grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "B" });
            DataTable table = new DataTable();
            table.Columns.Add("A");
            table.Columns.Add("B");
            for (int i = 0; i < 3; i++)
                table.Rows.Add(i, i * 10);
            AppUtil.BindDataGridView(grid, table);
            grid.CurrentCell = grid.Rows[2].Cells[1];
            // Rebinding to a copy keeps the current cell at row 2, column 1, which holds 20.
            AppUtil.BindDataGridView(grid, table.Copy());
            Assert.Equal(2, grid.CurrentCell.RowIndex);
            Assert.Equal(1, grid.CurrentCell.ColumnIndex);
            host.Dispose();

            TextBox box = new TextBox { Text = "kept" };
            // DBNull leaves the text unchanged, while a decimal replaces it.
            AppUtil.SetValue(box, DBNull.Value);
            Assert.Equal("kept", box.Text);
            AppUtil.SetValue(box, 12.5m);
            Assert.Equal("12.5", box.Text);
        });
        // Characters up to U+00FF survive the round trip.
        Assert.Equal("Az\u00ff", AppUtil.BytesToString(AppUtil.StringToBytes("Az\u00ff")));
        // U+4E2D keeps only its low byte, 0x2D.
        Assert.Equal(new byte[] { 0x2D }, AppUtil.StringToBytes("\u4E2D"));
    }

    [Fact]
    public void SkinsRepaintTheWindowAndAreKept()
    {
        Ui.Run(() =>
        {
            MainForm form = Start();
            MenuStrip menu = Ui.Field<MenuStrip>(form, "MainMenu");
            System.Drawing.Color before = menu.BackColor;
            ToolStripMenuItem green = Ui.Field<ToolStripMenuItem>(form, "mnuSkin").DropDownItems.Cast<ToolStripMenuItem>().Single(i => (string)i.Tag == "Green");
            // Calls the form's item_Click handler by name, as the Green skin item would.
            Ui.Call(form, "item_Click", green, EventArgs.Empty);
            Assert.Equal(System.Drawing.Color.FromArgb(180, 220, 180).ToArgb(), menu.BackColor.ToArgb());
            Assert.Equal(System.Drawing.Color.FromArgb(214, 240, 214).ToArgb(), form.BackColor.ToArgb());
            Assert.Equal("Green", Settings["CurrentSkin"]);
            // DefaultStyle brings back the menu colour the form started with.
            form.DefaultStyle();
            Assert.Equal(before, menu.BackColor);
            Discard(form);
            // Read back what item_Click saved, as a new start does; the account must survive it.
            Settings.Reload();
            Assert.Equal("guest", Settings["UserID"]);
            MainForm again = Start();
            Assert.True(Ui.Field<ToolStripMenuItem>(again, "mnuSkin").DropDownItems.Cast<ToolStripMenuItem>().Single(i => (string)i.Tag == "Green").Checked);
            // Clears the saved skin so later starts use the default style.
            Settings["CurrentSkin"] = "";
            Settings.Save();
            Discard(again);
        });
    }

    [Fact]
    public void HotKeyIsRegisteredOnLoad()
    {
        Ui.Run(() =>
        {
            MainForm form = Start();
            // Win+Z is held by the program, so no other window gets it; another key is free.
            Assert.Equal(0, HotKey.RegisterHotKey(new IntPtr(12345), 2, HotKey.KeyModifiers.WindowsKey, Keys.Z));
            // RegisterHotKey returns 1 on success and 0 on failure. Alt+Ctrl+Z registers on the
            // form under id 2, and a second registration with the same handle and id returns 0.
            Assert.Equal(1, HotKey.RegisterHotKey(form.Handle, 2, HotKey.KeyModifiers.Alt | HotKey.KeyModifiers.Ctrl, Keys.Z));
            Assert.Equal(0, HotKey.RegisterHotKey(form.Handle, 2, HotKey.KeyModifiers.Shift, Keys.Z));
            // Unregistering succeeds once, then returns 0 because nothing is left under that id.
            Assert.Equal(1, HotKey.UnregisterHotKey(form.Handle, 2));
            Assert.Equal(0, HotKey.UnregisterHotKey(form.Handle, 2));
            Discard(form);
        });
    }
}
