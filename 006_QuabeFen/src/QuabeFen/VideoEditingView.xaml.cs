/*
 * Backs a settings window and the persisted settings it edits. Local is a static facade over one
 * ini-backed ConfigManager, which its static constructor opens on first use; its typed getters and
 * setters store values as strings. ConfigWindwoViewModel copies the current values out of Local
 * when it is built and lets the bound window edit those copies. Confirm writes them back, while
 * Cancel just closes the window and discards the edits.
 */
using System;
using System.Windows.Interactivity;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Soft.VideoBase;
using BraviVel;
using System.IO;

namespace QuabeFen
{
    public class ConfigWindwoViewModel : ViewModelBase
    {
        #region 
        private string _videofolder;
        private string _origanlfolder;
        private ICommand _cancelCmd = null;
        private ICommand _confirmCmd = null;
        private ICommand _setingCmd = null;
        private IWindow _window;
        private bool _isShowWizard;
        private bool _isSectionVideo;

        #endregion

        #region

        public ConfigWindwoViewModel(IWindow window)
        {
            _videofolder = "";
            _origanlfolder = "";
            _isSectionVideo = true;

            // _origanlfolder keeps the loaded folder so Confirm can tell whether the user changed
            // it.
            _origanlfolder = _videofolder = Local.Videofolder;
            // Setting through the properties raises PropertyChanged, which has no subscribers yet,
            // so here it only stores the values.
            this.IsShowWizard = Local.ShowTip;
            this.IsSectionVideo = Local.IsSectionViodeEdit;
            InitCommand();

            _window = window;
        }

        private void InitCommand()
        {
            _cancelCmd = new DelegateCommand(OnCancel);
            _confirmCmd = new DelegateCommand(OnConfirm);
            _setingCmd = new DelegateCommand(OnSetting);
        }
        #endregion

        #region 

        public ICommand CancelCmd
        {
            get { return _cancelCmd; }
            set { _cancelCmd = value; }
        }

        public ICommand ConfirmCmd
        {
            get { return _confirmCmd; }
            set { _confirmCmd = value; }
        }

        public ICommand SetingCmd
        {
            get { return _setingCmd; }
            set { _setingCmd = value; }
        }

        public string Videofolder
        {
            get { return _videofolder; }
            set
            {
                _videofolder = value;
                NotifyChange("Videofolder");
            }
        }

        public bool IsShowWizard
        {
            get { return _isShowWizard; }
            set
            {
                _isShowWizard = value;
                NotifyChange("IsShowWizard");
            }
        }

        public bool IsSectionVideo
        {
            get { return _isSectionVideo; }
            set
            {
                _isSectionVideo = value;
                NotifyChange("IsSectionVideo");
            }
        }

        #endregion

        #region 

        private void Cancel()
        {
            if (_window != null)
            {
                _window.Close();
            }
        }



        /// <summary>
        /// The dialog comes from Windows Forms. A Video subfolder is appended to the choice, so
        /// picking D:\Media stores D:\Media\Video, and closing the dialog without OK keeps the old
        /// value.
        /// </summary>
        private void Setting()
        {
            System.Windows.Forms.FolderBrowserDialog dlg = new System.Windows.Forms.FolderBrowserDialog();
            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                this.Videofolder = System.IO.Path.Combine(dlg.SelectedPath, "Video");
            }
        }

        private void Confirm()
        {
            // The folder is written only when it differs from the value loaded at construction,
            // whereas the other two settings are written on every Confirm.
            if (_origanlfolder != _videofolder)
            {
                Local.Config["VideoFolder.lv", false] = _videofolder;
            }

            Local.ShowTip = _isShowWizard;
            Local.IsSectionViodeEdit = _isSectionVideo;

            // Runs after the new values are stored and before the window closes.
            Wizard.Reset();

            if (_window != null)
            {
                _window.Close();
            }
        }

        #endregion

        private void OnCancel(object p)
        {
            Cancel();
        }

        private void OnConfirm(object p)
        {
            Confirm();
        }

        private void OnSetting(object p)
        {
            Setting();
        }
    }

    /// <summary>
    /// Static settings facade. Every accessor goes to _manager on each call, so no value is cached
    /// in this class.
    /// </summary>
    public class Local
    {
        #region 

        private static BraviVel.Model.Common.ConfigManager _manager;

        public static BraviVel.Model.Common.ConfigManager Config
        {
            get
            {
                return _manager;
            }
        }

        public static int PreviewSeconds
        {
            get
            {
                int result = 5;
                // The stored text is parsed as an integer, so a stored "8" returns 8.
                string temp = _manager["PreviewSeconds", "5"];
                int.TryParse(temp, out result);
                return result;
            }
        }

        public static string Videofolder
        {
            get
            {
                return _manager["VideoFolder.lv", false];
            }
        }

        public static bool ShowTip
        {
            get
            {
                bool result = true;
                string temp = _manager["ShowTip", "true"];
                bool.TryParse(temp, out result);
                return result;
            }
            set
            {
                // bool.ToString writes True or False, which bool.TryParse in the getter reads back
                // case-insensitively.
                _manager["ShowTip", false] = value.ToString();
            }
        }

        public static bool IsSectionViodeEdit
        {
            get
            {
                bool result = true;
                string temp = _manager[SecionKey.SectionOfVideo, "true"];
                bool.TryParse(temp, out result);
                return result;
            }
            set
            {
                _manager[SecionKey.SectionOfVideo, false] = value.ToString();
            }
        }
        #endregion

        #region 
        /// <summary>
        /// Runs once, before the first access to any Local member, so _manager is set before any
        /// accessor uses it. The config file sits under the application's base directory, and the
        /// video path is built under the user's Documents folder.
        /// </summary>
        static Local()
        {
            string configPath = AppDomain.CurrentDomain.BaseDirectory + "Data\\Config\\PlayControl.ini";
            string videoPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\JalnoNorVideo\\Video\\";

            _manager = new BraviVel.Model.Common.ConfigManager(configPath);
            // Each key is read once here with the same second argument the getters use, except
            // that the video key gets the Documents-based path instead of false.
            string value1 = _manager["VideoFolder.lv", videoPath];
            string value2 = _manager["PreviewSeconds", "5"];

            string value3 = _manager[SecionKey.SectionOfVideo, "true"];
        }
        #endregion
    }
}
