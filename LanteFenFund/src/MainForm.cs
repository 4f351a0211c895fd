/*
 * Runs the main window of a fund-analysis desktop client, in which menu items and toolbar buttons
 * open pages from a configured report host as tabs in MainTab. itemChild_Click maps an item's Name
 * to a page path and hands it, titled with the item's text, to WebShowView. WebShowView either
 * reuses a tab with that title or builds one through NewNavigateTabPages, passing the target
 * through the _url and _urlTitle fields. ShowView does the same for view types created by
 * reflection. Loading sets the greeting, opens the home tab and builds the skin menu from files on
 * disk, keeping the chosen skin in user settings; closing asks for confirmation and reports the
 * exit to a user service.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.Configuration;
using System.IO;
using System.Runtime.InteropServices;
using peldeNex.Controls.Wizard;

namespace LanteFen.Fund
{
    /// <summary>
    /// Tabs in MainTab are CustomTabpage instances, and their titles act as keys: web tabs are
    /// found again by title alone, view tabs by title plus the type of their first control.
    /// </summary>
    public class MainForm : BaseForm
    {
        private delegate void CrossThreadOperationControl();
        private bool _isReStart = false;
        private bool _isClient = false;
        /// <summary>
        /// The pending address and tab title, which WebShowView sets just before
        /// NewNavigateTabPages reads them.
        /// </summary>
        private string _url;
        private string _urlTitle;
        private System.Threading.Timer _timer;
        private DataSet _dsUsers;
        /// <summary>
        /// Disposing components also disposes notifyIcon and timerDateTime, because
        /// InitializeComponent created both inside that container, so the tray icon and the clock
        /// timer go away with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            LanteFen.WinformComponents.TabControlEx.Hatcher hatcher1 = new LanteFen.WinformComponents.TabControlEx.Hatcher();
            LanteFen.WinformComponents.TabControlEx.GradientTab gradientTab1 = new LanteFen.WinformComponents.TabControlEx.GradientTab();
            this.MainMenu = new System.Windows.Forms.MenuStrip();
            this.mnuTitle = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuHowToUse = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuContact = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuBuy = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuUtil = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuOption = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSkin = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSystem = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuRelogin = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuUserDetail = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuChangePassword = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuExit = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFirst = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMyFundFirst = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmMyFundAttention = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmMyFund = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFundInvestAnalyse = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFundInvestMonth = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFundInvestYear = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFundWarn = new System.Windows.Forms.ToolStripMenuItem();
            this.基金雷达ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuLanteFenRule = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuLanteFenExpert = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuLanteFenLevel = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuLanteFenBest = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuRegularInvest = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu4433 = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSharpRatio = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuRisk = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFundCompare = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSumR = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuPicR = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuNetValPic = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAttentionByDay = new System.Windows.Forms.ToolStripMenuItem();
            this.基金净值ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuOpenFund = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCloseFund = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCurrencyFund = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuHKFund = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuNewFundList = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFundSplit = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFundBonus = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFundTx = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFundSearch = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFundAnalyse = new System.Windows.Forms.ToolStripMenuItem();
            this.基金数据ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFundList = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFundAsset = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFundIndustry = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFundStockInfo = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFundPaiHang = new System.Windows.Forms.ToolStripMenuItem();
            this.基金排行ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuLongFund = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuBestFund = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuBest1 = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuBest2 = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuBest3 = new System.Windows.Forms.ToolStripMenuItem();
            this.财富管理ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFinanceDoctor = new System.Windows.Forms.ToolStripMenuItem();
            this.SpreadsheetSimulation = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmManager = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmUserAsk = new System.Windows.Forms.ToolStripMenuItem();
            this.notifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.timerDateTime = new System.Windows.Forms.Timer(this.components);
            this.MainStatus = new System.Windows.Forms.StatusStrip();
            this.lblLoadStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.lblUser = new System.Windows.Forms.ToolStripStatusLabel();
            this.lblStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.lblStatusProgress = new System.Windows.Forms.ToolStripProgressBar();
            this.lblDateTime = new System.Windows.Forms.ToolStripStatusLabel();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.MainTool = new System.Windows.Forms.ToolStrip();
            this.btnUserAttention = new System.Windows.Forms.ToolStripButton();
            this.btnBack = new System.Windows.Forms.ToolStripButton();
            this.btnForward = new System.Windows.Forms.ToolStripButton();
            this.btnRefresh = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.btnSearch = new System.Windows.Forms.ToolStripButton();
            this.tsbFundNetVal = new System.Windows.Forms.ToolStripButton();
            this.tsbPaiHang = new System.Windows.Forms.ToolStripButton();
            this.tsbBestFund = new System.Windows.Forms.ToolStripButton();
            this.tsbLanteFen = new System.Windows.Forms.ToolStripButton();
            this.tsbInvest = new System.Windows.Forms.ToolStripButton();
            this.tsbCompare = new System.Windows.Forms.ToolStripButton();
            this.tsbCalute = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton8 = new System.Windows.Forms.ToolStripButton();
            this.tsbNewsList = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.tbRecommend = new System.Windows.Forms.ToolStripButton();
            this.btnBuyProduct = new System.Windows.Forms.ToolStripButton();
            this.MainTab = new LanteFen.WinformComponents.TabControlEx();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.MainMenu.SuspendLayout();
            this.MainStatus.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.MainTool.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // MainMenu
            // 
            this.MainMenu.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("MainMenu.BackgroundImage")));
            this.MainMenu.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuTitle,
            this.mnuHelp,
            this.mnuUtil,
            this.mnuSkin,
            this.mnuSystem,
            this.mnuFirst,
            this.mnuMyFundFirst,
            this.基金雷达ToolStripMenuItem,
            this.基金净值ToolStripMenuItem,
            this.基金数据ToolStripMenuItem,
            this.基金排行ToolStripMenuItem,
            this.财富管理ToolStripMenuItem,
            this.tsmManager,
            this.tsmUserAsk});
            this.MainMenu.Location = new System.Drawing.Point(0, 0);
            this.MainMenu.Name = "MainMenu";
            this.MainMenu.Size = new System.Drawing.Size(967, 24);
            this.MainMenu.TabIndex = 1;
            this.MainMenu.Text = "menuStrip1";
            // 
            // mnuTitle
            // 
            this.mnuTitle.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.mnuTitle.Name = "mnuTitle";
            this.mnuTitle.Size = new System.Drawing.Size(77, 20);
            this.mnuTitle.Text = "提示信息！";
            // 
            // mnuHelp
            // 
            this.mnuHelp.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.mnuHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuHowToUse,
            this.mnuContact,
            this.toolStripSeparator3,
            this.mnuBuy,
            this.mnuAbout});
            this.mnuHelp.Image = ((System.Drawing.Image)(resources.GetObject("mnuHelp.Image")));
            this.mnuHelp.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuHelp.Name = "mnuHelp";
            this.mnuHelp.Size = new System.Drawing.Size(47, 20);
            this.mnuHelp.Text = "帮助";
            this.mnuHelp.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            // 
            // mnuHowToUse
            // 
            this.mnuHowToUse.Image = ((System.Drawing.Image)(resources.GetObject("mnuHowToUse.Image")));
            this.mnuHowToUse.Name = "mnuHowToUse";
            this.mnuHowToUse.Size = new System.Drawing.Size(166, 22);
            this.mnuHowToUse.Text = "如何使用";
            this.mnuHowToUse.Click += new System.EventHandler(this.mnuHowToUse_Click);
            // 
            // mnuContact
            // 
            this.mnuContact.Image = ((System.Drawing.Image)(resources.GetObject("mnuContact.Image")));
            this.mnuContact.Name = "mnuContact";
            this.mnuContact.Size = new System.Drawing.Size(166, 22);
            this.mnuContact.Text = "联系客服";
            this.mnuContact.Click += new System.EventHandler(this.mnuContact_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(163, 6);
            // 
            // mnuBuy
            // 
            this.mnuBuy.Name = "mnuBuy";
            this.mnuBuy.Size = new System.Drawing.Size(166, 22);
            this.mnuBuy.Text = "购买产品";
            this.mnuBuy.Click += new System.EventHandler(this.mnuBuy_Click);
            // 
            // mnuAbout
            // 
            this.mnuAbout.Name = "mnuAbout";
            this.mnuAbout.Size = new System.Drawing.Size(166, 22);
            this.mnuAbout.Text = "关于　智汇理财家";
            this.mnuAbout.Click += new System.EventHandler(this.mnuAbout_Click);
            // 
            // mnuUtil
            // 
            this.mnuUtil.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.mnuUtil.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuOption});
            this.mnuUtil.Image = ((System.Drawing.Image)(resources.GetObject("mnuUtil.Image")));
            this.mnuUtil.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuUtil.Name = "mnuUtil";
            this.mnuUtil.Size = new System.Drawing.Size(47, 20);
            this.mnuUtil.Text = "工具";
            this.mnuUtil.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            // 
            // mnuOption
            // 
            this.mnuOption.Image = ((System.Drawing.Image)(resources.GetObject("mnuOption.Image")));
            this.mnuOption.Name = "mnuOption";
            this.mnuOption.Size = new System.Drawing.Size(94, 22);
            this.mnuOption.Text = "选项";
            this.mnuOption.Click += new System.EventHandler(this.mnuOption_Click);
            // 
            // mnuSkin
            // 
            this.mnuSkin.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.mnuSkin.Image = ((System.Drawing.Image)(resources.GetObject("mnuSkin.Image")));
            this.mnuSkin.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuSkin.Name = "mnuSkin";
            this.mnuSkin.Size = new System.Drawing.Size(47, 20);
            this.mnuSkin.Text = "皮肤";
            this.mnuSkin.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.mnuSkin.Visible = false;
            // 
            // mnuSystem
            // 
            this.mnuSystem.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.mnuSystem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuRelogin,
            this.toolStripSeparator4,
            this.mnuUserDetail,
            this.mnuChangePassword,
            this.toolStripSeparator2,
            this.mnuExit});
            this.mnuSystem.Image = ((System.Drawing.Image)(resources.GetObject("mnuSystem.Image")));
            this.mnuSystem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuSystem.Name = "mnuSystem";
            this.mnuSystem.Size = new System.Drawing.Size(47, 20);
            this.mnuSystem.Text = "系统";
            this.mnuSystem.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            // 
            // mnuRelogin
            // 
            this.mnuRelogin.Image = ((System.Drawing.Image)(resources.GetObject("mnuRelogin.Image")));
            this.mnuRelogin.Name = "mnuRelogin";
            this.mnuRelogin.Size = new System.Drawing.Size(118, 22);
            this.mnuRelogin.Text = "重新登录";
            this.mnuRelogin.Click += new System.EventHandler(this.mnuRelogin_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(115, 6);
            // 
            // mnuUserDetail
            // 
            this.mnuUserDetail.Image = ((System.Drawing.Image)(resources.GetObject("mnuUserDetail.Image")));
            this.mnuUserDetail.Name = "mnuUserDetail";
            this.mnuUserDetail.Size = new System.Drawing.Size(118, 22);
            this.mnuUserDetail.Text = "个人资料";
            this.mnuUserDetail.Click += new System.EventHandler(this.mnuUserDetail_Click);
            // 
            // mnuChangePassword
            // 
            this.mnuChangePassword.Image = ((System.Drawing.Image)(resources.GetObject("mnuChangePassword.Image")));
            this.mnuChangePassword.Name = "mnuChangePassword";
            this.mnuChangePassword.Size = new System.Drawing.Size(118, 22);
            this.mnuChangePassword.Text = "修改密码";
            this.mnuChangePassword.Click += new System.EventHandler(this.mnuChangePassword_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(115, 6);
            // 
            // mnuExit
            // 
            this.mnuExit.Name = "mnuExit";
            this.mnuExit.Size = new System.Drawing.Size(118, 22);
            this.mnuExit.Text = "退出";
            this.mnuExit.Click += new System.EventHandler(this.mnuExit_Click);
            // 
            // mnuFirst
            // 
            this.mnuFirst.Name = "mnuFirst";
            this.mnuFirst.Size = new System.Drawing.Size(65, 20);
            this.mnuFirst.Text = "我的首页";
            this.mnuFirst.Click += new System.EventHandler(this.btnUserAttention_Click);
            // 
            // mnuMyFundFirst
            // 
            this.mnuMyFundFirst.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmMyFundAttention,
            this.tsmMyFund,
            this.mnuFundInvestAnalyse,
            this.mnuFundWarn});
            this.mnuMyFundFirst.Image = ((System.Drawing.Image)(resources.GetObject("mnuMyFundFirst.Image")));
            this.mnuMyFundFirst.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuMyFundFirst.Name = "mnuMyFundFirst";
            this.mnuMyFundFirst.Size = new System.Drawing.Size(71, 20);
            this.mnuMyFundFirst.Text = "我的基金";
            this.mnuMyFundFirst.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            // 
            // tsmMyFundAttention
            // 
            this.tsmMyFundAttention.Name = "tsmMyFundAttention";
            this.tsmMyFundAttention.Size = new System.Drawing.Size(154, 22);
            this.tsmMyFundAttention.Text = "我的基金观察站";
            this.tsmMyFundAttention.Click += new System.EventHandler(this.itemChild_Click);
            // 
            // tsmMyFund
            // 
            this.tsmMyFund.Name = "tsmMyFund";
            this.tsmMyFund.Size = new System.Drawing.Size(154, 22);
            this.tsmMyFund.Text = "我的基金";
            this.tsmMyFund.Click += new System.EventHandler(this.itemChild_Click);
            // 
            // mnuFundInvestAnalyse
            // 
            this.mnuFundInvestAnalyse.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuFundInvestMonth,
            this.mnuFundInvestYear});
            this.mnuFundInvestAnalyse.Name = "mnuFundInvestAnalyse";
            this.mnuFundInvestAnalyse.Size = new System.Drawing.Size(154, 22);
            this.mnuFundInvestAnalyse.Text = "投资状况分析";
            // 
            // mnuFundInvestMonth
            // 
            this.mnuFundInvestMonth.Name = "mnuFundInvestMonth";
            this.mnuFundInvestMonth.Size = new System.Drawing.Size(166, 22);
            this.mnuFundInvestMonth.Text = "基金月度投资分析";
            this.mnuFundInvestMonth.Click += new System.EventHandler(this.itemChild_Click);
            // 
            // mnuFundInvestYear
            // 
            this.mnuFundInvestYear.Name = "mnuFundInvestYear";
            this.mnuFundInvestYear.Size = new System.Drawing.Size(166, 22);
            this.mnuFundInvestYear.Text = "基金年度投资分析";
            this.mnuFundInvestYear.Click += new System.EventHandler(this.itemChild_Click);
            // 
            // mnuFundWarn
            // 
            this.mnuFundWarn.Name = "mnuFundWarn";
            this.mnuFundWarn.Size = new System.Drawing.Size(154, 22);
            this.mnuFundWarn.Text = "基金预警";
            this.mnuFundWarn.Click += new System.EventHandler(this.itemChild_Click);
            // 
            // 基金雷达ToolStripMenuItem
            // 
            this.基金雷达ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuLanteFenRule,
            this.mnuLanteFenExpert,
            this.mnuLanteFenLevel,
            this.mnuLanteFenBest,
            this.mnuRegularInvest,
            this.mnu4433,
            this.mnuSharpRatio,
            this.mnuRisk,
            this.mnuFundCompare,
            this.mnuSumR,
            this.mnuPicR,
            this.mnuNetValPic,
            this.mnuAttentionByDay});
            this.基金雷达ToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("基金雷达ToolStripMenuItem.Image")));
            this.基金雷达ToolStripMenuItem.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.基金雷达ToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.基金雷达ToolStripMenuItem.Name = "基金雷达ToolStripMenuItem";
            this.基金雷达ToolStripMenuItem.Size = new System.Drawing.Size(71, 20);
            this.基金雷达ToolStripMenuItem.Text = "基金雷达";
            this.基金雷达ToolStripMenuItem.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            // 
            // mnuLanteFenRule
            // 
            this.mnuLanteFenRule.Name = "mnuLanteFenRule";
            this.mnuLanteFenRule.Size = new System.Drawing.Size(166, 22);
            this.mnuLanteFenRule.Text = "智汇法则-普通";
            this.mnuLanteFenRule.Click += new System.EventHandler(this.itemChild_Click);
            // 
            // mnuLanteFenExpert
            // 
            this.mnuLanteFenExpert.Name = "mnuLanteFenExpert";
            this.mnuLanteFenExpert.Size = new System.Drawing.Size(166, 22);
            this.mnuLanteFenExpert.Text = "智汇法则-专家 ";
            this.mnuLanteFenExpert.Click += new System.EventHandler(this.itemChild_Click);
            // 
            // mnuLanteFenLevel
            // 
            this.mnuLanteFenLevel.Name = "mnuLanteFenLevel";
            this.mnuLanteFenLevel.Size = new System.Drawing.Size(166, 22);
            this.mnuLanteFenLevel.Text = "智汇评级";
            this.mnuLanteFenLevel.Click += new System.EventHandler(this.itemChild_Click);
            // 
            // mnuLanteFenBest
            // 
            this.mnuLanteFenBest.Name = "mnuLanteFenBest";
            this.mnuLanteFenBest.Size = new System.Drawing.Size(166, 22);
            this.mnuLanteFenBest.Text = "智汇精选";
            this.mnuLanteFenBest.Click += new System.EventHandler(this.itemChild_Click);
            // 
            // mnuRegularInvest
            // 
            this.mnuRegularInvest.Name = "mnuRegularInvest";
            this.mnuRegularInvest.Size = new System.Drawing.Size(166, 22);
            this.mnuRegularInvest.Text = "智汇双优定投";
            this.mnuRegularInvest.Click += new System.EventHandler(this.itemChild_Click);
            // 
            // mnu4433
            // 
            this.mnu4433.Name = "mnu4433";
            this.mnu4433.Size = new System.Drawing.Size(166, 22);
            this.mnu4433.Text = "4433法则";
            this.mnu4433.Click += new System.EventHandler(this.itemChild_Click);
            // 
            // mnuSharpRatio
            // 
            this.mnuSharpRatio.Name = "mnuSharpRatio";
            this.mnuSharpRatio.Size = new System.Drawing.Size(166, 22);
            this.mnuSharpRatio.Text = "夏普排行";
            this.mnuSharpRatio.Click += new System.EventHandler(this.itemChild_Click);
            // 
            // mnuRisk
            // 
            this.mnuRisk.Name = "mnuRisk";
            this.mnuRisk.Size = new System.Drawing.Size(166, 22);
            this.mnuRisk.Text = "风险排行";
            this.mnuRisk.Click += new System.EventHandler(this.itemChild_Click);
            // 
            // mnuFundCompare
            // 
            this.mnuFundCompare.Name = "mnuFundCompare";
            this.mnuFundCompare.Size = new System.Drawing.Size(166, 22);
            this.mnuFundCompare.Text = "基金比较";
            this.mnuFundCompare.Click += new System.EventHandler(this.itemChild_Click);
            // 
            // mnuSumR
            // 
            this.mnuSumR.Name = "mnuSumR";
            this.mnuSumR.Size = new System.Drawing.Size(166, 22);
            this.mnuSumR.Text = "基金报酬率试算";
            this.mnuSumR.Click += new System.EventHandler(this.itemChild_Click);
            // 
            // mnuPicR
            // 
            this.mnuPicR.Name = "mnuPicR";
            this.mnuPicR.Size = new System.Drawing.Size(166, 22);
            this.mnuPicR.Text = "基金报酬率走势图";
            this.mnuPicR.Click += new System.EventHandler(this.itemChild_Click);
            // 
            // mnuNetValPic
            // 
            this.mnuNetValPic.Name = "mnuNetValPic";
            this.mnuNetValPic.Size = new System.Drawing.Size(166, 22);
            this.mnuNetValPic.Text = "净值与走势";
            this.mnuNetValPic.Click += new System.EventHandler(this.itemChild_Click);
            // 
            // mnuAttentionByDay
            // 
            this.mnuAttentionByDay.Name = "mnuAttentionByDay";
            this.mnuAttentionByDay.Size = new System.Drawing.Size(166, 22);
            this.mnuAttentionByDay.Text = "每月明星基金";
            this.mnuAttentionByDay.Click += new System.EventHandler(this.itemChild_Click);
            // 
            // 基金净值ToolStripMenuItem
            // 
            this.基金净值ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuOpenFund,
            this.mnuCloseFund,
            this.mnuCurrencyFund,
            this.mnuHKFund,
            this.mnuNewFundList,
            this.mnuFundSplit,
            this.mnuFundBonus,
            this.mnuFundTx,
            this.mnuFundSearch,
            this.mnuFundAnalyse});
            this.基金净值ToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("基金净值ToolStripMenuItem.Image")));
            this.基金净值ToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.基金净值ToolStripMenuItem.Name = "基金净值ToolStripMenuItem";
            this.基金净值ToolStripMenuItem.Size = new System.Drawing.Size(71, 20);
            this.基金净值ToolStripMenuItem.Text = "基金净值";
            this.基金净值ToolStripMenuItem.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            // 
            // mnuOpenFund
            // 
            this.mnuOpenFund.Name = "mnuOpenFund";
            this.mnuOpenFund.Size = new System.Drawing.Size(142, 22);
            this.mnuOpenFund.Text = "开放式基金";
            this.mnuOpenFund.Click += new System.EventHandler(this.itemChild_Click);
            // 
            // mnuCloseFund
            // 
            this.mnuCloseFund.Name = "mnuCloseFund";
            this.mnuCloseFund.Size = new System.Drawing.Size(142, 22);
            this.mnuCloseFund.Text = "封闭式基金";
            this.mnuCloseFund.Click += new System.EventHandler(this.itemChild_Click);
            // 
            // mnuCurrencyFund
            // 
            this.mnuCurrencyFund.Name = "mnuCurrencyFund";
            this.mnuCurrencyFund.Size = new System.Drawing.Size(142, 22);
            this.mnuCurrencyFund.Text = "货币式基金";
            this.mnuCurrencyFund.Click += new System.EventHandler(this.itemChild_Click);
            // 
            // mnuHKFund
            // 
            this.mnuHKFund.Name = "mnuHKFund";
            this.mnuHKFund.Size = new System.Drawing.Size(142, 22);
            this.mnuHKFund.Text = "香港基金";
            this.mnuHKFund.Click += new System.EventHandler(this.itemChild_Click);
            // 
            // mnuNewFundList
            // 
            this.mnuNewFundList.Name = "mnuNewFundList";
            this.mnuNewFundList.Size = new System.Drawing.Size(142, 22);
            this.mnuNewFundList.Text = "新发基金";
            this.mnuNewFundList.Click += new System.EventHandler(this.itemChild_Click);
            // 
            // mnuFundSplit
            // 
            this.mnuFundSplit.Name = "mnuFundSplit";
            this.mnuFundSplit.Size = new System.Drawing.Size(142, 22);
            this.mnuFundSplit.Text = "基金拆分";
            this.mnuFundSplit.Click += new System.EventHandler(this.itemChild_Click);
            // 
            // mnuFundBonus
            // 
            this.mnuFundBonus.Name = "mnuFundBonus";
            this.mnuFundBonus.Size = new System.Drawing.Size(142, 22);
            this.mnuFundBonus.Text = "基金分红";
            this.mnuFundBonus.Click += new System.EventHandler(this.itemChild_Click);
            // 
            // mnuFundTx
            // 
            this.mnuFundTx.Name = "mnuFundTx";
            this.mnuFundTx.Size = new System.Drawing.Size(142, 22);
            this.mnuFundTx.Text = "申赎提醒";
            this.mnuFundTx.Click += new System.EventHandler(this.itemChild_Click);
            // 
            // mnuFundSearch
            // 
            this.mnuFundSearch.Name = "mnuFundSearch";
            this.mnuFundSearch.Size = new System.Drawing.Size(142, 22);
            this.mnuFundSearch.Text = "基金查询";
            this.mnuFundSearch.Click += new System.EventHandler(this.itemChild_Click);
            // 
            // mnuFundAnalyse
            // 
            this.mnuFundAnalyse.Name = "mnuFundAnalyse";
            this.mnuFundAnalyse.Size = new System.Drawing.Size(142, 22);
            this.mnuFundAnalyse.Text = "基金持仓分析";
            this.mnuFundAnalyse.Click += new System.EventHandler(this.itemChild_Click);
            // 
            // 基金数据ToolStripMenuItem
            // 
            this.基金数据ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuFundList,
            this.mnuFundAsset,
            this.mnuFundIndustry,
            this.mnuFundStockInfo,
            this.mnuFundPaiHang});
            this.基金数据ToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("基金数据ToolStripMenuItem.Image")));
            this.基金数据ToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.基金数据ToolStripMenuItem.Name = "基金数据ToolStripMenuItem";
            this.基金数据ToolStripMenuItem.Size = new System.Drawing.Size(71, 20);
            this.基金数据ToolStripMenuItem.Text = "基金数据";
            this.基金数据ToolStripMenuItem.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            // 
            // mnuFundList
            // 
            this.mnuFundList.Name = "mnuFundList";
            this.mnuFundList.Size = new System.Drawing.Size(118, 22);
            this.mnuFundList.Text = "基金列表";
            this.mnuFundList.Click += new System.EventHandler(this.itemChild_Click);
            // 
            // mnuFundAsset
            // 
            this.mnuFundAsset.Name = "mnuFundAsset";
            this.mnuFundAsset.Size = new System.Drawing.Size(118, 22);
            this.mnuFundAsset.Text = "资产配置";
            this.mnuFundAsset.Click += new System.EventHandler(this.itemChild_Click);
            // 
            // mnuFundIndustry
            // 
            this.mnuFundIndustry.Name = "mnuFundIndustry";
            this.mnuFundIndustry.Size = new System.Drawing.Size(118, 22);
            this.mnuFundIndustry.Text = "行业配置";
            this.mnuFundIndustry.Click += new System.EventHandler(this.itemChild_Click);
            // 
            // mnuFundStockInfo
            // 
            this.mnuFundStockInfo.Name = "mnuFundStockInfo";
            this.mnuFundStockInfo.Size = new System.Drawing.Size(118, 22);
            this.mnuFundStockInfo.Text = "交叉持股";
            this.mnuFundStockInfo.Click += new System.EventHandler(this.itemChild_Click);
            // 
            // mnuFundPaiHang
            // 
            this.mnuFundPaiHang.Name = "mnuFundPaiHang";
            this.mnuFundPaiHang.Size = new System.Drawing.Size(118, 22);
            this.mnuFundPaiHang.Text = "阶段排行";
            this.mnuFundPaiHang.Click += new System.EventHandler(this.itemChild_Click);
            // 
            // 基金排行ToolStripMenuItem
            // 
            this.基金排行ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuLongFund,
            this.mnuBestFund,
            this.mnuBest1,
            this.mnuBest2,
            this.mnuBest3});
            this.基金排行ToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("基金排行ToolStripMenuItem.Image")));
            this.基金排行ToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.基金排行ToolStripMenuItem.Name = "基金排行ToolStripMenuItem";
            this.基金排行ToolStripMenuItem.Size = new System.Drawing.Size(71, 20);
            this.基金排行ToolStripMenuItem.Text = "基金排行";
            this.基金排行ToolStripMenuItem.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.基金排行ToolStripMenuItem.Click += new System.EventHandler(this.itemChild_Click);
            // 
            // mnuLongFund
            // 
            this.mnuLongFund.Name = "mnuLongFund";
            this.mnuLongFund.Size = new System.Drawing.Size(190, 22);
            this.mnuLongFund.Text = "基金长跑健将";
            this.mnuLongFund.Click += new System.EventHandler(this.itemChild_Click);
            // 
            // mnuBestFund
            // 
            this.mnuBestFund.Name = "mnuBestFund";
            this.mnuBestFund.Size = new System.Drawing.Size(190, 22);
            this.mnuBestFund.Text = "旗舰基金大比拼";
            this.mnuBestFund.Click += new System.EventHandler(this.itemChild_Click);
            // 
            // mnuBest1
            // 
            this.mnuBest1.Name = "mnuBest1";
            this.mnuBest1.Size = new System.Drawing.Size(190, 22);
            this.mnuBest1.Text = "近一年收益排名前30名";
            this.mnuBest1.Click += new System.EventHandler(this.itemChild_Click);
            // 
            // mnuBest2
            // 
            this.mnuBest2.Name = "mnuBest2";
            this.mnuBest2.Size = new System.Drawing.Size(190, 22);
            this.mnuBest2.Text = "近两年年化回报前30名";
            this.mnuBest2.Click += new System.EventHandler(this.itemChild_Click);
            // 
            // mnuBest3
            // 
            this.mnuBest3.Name = "mnuBest3";
            this.mnuBest3.Size = new System.Drawing.Size(190, 22);
            this.mnuBest3.Text = "近三年年化收益前30名";
            this.mnuBest3.Click += new System.EventHandler(this.itemChild_Click);
            // 
            // 财富管理ToolStripMenuItem
            // 
            this.财富管理ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuFinanceDoctor,
            this.SpreadsheetSimulation});
            this.财富管理ToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("财富管理ToolStripMenuItem.Image")));
            this.财富管理ToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.财富管理ToolStripMenuItem.Name = "财富管理ToolStripMenuItem";
            this.财富管理ToolStripMenuItem.Size = new System.Drawing.Size(71, 20);
            this.财富管理ToolStripMenuItem.Text = "财富管理";
            this.财富管理ToolStripMenuItem.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            // 
            // mnuFinanceDoctor
            // 
            this.mnuFinanceDoctor.Name = "mnuFinanceDoctor";
            this.mnuFinanceDoctor.Size = new System.Drawing.Size(118, 22);
            this.mnuFinanceDoctor.Text = "理财诊断";
            this.mnuFinanceDoctor.Click += new System.EventHandler(this.itemChild_Click);
            // 
            // SpreadsheetSimulation
            // 
            this.SpreadsheetSimulation.Name = "SpreadsheetSimulation";
            this.SpreadsheetSimulation.Size = new System.Drawing.Size(118, 22);
            this.SpreadsheetSimulation.Text = "模拟试算";
            this.SpreadsheetSimulation.Click += new System.EventHandler(this.itemChild_Click);
            // 
            // tsmManager
            // 
            this.tsmManager.Name = "tsmManager";
            this.tsmManager.Size = new System.Drawing.Size(65, 20);
            this.tsmManager.Text = "我的账簿";
            this.tsmManager.Click += new System.EventHandler(this.itemChild_Click);
            // 
            // tsmUserAsk
            // 
            this.tsmUserAsk.Name = "tsmUserAsk";
            this.tsmUserAsk.Size = new System.Drawing.Size(65, 20);
            this.tsmUserAsk.Text = "用户反馈";
            this.tsmUserAsk.Click += new System.EventHandler(this.itemChild_Click);
            // 
            // notifyIcon
            // 
            this.notifyIcon.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon.Icon")));
            this.notifyIcon.Text = "智汇财富";
            this.notifyIcon.Visible = true;
            // 
            // timerDateTime
            // 
            this.timerDateTime.Enabled = true;
            this.timerDateTime.Interval = 1000;
            this.timerDateTime.Tick += new System.EventHandler(this.timerDateTime_Tick);
            // 
            // MainStatus
            // 
            this.MainStatus.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lblLoadStatus,
            this.lblUser,
            this.lblStatus,
            this.lblStatusProgress,
            this.lblDateTime});
            this.MainStatus.Location = new System.Drawing.Point(0, 654);
            this.MainStatus.Name = "MainStatus";
            this.MainStatus.Size = new System.Drawing.Size(967, 22);
            this.MainStatus.SizingGrip = false;
            this.MainStatus.TabIndex = 12;
            // 
            // lblLoadStatus
            // 
            this.lblLoadStatus.AutoSize = false;
            this.lblLoadStatus.BackColor = System.Drawing.Color.Transparent;
            this.lblLoadStatus.Name = "lblLoadStatus";
            this.lblLoadStatus.Size = new System.Drawing.Size(18, 17);
            this.lblLoadStatus.Visible = false;
            // 
            // lblUser
            // 
            this.lblUser.BackColor = System.Drawing.Color.Transparent;
            this.lblUser.Name = "lblUser";
            this.lblUser.Size = new System.Drawing.Size(125, 17);
            this.lblUser.Text = "　正在加载用户资料..";
            // 
            // lblStatus
            // 
            this.lblStatus.BackColor = System.Drawing.Color.Transparent;
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(672, 17);
            this.lblStatus.Spring = true;
            this.lblStatus.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblStatusProgress
            // 
            this.lblStatusProgress.Name = "lblStatusProgress";
            this.lblStatusProgress.Size = new System.Drawing.Size(100, 16);
            // 
            // lblDateTime
            // 
            this.lblDateTime.BackColor = System.Drawing.Color.Transparent;
            this.lblDateTime.Name = "lblDateTime";
            this.lblDateTime.Size = new System.Drawing.Size(53, 17);
            this.lblDateTime.Text = "日期时间";
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Size = new System.Drawing.Size(150, 100);
            this.splitContainer1.TabIndex = 0;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AllowDrop = true;
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.label4, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.label3, 0, 2);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(200, 100);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label4.Location = new System.Drawing.Point(3, 60);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(44, 40);
            this.label4.TabIndex = 6;
            this.label4.Text = "来源：";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label3.Location = new System.Drawing.Point(3, 40);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(44, 20);
            this.label3.TabIndex = 5;
            this.label3.Text = "内容：";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label2.Location = new System.Drawing.Point(3, 20);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(44, 20);
            this.label2.TabIndex = 4;
            this.label2.Text = "分类：";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // MainTool
            // 
            this.MainTool.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("MainTool.BackgroundImage")));
            this.MainTool.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MainTool.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnUserAttention,
            this.btnBack,
            this.btnForward,
            this.btnRefresh,
            this.toolStripSeparator8,
            this.btnSearch,
            this.tsbFundNetVal,
            this.tsbPaiHang,
            this.tsbBestFund,
            this.tsbLanteFen,
            this.tsbInvest,
            this.tsbCompare,
            this.tsbCalute,
            this.toolStripSeparator5,
            this.toolStripButton8,
            this.tsbNewsList,
            this.toolStripSeparator6,
            this.tbRecommend,
            this.btnBuyProduct});
            this.MainTool.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.MainTool.Location = new System.Drawing.Point(0, 24);
            this.MainTool.Name = "MainTool";
            this.MainTool.Size = new System.Drawing.Size(967, 35);
            this.MainTool.TabIndex = 14;
            this.MainTool.Text = "toolStrip1";
            // 
            // btnUserAttention
            // 
            this.btnUserAttention.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnUserAttention.Image = ((System.Drawing.Image)(resources.GetObject("btnUserAttention.Image")));
            this.btnUserAttention.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnUserAttention.Name = "btnUserAttention";
            this.btnUserAttention.Size = new System.Drawing.Size(23, 32);
            this.btnUserAttention.Text = "我的首页";
            this.btnUserAttention.Click += new System.EventHandler(this.btnUserAttention_Click);
            // 
            // btnBack
            // 
            this.btnBack.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnBack.Image = ((System.Drawing.Image)(resources.GetObject("btnBack.Image")));
            this.btnBack.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(23, 32);
            this.btnBack.Text = "后退";
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // btnForward
            // 
            this.btnForward.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnForward.Image = ((System.Drawing.Image)(resources.GetObject("btnForward.Image")));
            this.btnForward.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnForward.Name = "btnForward";
            this.btnForward.Size = new System.Drawing.Size(23, 32);
            this.btnForward.Text = "前进";
            this.btnForward.Click += new System.EventHandler(this.btnForward_Click);
            // 
            // btnRefresh
            // 
            this.btnRefresh.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnRefresh.Image = ((System.Drawing.Image)(resources.GetObject("btnRefresh.Image")));
            this.btnRefresh.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(23, 32);
            this.btnRefresh.Text = "刷新当前页";
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(6, 35);
            // 
            // btnSearch
            // 
            this.btnSearch.Image = ((System.Drawing.Image)(resources.GetObject("btnSearch.Image")));
            this.btnSearch.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(73, 32);
            this.btnSearch.Text = "基金查询";
            this.btnSearch.Click += new System.EventHandler(this.itemChild_Click);
            // 
            // tsbFundNetVal
            // 
            this.tsbFundNetVal.Image = ((System.Drawing.Image)(resources.GetObject("tsbFundNetVal.Image")));
            this.tsbFundNetVal.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbFundNetVal.Name = "tsbFundNetVal";
            this.tsbFundNetVal.Size = new System.Drawing.Size(73, 32);
            this.tsbFundNetVal.Text = "基金净值";
            this.tsbFundNetVal.Click += new System.EventHandler(this.itemChild_Click);
            // 
            // tsbPaiHang
            // 
            this.tsbPaiHang.Image = ((System.Drawing.Image)(resources.GetObject("tsbPaiHang.Image")));
            this.tsbPaiHang.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbPaiHang.Name = "tsbPaiHang";
            this.tsbPaiHang.Size = new System.Drawing.Size(61, 32);
            this.tsbPaiHang.Text = "排行榜";
            this.tsbPaiHang.Click += new System.EventHandler(this.itemChild_Click);
            // 
            // tsbBestFund
            // 
            this.tsbBestFund.Image = ((System.Drawing.Image)(resources.GetObject("tsbBestFund.Image")));
            this.tsbBestFund.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbBestFund.Name = "tsbBestFund";
            this.tsbBestFund.Size = new System.Drawing.Size(73, 32);
            this.tsbBestFund.Text = "智汇法则";
            this.tsbBestFund.Click += new System.EventHandler(this.itemChild_Click);
            // 
            // tsbLanteFen
            // 
            this.tsbLanteFen.Image = ((System.Drawing.Image)(resources.GetObject("tsbLanteFen.Image")));
            this.tsbLanteFen.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbLanteFen.Name = "tsbLanteFen";
            this.tsbLanteFen.Size = new System.Drawing.Size(73, 32);
            this.tsbLanteFen.Text = "智汇精选";
            this.tsbLanteFen.Click += new System.EventHandler(this.itemChild_Click);
            // 
            // tsbInvest
            // 
            this.tsbInvest.Image = ((System.Drawing.Image)(resources.GetObject("tsbInvest.Image")));
            this.tsbInvest.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbInvest.Name = "tsbInvest";
            this.tsbInvest.Size = new System.Drawing.Size(73, 32);
            this.tsbInvest.Text = "双优定投";
            this.tsbInvest.Click += new System.EventHandler(this.itemChild_Click);
            // 
            // tsbCompare
            // 
            this.tsbCompare.Image = ((System.Drawing.Image)(resources.GetObject("tsbCompare.Image")));
            this.tsbCompare.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbCompare.Name = "tsbCompare";
            this.tsbCompare.Size = new System.Drawing.Size(73, 32);
            this.tsbCompare.Text = "基金比较";
            this.tsbCompare.Click += new System.EventHandler(this.itemChild_Click);
            // 
            // tsbCalute
            // 
            this.tsbCalute.Image = ((System.Drawing.Image)(resources.GetObject("tsbCalute.Image")));
            this.tsbCalute.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbCalute.Name = "tsbCalute";
            this.tsbCalute.Size = new System.Drawing.Size(85, 32);
            this.tsbCalute.Text = "报酬率试算";
            this.tsbCalute.Click += new System.EventHandler(this.itemChild_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 35);
            // 
            // toolStripButton8
            // 
            this.toolStripButton8.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton8.Image")));
            this.toolStripButton8.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton8.Name = "toolStripButton8";
            this.toolStripButton8.Size = new System.Drawing.Size(49, 32);
            this.toolStripButton8.Text = "大盘";
            // 
            // tsbNewsList
            // 
            this.tsbNewsList.Image = ((System.Drawing.Image)(resources.GetObject("tsbNewsList.Image")));
            this.tsbNewsList.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbNewsList.Name = "tsbNewsList";
            this.tsbNewsList.Size = new System.Drawing.Size(49, 32);
            this.tsbNewsList.Text = "资讯";
            this.tsbNewsList.Click += new System.EventHandler(this.itemChild_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(6, 35);
            // 
            // tbRecommend
            // 
            this.tbRecommend.Image = ((System.Drawing.Image)(resources.GetObject("tbRecommend.Image")));
            this.tbRecommend.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tbRecommend.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbRecommend.Name = "tbRecommend";
            this.tbRecommend.Size = new System.Drawing.Size(85, 32);
            this.tbRecommend.Text = "推广赚钱";
            this.tbRecommend.Click += new System.EventHandler(this.tbRecommend_Click);
            // 
            // btnBuyProduct
            // 
            this.btnBuyProduct.Image = ((System.Drawing.Image)(resources.GetObject("btnBuyProduct.Image")));
            this.btnBuyProduct.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnBuyProduct.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnBuyProduct.Name = "btnBuyProduct";
            this.btnBuyProduct.Size = new System.Drawing.Size(86, 27);
            this.btnBuyProduct.Text = "我要订购";
            this.btnBuyProduct.Click += new System.EventHandler(this.btnBuyProduct_Click);
            // 
            // MainTab
            // 
            this.MainTab.AllowDrop = true;
            hatcher1.HatchType = System.Drawing.Drawing2D.HatchStyle.DashedVertical;
            this.MainTab.BackgroundHatcher = hatcher1;
            this.MainTab.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(129)))), ((int)(((byte)(170)))), ((int)(((byte)(200)))));
            this.MainTab.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MainTab.HeaderBackgroundImage = null;
            this.MainTab.HeaderBeginColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(243)))), ((int)(((byte)(255)))));
            this.MainTab.HeaderStyle = LanteFen.WinformComponents.TabControlEx.TabHeaderStyle.GradientTab;
            this.MainTab.ItemSize = new System.Drawing.Size(73, 28);
            this.MainTab.Location = new System.Drawing.Point(3, 62);
            this.MainTab.Name = "MainTab";
            this.MainTab.SelectedIndex = 0;
            this.MainTab.Size = new System.Drawing.Size(961, 589);
            this.MainTab.TabBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(187)))), ((int)(((byte)(213)))));
            gradientTab1.ColorEnd = System.Drawing.Color.FromArgb(((int)(((byte)(207)))), ((int)(((byte)(223)))), ((int)(((byte)(244)))));
            gradientTab1.ColorStart = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(237)))), ((int)(((byte)(250)))));
            gradientTab1.SelectedTabFontStyle = System.Drawing.FontStyle.Bold;
            this.MainTab.TabGradient = gradientTab1;
            this.MainTab.TabIndex = 15;
            this.MainTab.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.MainTab_MouseDoubleClick);
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 1;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Controls.Add(this.MainMenu);
            this.tableLayoutPanel2.Controls.Add(this.MainTool);
            this.tableLayoutPanel2.Controls.Add(this.MainTab);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 3;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(967, 654);
            this.tableLayoutPanel2.TabIndex = 16;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(967, 676);
            this.Controls.Add(this.tableLayoutPanel2);
            this.Controls.Add(this.MainStatus);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.MainMenu;
            this.MinimumSize = new System.Drawing.Size(920, 710);
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "智汇理财家　-　基金版";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.MainMenu.ResumeLayout(false);
            this.MainMenu.PerformLayout();
            this.MainStatus.ResumeLayout(false);
            this.MainStatus.PerformLayout();
            this.splitContainer1.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.MainTool.ResumeLayout(false);
            this.MainTool.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// This container is passed to notifyIcon and timerDateTime when they are created, and
        /// Dispose releases it.
        /// </summary>
        private IContainer components;
        private MenuStrip MainMenu;
        private ToolStripMenuItem mnuSystem;
        private ToolStripMenuItem mnuRelogin;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripMenuItem mnuUserDetail;
        private ToolStripMenuItem mnuChangePassword;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem mnuExit;
        private ToolStripMenuItem mnuSkin;
        private ToolStripMenuItem mnuUtil;
        private ToolStripMenuItem mnuOption;
        private ToolStripMenuItem mnuHelp;
        private ToolStripMenuItem mnuHowToUse;
        private ToolStripMenuItem mnuContact;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem mnuBuy;
        private ToolStripMenuItem mnuAbout;
        private NotifyIcon notifyIcon;
        private System.Windows.Forms.Timer timerDateTime;
        private StatusStrip MainStatus;
        private ToolStripStatusLabel lblLoadStatus;
        private ToolStripStatusLabel lblUser;
        private ToolStripStatusLabel lblStatus;
        private ToolStripStatusLabel lblDateTime;
        private SplitContainer splitContainer1;
        private TableLayoutPanel tableLayoutPanel1;
        private Label label4;
        private Label label3;
        private Label label2;
        /// <summary>
        /// This is public, unlike most controls here, so code outside the form can reach the status
        /// progress bar.
        /// </summary>
        public ToolStripProgressBar lblStatusProgress;
        private ToolStrip MainTool;
        private ToolStripButton btnUserAttention;
        private ToolStripButton btnForward;
        private ToolStripSeparator toolStripSeparator8;
        private ToolStripButton tbRecommend;
        private ToolStripButton btnBuyProduct;
        private ToolStripButton btnRefresh;
        /// <summary>
        /// This is public, so code outside the form can reach the tab control that holds every
        /// page.
        /// </summary>
        public LanteFen.WinformComponents.TabControlEx MainTab;
        private TableLayoutPanel tableLayoutPanel2;
        private ToolStripMenuItem mnuTitle;
        private ToolStripMenuItem mnuFirst;
        private ToolStripMenuItem mnuMyFundFirst;
        private ToolStripMenuItem 基金雷达ToolStripMenuItem;
        private ToolStripMenuItem 基金净值ToolStripMenuItem;
        private ToolStripMenuItem 基金数据ToolStripMenuItem;
        private ToolStripMenuItem 基金排行ToolStripMenuItem;
        private ToolStripMenuItem 财富管理ToolStripMenuItem;
        private ToolStripMenuItem tsmManager;
        private ToolStripMenuItem tsmUserAsk;
        private ToolStripButton btnBack;
        private ToolStripButton tsbFundNetVal;
        private ToolStripButton tsbPaiHang;
        private ToolStripButton tsbBestFund;
        private ToolStripButton tsbLanteFen;
        private ToolStripButton tsbInvest;
        private ToolStripButton tsbCompare;
        private ToolStripButton tsbCalute;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripButton toolStripButton8;
        private ToolStripButton tsbNewsList;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripMenuItem tsmMyFundAttention;
        private ToolStripMenuItem tsmMyFund;
        private ToolStripMenuItem mnuLanteFenRule;
        private ToolStripMenuItem mnuLanteFenExpert;
        private ToolStripMenuItem mnuLanteFenLevel;
        private ToolStripMenuItem mnuLanteFenBest;
        private ToolStripMenuItem mnuRegularInvest;
        private ToolStripMenuItem mnu4433;
        private ToolStripMenuItem mnuSharpRatio;
        private ToolStripMenuItem mnuRisk;
        private ToolStripMenuItem mnuFundCompare;
        private ToolStripMenuItem mnuSumR;
        private ToolStripMenuItem mnuPicR;
        private ToolStripMenuItem mnuNetValPic;
        private ToolStripMenuItem mnuAttentionByDay;
        private ToolStripMenuItem mnuOpenFund;
        private ToolStripMenuItem mnuCloseFund;
        private ToolStripMenuItem mnuCurrencyFund;
        private ToolStripMenuItem mnuHKFund;
        private ToolStripMenuItem mnuNewFundList;
        private ToolStripMenuItem mnuFundSplit;
        private ToolStripMenuItem mnuFundBonus;
        private ToolStripMenuItem mnuFundTx;
        private ToolStripMenuItem mnuFundSearch;
        private ToolStripMenuItem mnuFundAnalyse;
        private ToolStripMenuItem mnuFundList;
        private ToolStripMenuItem mnuFundAsset;
        private ToolStripMenuItem mnuFundIndustry;
        private ToolStripMenuItem mnuFundStockInfo;
        private ToolStripMenuItem mnuFundPaiHang;
        private ToolStripMenuItem mnuLongFund;
        private ToolStripMenuItem mnuBestFund;
        private ToolStripMenuItem mnuBest1;
        private ToolStripMenuItem mnuBest2;
        private ToolStripMenuItem mnuBest3;
        private ToolStripMenuItem mnuFinanceDoctor;
        private ToolStripButton btnSearch;
        private ToolStripMenuItem mnuFundWarn;
        private ToolStripMenuItem SpreadsheetSimulation;
        private ToolStripMenuItem mnuFundInvestAnalyse;
        private ToolStripMenuItem mnuFundInvestMonth;
        private ToolStripMenuItem mnuFundInvestYear;

        public MainForm()
        {
            // InitializeComponent must run first, or the designer values for the date label and
            // the window Text would overwrite what is set below.
            InitializeComponent();
            ApplicationContext.MainForm = this;
            // Fills in the clock at once, because timerDateTime only updates it after its first
            // one-second tick.
            lblDateTime.Text = DateTime.Now.ToString();
            CheckClientInfo();
        }

        /// <summary>
        /// Replaces the designer title with the product name followed by the current user's group
        /// name.
        /// </summary>
        private void CheckClientInfo()
        {
            string groupName = ApplicationContext.UserGroupName;
            if (ApplicationContext.UserGroup == "204793618164" && ApplicationContext.UserGroup == "491566824005")
            {
                this.Text = "智汇理财家 - " + groupName;
                return;
            }
            this.Text = "智汇理财家 - " + groupName;
        }

        /// <summary>
        /// Application.Exit raises FormClosing on the open form, so the exit confirmation and the
        /// UserExit call in MainForm_FormClosing still apply.
        /// </summary>
        private void mnuExit_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        /// <summary>
        /// On OK the restart is recorded in _isReStart and the application restarts; on Cancel the
        /// flag is cleared and the session goes on.
        /// </summary>
        private void mnuRelogin_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("确认重新登陆系统？", "智汇财富", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
            {
                _isReStart = true;
                Application.Restart();
                return;
            }
            _isReStart = false;
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            // Registers Windows+Z as hot key id 1 on this form's handle, which exists by the time
            // Load runs; UnregisterHotKey would need the same handle and id.
            HotKey.RegisterHotKey(this.Handle, 1, HotKey.KeyModifiers.WindowsKey, Keys.Z);
            // Passes newInstance true, so a fresh home tab is built even if one titled 我的首页
            // exists; the menu and toolbar later pass false and reuse it.
            WebShowView("我的首页", ConfigurationManager.AppSettings["ReportHost"].ToString() + "FundVersion/FundDefault.aspx", true, false);
            lblUser.Text = "　" + Properties.Settings.Default.UserID + " [" + ApplicationContext.UserGroupName + "]";

            // The hour ranges are: 0–11 keep the morning text, 12 is noon, 13–18 afternoon and
            // 19–23 evening. For example, 18:30 gives Hour 18 and the afternoon text, while 19:05
            // gives the evening one.
            string greeting = "上午好！";
            if (DateTime.Now.Hour > 12 && DateTime.Now.Hour < 19)
            {
                greeting = "下午好！";
            }
            else if (DateTime.Now.Hour == 12)
            {
                greeting = "中午好！";
            }
            else if (DateTime.Now.Hour > 18)
            {
                greeting = "晚上好！";
            }
            mnuTitle.Text = ApplicationContext.RealName + ":" + greeting;
            LoadSkin();
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Cancel sets e.Cancel and returns before UserExit, so the form stays open and no exit
            // is reported.
            if (MessageBox.Show("确认退出系统？", "智汇财富", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
            {
                e.Cancel = true;
                return;
            }
            // Reports the logout for the current user ID while the form is closing.
            ServiceFactory.UserService.UserExit(ApplicationContext.UserID);
        }

        /// <summary>
        /// Builds the skin menu from files in the "Skin" directory beside the program, whatever
        /// the working directory. A file is listed only if its base name appears in the
        /// pipe-separated list below.
        /// </summary>
        private void LoadSkin()
        {
            // The Skin folder must exist, or Directory.GetFiles throws. Every file is listed
            // whatever its extension; the name filter below decides which files become menu items.
            string[] skinFiles = Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Skin"));
            foreach (string skinFile in skinFiles)
            {
                ToolStripMenuItem item = new ToolStripMenuItem();
                // CheckOnClick lets the item toggle itself; item_Click then unchecks the others so
                // that one entry stays checked.
                item.CheckOnClick = true;
                string skinName = Path.GetFileNameWithoutExtension(skinFile);
                // Tag keeps the base name, which item_Click uses both to build the skin file path
                // and to save the choice.
                item.Tag = skinName;
                switch (skinName)
                {
                    case "Silver":
                        item.Text = "格调银";
                        break;
                    case "Blue":
                        // Only the Blue item gets the Name "default", which the lookup after the
                        // loop uses as the fallback when no skin was saved.
                        item.Name = "default";
                        item.Text = "明亮蓝";
                        break;
                    case "Green":
                        item.Text = "森林绿";
                        break;
                    case "Black":
                        item.Text = "神秘黑";
                        break;
                    case "Pink":
                        item.Text = "雅致粉";
                        break;
                    case "Violet":
                        item.Text = "高贵紫";
                        break;
                    case "Wealth":
                        item.Text = "富贵吉祥";
                        break;
                }
                item.Click += new EventHandler(item_Click);
                // Pre-checks the item whose base name equals the saved skin; the string comparison
                // is case-sensitive.
                if (!string.IsNullOrEmpty(Properties.Settings.Default.CurrentSkin) && item.Tag.ToString() == Properties.Settings.Default.CurrentSkin)
                {
                    item.Checked = true;
                }
                if ("Silver|Blue|Green|Black|Pink|Violet|Wealth".Contains(skinName))
                {
                    mnuSkin.DropDownItems.Add(item);
                }
            }
            // With no saved skin, the item named "default" (Blue) is shown as checked, which
            // requires a Blue file in the Skin folder.
            if (string.IsNullOrEmpty(Properties.Settings.Default.CurrentSkin))
            {
                (mnuSkin.DropDownItems["default"] as ToolStripMenuItem).Checked = true;
            }
        }

        private void item_Click(object sender, EventArgs e)
        {
            // Loops over every skin entry and checks only the one that equals the clicked item, so
            // exactly one stays checked whatever CheckOnClick did.
            ToolStripMenuItem selected = sender as ToolStripMenuItem;
            foreach (ToolStripItem skinItem in mnuSkin.DropDownItems)
            {
                ToolStripMenuItem menuItem = skinItem as ToolStripMenuItem;
                menuItem.Checked = menuItem == selected;
            }
            // An item whose text contains 默认 resets to DefaultStyle; any other item loads
            // Skin/<Tag>.yskn beside the program through RefreshStyle.
            if (!selected.Text.Contains("默认"))
            {
                this.RefreshStyle(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Skin/" + selected.Tag.ToString() + ".yskn"));
            }
            else
            {
                this.DefaultStyle();
            }
            // Saves the Tag at once, so LoadSkin pre-checks this item on the next start.
            Properties.Settings.Default.CurrentSkin = selected.Tag.ToString();
            Properties.Settings.Default.Save();
        }

        public void WebShowView(string title, string url, bool newInstance, bool closeOrg)
        {
            // Only tabs that hold a control and whose text equals title count as matches. With
            // newInstance false, the last match is selected and no tab is added. With newInstance
            // and closeOrg both true, each match is removed before a new tab opens. With
            // newInstance true and closeOrg false, a duplicate is added beside the old tab.
            bool openNew = true;
            foreach (LanteFen.WinformComponents.TabPageEx page in MainTab.TabPages)
            {
                if (page.Controls.Count != 0 && page.Text == title)
                {
                    if (!newInstance)
                    {
                        openNew = false;
                        MainTab.SelectedTab = page;
                    }
                    else if (closeOrg)
                    {
                        MainTab.TabPages.Remove(page);
                    }
                }
            }
            if (openNew)
            {
                // A count above 14 means 15 tabs are already open: with 15 the request is refused,
                // while with 14 the fifteenth tab opens.
                if (MainTab.TabPages.Count > 14)
                {
                    MessageBox.Show("您最多可以打开15个界面,为了不影响你的操作，请关闭部分界面，然后再打开该界面！", "智汇财富", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                // These two fields pass the target to NewNavigateTabPages, which takes no
                // arguments because it can run through a MethodInvoker. It runs here, before the
                // next click can change them, and the tab is there for that click's check.
                _url = url;
                _urlTitle = title;
                NewNavigateTabPages();
            }
        }

        /// <summary>
        /// For a worker thread: it touches no control itself; BeginInvoke queues
        /// NewNavigateTabPages onto the UI thread that owns MainTab, so the form's handle must
        /// already exist.
        /// </summary>
        private void Thread_NewNavigateTabPages()
        {
            MethodInvoker invoker = new MethodInvoker(NewNavigateTabPages);
            this.BeginInvoke(invoker);
            // BeginInvoke returns without waiting for the UI thread, so the worker pauses 20 ms
            // here before it goes on.
            Thread.Sleep(20);
        }

        /// <summary>
        /// Builds the tab from _url and _urlTitle as they stand when the UI thread runs this.
        /// </summary>
        public void NewNavigateTabPages()
        {
            // The page is added to MainTab before Navigate is set, then titled and selected; that
            // title is what WebShowView matches on later.
            CustomTabpage page = new CustomTabpage();
            MainTab.TabPages.Add(page);
            page.Navigate = _url;
            page.Text = _urlTitle;
            MainTab.SelectedTab = page;
        }

        public void ShowView(Type targetType, string title, bool newInstance, bool closeOrg, object[] parameters)
        {
            // A match needs a first control of exactly targetType, not a subclass, plus the same
            // title. The limit here is 10 tabs: with 10 open the count is 10 > 9, and the request
            // is refused.
            bool openNew = true;
            foreach (LanteFen.WinformComponents.TabPageEx page in MainTab.TabPages)
            {
                if (page.Controls.Count != 0 && page.Controls[0].GetType() == targetType && page.Text == title)
                {
                    if (!newInstance)
                    {
                        openNew = false;
                        MainTab.SelectedTab = page;
                    }
                    else if (closeOrg)
                    {
                        MainTab.TabPages.Remove(page);
                    }
                }
            }
            if (openNew)
            {
                if (MainTab.TabPages.Count > 9)
                {
                    MessageBox.Show("您最多可以打开10个界面,为了不影响你的操作，请关闭部分界面，然后再打开该界面！", "智汇财富", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                // Activator picks the targetType constructor that fits parameters, and a null
                // array selects the parameterless one. The cast requires the type to derive from
                // BaseView, or it throws InvalidCastException.
                BaseView view = (BaseView)Activator.CreateInstance(targetType, parameters);
                // Dock Fill makes the view take up the whole tab page it is added to.
                view.Dock = DockStyle.Fill;
                CustomTabpage tabPage = new CustomTabpage();
                tabPage.Text = title;
                tabPage.Controls.Add(view);
                MainTab.TabPages.Add(tabPage);
                MainTab.SelectedTab = tabPage;
            }
        }

        /// <summary>
        /// Same as the full overload with closeOrg false, so existing matching tabs are never
        /// removed.
        /// </summary>
        public void ShowView(Type targetType, string title, bool newInstance, object[] parameters)
        {
            ShowView(targetType, title, newInstance, false, parameters);
        }

        /// <summary>
        /// With newInstance false, an existing tab of that type and title is selected instead of
        /// building another.
        /// </summary>
        public void ShowView(Type targetType, string title, object[] parameters)
        {
            ShowView(targetType, title, false, parameters);
        }

        /// <summary>
        /// Here parameters is null, so targetType needs a parameterless constructor.
        /// </summary>
        public void ShowView(Type targetType, string title)
        {
            ShowView(targetType, title, false, null);
        }

        private void timerDateTime_Tick(object sender, EventArgs e)
        {
            // Runs once a second (Interval 1000) on the UI thread and writes the time in the
            // current culture's default format.
            lblDateTime.Text = DateTime.Now.ToString();
        }

        private void btnSelector_MouseClick(object sender, MouseEventArgs e)
        {
            // Shows the button's context menu at the click point, given in the button's own
            // coordinates; a button without a menu is ignored.
            LanteFen.WinformComponents.ButtonEx button = sender as LanteFen.WinformComponents.ButtonEx;
            if (button.ContextMenuStrip == null)
            {
                return;
            }
            button.ContextMenuStrip.Show(button, new Point(e.X, e.Y));
        }

        private void itemChild_Click(object sender, EventArgs e)
        {
            // Tab titles come from item.Text, so entries with the same text share one tab, as 基金比较
            // does for tsbCompare and mnuFundCompare. Entries with different text for one page,
            // such as tsbBestFund and mnuLanteFenExpert, each get their own tab.
            ToolStripItem item = sender as ToolStripItem;
            // ReportHost is joined to each path by plain concatenation, so the configured value
            // must end with its separator.
            string reportHost = ConfigurationManager.AppSettings["ReportHost"].ToString();
            string page = null;
            switch (item.Name)
            {
                case "tsbFundNetVal": page = "Fund/AllFundList.aspx"; break;
                case "tsbPaiHang": page = "Fund/FundPaiHang.aspx?"; break;
                case "tsbBestFund": page = "Fund/LanteFenExpert.aspx"; break;
                case "tsbLanteFen": page = "Fund/LanteFenFundBest.aspx"; break;
                case "tsbInvest": page = "Fund/FundRegularInvest.aspx"; break;
                case "tsbCompare": page = "Fund/FundCompare.aspx"; break;
                case "tsbCalute": page = "Fund/FundPayCompute.aspx"; break;
                case "tsmMyFundAttention": page = "Fund/FundAccount/MyFundAttention.aspx"; break;
                case "tsmMyFund": page = "Fund/FundAccount/MyFund.aspx"; break;
                case "mnuFundInvestMonth": page = "Fund/FundAccount/FundInvestWinByMonth.aspx"; break;
                case "mnuFundInvestYear": page = "Fund/FundAccount/FundInvestWinByYear.aspx"; break;
                case "mnuFundWarn": page = "Fund/WarnList.aspx"; break;
                case "mnuLanteFenRule": page = "Fund/LanteFenSelector.aspx"; break;
                case "mnuLanteFenExpert": page = "Fund/LanteFenExpert.aspx"; break;
                case "mnuLanteFenLevel": page = "Fund/LanteFenLevel.aspx"; break;
                case "mnuLanteFenBest": page = "Fund/LanteFenFundBest.aspx"; break;
                case "mnuRegularInvest": page = "Fund/FundRegularInvest.aspx"; break;
                case "mnu4433": page = "Fund/Fund4433.aspx"; break;
                case "mnuSharpRatio": page = "Fund/SharpRatioSort.aspx"; break;
                case "mnuRisk": page = "Fund/RiskSort.aspx"; break;
                case "mnuFundCompare": page = "Fund/FundCompare.aspx"; break;
                case "mnuSumR": page = "Fund/FundPayCompute.aspx"; break;
                case "mnuPicR": page = "Fund/FundWinChart.aspx"; break;
                case "mnuNetValPic": page = "Fund/FundNetValChart.aspx"; break;
                case "mnuAttentionByDay": page = "Fund/UserAttention.aspx"; break;
                case "mnuOpenFund": page = "Fund/OpenFundList.aspx"; break;
                case "mnuCloseFund": page = "Fund/CloseFundList.aspx"; break;
                case "mnuCurrencyFund": page = "Fund/CurrencyFundList.aspx"; break;
                case "mnuHKFund": page = "Fund/HKFundList.aspx"; break;
                case "mnuNewFundList": page = "Fund/NewFundList.aspx"; break;
                case "mnuFundSplit": page = "Fund/FundSplit.aspx"; break;
                case "mnuFundBonus": page = "Fund/FundBonus.aspx"; break;
                case "mnuFundTx": page = "Fund/FundTX.aspx"; break;
                case "mnuFundSearch": page = "Fund/FundSearch.aspx"; break;
                case "btnSearch": page = "Fund/FundSearch.aspx"; break;
                case "mnuLongFund": page = "Fund/FundLongMaster.aspx"; break;
                case "mnuFundAnalyse": page = "Fund/FundAnalyse.aspx"; break;
                case "mnuBestFund": page = "Fund/FundFlagShip.aspx"; break;
                case "mnuBest1": page = "Fund/FundQueue.aspx"; break;
                case "mnuBest2": page = "Fund/FundLongMaster.aspx?Type=2"; break;
                case "mnuBest3": page = "Fund/FundLongMaster.aspx?Type=3"; break;
                case "mnuFundList": page = "Fund/AllFundList.aspx"; break;
                case "mnuFundAsset": page = "Fund/FundAssetList.aspx"; break;
                case "mnuFundIndustry": page = "Fund/FundIndustryList.aspx"; break;
                case "mnuFundStockInfo": page = "Fund/FundAllStockInfo.aspx"; break;
                case "mnuFundPaiHang": page = "Fund/FundPaiHang.aspx?"; break;
                case "mnuFinanceDoctor": page = "DreamTry/TestTwo.aspx"; break;
                case "SpreadsheetSimulation": page = "DreamTry/SpreadsheetSimulation.aspx"; break;
                case "tsmManager": page = "AccountBook/AccountIndex.aspx"; break;
                case "tsmUserAsk": page = "FundVersion/UserAsk.aspx"; break;
                case "tsbNewsList": page = "News/FundVersionNewsHome.aspx"; break;
            }
            // Names with no case, such as the 基金排行 parent menu item that is also wired to this
            // handler, leave page null and do nothing.
            if (page != null)
            {
                WebShowView(item.Text, reportHost + page, false, false);
            }
        }

        private void MainTab_MouseDoubleClick(object sender, MouseEventArgs e)
        {
        }

        private void mnuUserDetail_Click(object sender, EventArgs e)
        {
            // ShowDialog is modal: the main window waits until the profile dialog closes.
            User.UDetail detail = new User.UDetail();
            detail.ShowDialog();
        }

        private void mnuChangePassword_Click(object sender, EventArgs e)
        {
            User.ChangePassword changePassword = new User.ChangePassword();
            changePassword.ShowDialog();
        }

        private void btnBuyProduct_Click(object sender, EventArgs e)
        {
            // The toolbar button shares mnuBuy_Click, so both open or reuse one 购买产品 tab.
            mnuBuy_Click(sender, e);
        }

        private void btnUserdetail_Click(object sender, EventArgs e)
        {
            // This and the button handlers that follow forward to their menu handlers, so each
            // button behaves exactly like its menu item.
            mnuUserDetail_Click(sender, e);
        }

        private void btnChangePwd_Click(object sender, EventArgs e)
        {
            mnuChangePassword_Click(sender, e);
        }

        private void btnOption_Click(object sender, EventArgs e)
        {
            mnuOption_Click(sender, e);
        }

        private void btnHowToUse_Click(object sender, EventArgs e)
        {
            mnuHowToUse_Click(sender, e);
        }

        private void btnContact_Click(object sender, EventArgs e)
        {
        }

        private void mnuContact_Click(object sender, EventArgs e)
        {
        }

        private void mnuBuy_Click(object sender, EventArgs e)
        {
            // With newInstance false, a second click selects the existing purchase tab instead of
            // opening another.
            WebShowView("购买产品", ConfigurationManager.AppSettings["ReportHost"].ToString() + "BuyProduct/ProductInfo.aspx", false, false);
        }

        private void mnuAbout_Click(object sender, EventArgs e)
        {
            AboutUs about = new AboutUs();
            about.ShowDialog();
        }

        private void mnuOption_Click(object sender, EventArgs e)
        {
        }

        private void mnuHowToUse_Click(object sender, EventArgs e)
        {
            // Uses a fixed address rather than ReportHost, so this page does not follow the
            // configured host.
            WebShowView("软件使用说明", "http://www.vendor.example/help/Index.aspx", false, false);
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            // The cast to CustomTabpage holds for tabs built by WebShowView and ShowView; a tab
            // still showing about:blank is left alone.
            CustomTabpage page = (CustomTabpage)MainTab.SelectedTab;
            if (!page.webBrowser.Url.Equals("about:blank"))
            {
                page.webBrowser.Refresh();
            }
        }

        private void btnUserAttention_Click(object sender, EventArgs e)
        {
            // Unlike the call in MainForm_Load, newInstance false here brings back the existing
            // home tab.
            WebShowView("我的首页", ConfigurationManager.AppSettings["ReportHost"].ToString() + "FundVersion/FundDefault.aspx", false, false);
        }

        private void tbRecommend_Click(object sender, EventArgs e)
        {
            User.UserRecommend recommend = new User.UserRecommend();
            recommend.ShowDialog();
        }

        private void tsbNewsList_Click(object sender, EventArgs e)
        {
        }

        private void btnBack_Click(object sender, EventArgs e)
        {
            // Moves the selected tab's browser one step back in its history, skipping a tab that
            // still shows about:blank.
            CustomTabpage page = (CustomTabpage)MainTab.SelectedTab;
            if (!page.webBrowser.Url.Equals("about:blank"))
            {
                page.webBrowser.GoBack();
            }
        }

        private void btnForward_Click(object sender, EventArgs e)
        {
            // Moves the selected tab's browser one step forward, with the same about:blank check
            // as btnBack_Click.
            CustomTabpage page = (CustomTabpage)MainTab.SelectedTab;
            if (!page.webBrowser.Url.Equals("about:blank"))
            {
                page.webBrowser.GoForward();
            }
        }
    }

    #region Hot Key
    /// <summary>
    /// Declares the user32 hot-key calls; once a key is registered, Windows sends WM_HOTKEY,
    /// carrying the id, to the window whose handle was passed.
    /// </summary>
    public class HotKey
    {
        #region 热键注册

        /// <summary>
        /// These values are the Win32 MOD_ALT, MOD_CONTROL, MOD_SHIFT and MOD_WIN bits, so
        /// combinations are formed with a bitwise OR, for example Ctrl | Shift gives 6.
        /// </summary>
        public enum KeyModifiers
        {
            None = 0,
            Alt = 1,
            Ctrl = 2,
            Shift = 4,
            WindowsKey = 8
        }

        /// <summary> 
        /// 如果函数执行成功，返回值不为0。 
        /// 如果函数执行失败，返回值为0。要得到更多的错误信息，请调用GetLastError。 
        /// </summary> 
        /// <param name="hWnd">要定义热键的窗口的句柄</param> 
        /// <param name="id">定义热键ID（不能与其它ID重复）</param> 
        /// <param name="fsModifiers">标识热键是否在按Alt、Ctrl、Shift、Windows等键时才会生效</param> 
        /// <param name="vk">定义热键的内容</param> 
        [DllImport("user32.dll", SetLastError = true)]
        public static extern int RegisterHotKey(
            IntPtr hWnd,                // 要定义热键的窗口的句柄 
            int id,                     // 定义热键ID（不能与其它ID重复） 
            KeyModifiers fsModifiers,   // 标识热键是否在按Alt、Ctrl、Shift、Windows等键时才会生效
            Keys vk                     // 定义热键的内容
        );

        /// <summary> 
        /// 如果函数执行成功，返回值不为0。 
        /// 如果函数执行失败，返回值为0。要得到更多的错误信息，请调用GetLastError。 
        /// </summary> 
        /// <param name="hWnd">要取消热键的窗口的句柄</param> 
        /// <param name="id">要取消热键的ID</param> 
        [DllImport("user32.dll", SetLastError = true)]
        public static extern int UnregisterHotKey(
            IntPtr hWnd,                // 要取消热键的窗口的句柄 
            int id                      // 要取消热键的ID 
        );
        #endregion
    }
    #endregion
}
