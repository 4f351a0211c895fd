/*
 * Holds process-wide state for a WinForms client as static members: the signed-in user's id,
 * password, real name and group, the main form, one modal waiting box, a lazily built SQLite data
 * operator and a client limit fetched from a service. Main sets up rendering, logs unhandled
 * UI-thread exceptions, seeds the user id from saved settings and runs the main form.
 */
using System;
using System.Windows.Forms;
using System.Web.Services;
using peldeNex.Data;

namespace LanteFen.Fund
{
    public static class ApplicationContext
    {
        static DataOperator _dataOperator;
        static string _userid;
        static string _password;
        static string _realName;
        static Waiting _waitingForm;
        static MainForm _frmMain;

        public static string UserGroupName;
        public static string UserGroup;

        public static string UserID
        {
            get
            {
                return _userid;
            }
            set
            {
                _userid = value;
            }
        }

        public static string Password
        {
            get
            {
                return _password;
            }
            set
            {
                _password = value;
            }
        }

        public static string RealName
        {
            get
            {
                return _realName;
            }
            set
            {
                _realName = value;
            }
        }

        public static MainForm MainForm
        {
            get
            {
                return _frmMain;
            }
            set
            {
                _frmMain = value;
            }
        }

        /// <summary>
        /// True from the first ShowWaiting until CloseWaiting clears the field, whether or not the
        /// box is on screen at that moment.
        /// </summary>
        public static bool IsWaiting
        {
            get
            {
                if (_waitingForm != null)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// A second call reuses the existing box and only updates its text; ShowDialog then blocks
        /// the calling thread until the box is closed.
        /// </summary>
        public static void ShowWaiting(string text)
        {
            if (_waitingForm == null)
            {
                _waitingForm = new Waiting(text);
            }
            else
            {
                _waitingForm.SetStatus(text);   
            }

            _waitingForm.ShowDialog();
        }

        public static void CloseWaiting()
        {
            if (_waitingForm == null)
            {
                return;
            }

            // Close only hides a box shown by ShowDialog, so it is disposed as well.
            _waitingForm.Close();
            _waitingForm.Dispose();
            _waitingForm = null;
        }

        public static void SetWaiting(string text)
        {
            if (_waitingForm != null)
            {
                _waitingForm.SetStatus(text);
            }
        }

        /// <summary>
        /// Any waiting box is closed first, then the error form is shown topmost and disposed once
        /// dismissed.
        /// </summary>
        public static void ShowErrorDialog()
        {
            CloseWaiting();

            ErrorForm frm = new ErrorForm();
            frm.TopMost = true;
            frm.ShowDialog();
            frm.Dispose();
        }

        static int _maxClientCount;
        public static int MaxClientCount
        {
            get
            {
                // Zero doubles as "not loaded yet", so a service answer of zero is fetched again
                // on every read; Convert.ToInt16 throws OverflowException for values above 32767.
                if ( _maxClientCount == 0)
                {
                    _maxClientCount = Convert.ToInt16(ServiceFactory.UserService.GetMaxClientCount());
                }

                return _maxClientCount;
            }
        }

        public static DataOperator DataOperator
        {
            get
            {
                // Created on first use and then shared; the |DataDirectory| token in the
                // connection string is expanded by the provider.
                if (_dataOperator == null)
                {
                    _dataOperator = new DataOperator("BaseData", "Data Source=|DataDirectory|\\data\\BaseData.db3", "System.Data.SQLite", "MappingPath");
                }

                return _dataOperator;
            }
        }

        public static bool IsRunning = false;
    }

    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Handling this event makes WinForms log UI-thread exceptions instead of showing its
            // default error dialog.
            Application.ThreadException += delegate(object sender, System.Threading.ThreadExceptionEventArgs e)
            {
                AppUtil.SaveErrorLog(e.Exception);
            };
            // Set before MainForm is constructed, so the form can read the saved user id.
            ApplicationContext.UserID = Properties.Settings.Default.UserID;
            Application.Run(new MainForm());
        }
    }
}
