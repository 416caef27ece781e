/*
 * A settings window's view model: the constructor copies the current Local values (video folder,
 * tip display, section edit mode, OSD height) into fields that the bound properties then edit.
 * Cancel only hides the window and writes nothing back. Setting lets the user pick a folder, and
 * Confirm writes the edited values to Local, resets the Wizard tip counters and hides the window.
 * Each property setter stores the value and raises a change notification through
 * ViewModelBase.NotifyChange.
 */
using System.Windows.Input;
using System.Windows.Forms;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using Soft.Controls.Wpf;
using Soft.Utils;

namespace VideoEditCommon
{
    public class ConfigWindwoViewModel : ViewModelBase
    {
        private string _videofolder;
        /// <summary>
        /// Holds the folder as it was at construction, so Confirm writes the folder only when the
        /// user changed it.
        /// </summary>
        private readonly string _origanlfolder;
        private ICommand _cancelCmd;
        private ICommand _confirmCmd;
        private ICommand _setingCmd;
        /// <summary>
        /// May be null; both Cancel and Confirm check it before hiding.
        /// </summary>
        private readonly IWindow _window;

        private bool _isShowWizard;
        private bool _isSectionVideo;
        private int _osdHeight;

        public ConfigWindwoViewModel(IWindow window)
        {
            _isSectionVideo = true;
            _origanlfolder = Local.Videofolder;
            _videofolder = Local.Videofolder;
            IsShowWizard = Local.ShowTip;
            IsSectionVideo = Local.IsSectionViodeEdit;
            OsdHeight = Local.OsdHeight;
            // Runs before _window is assigned, which is fine because the command lambdas read
            // _window only when they execute.
            InitCommand();
            _window = window;
        }

        private void InitCommand()
        {
            _cancelCmd = new DelegateCommand(p => Cancel());
            _confirmCmd = new DelegateCommand(p => Confirm());
            _setingCmd = new DelegateCommand(p => Setting());
        }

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
                NotifyChange("ShowTip");
            }
        }
        public bool IsSectionVideo
        {
            get { return _isSectionVideo; }
            set
            {
                _isSectionVideo = value;
                NotifyChange("IsSectionViodeEdit");
            }
        }
        public int OsdHeight
        {
            get { return _osdHeight; }
            set
            {
                _osdHeight = value;
                NotifyChange("OsdHeight");
            }
        }

        private void Cancel()
        {
            if (_window != null)
            {
                _window.Hide();
            }
        }
        private void Setting()
        {
            var fbd = new System.Windows.Forms.FolderBrowserDialog();
            if (fbd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // Appends a fixed "Videos" subfolder to the chosen path, so picking C:\Media sets
                // C:\Media\Videos; a cancelled dialog leaves the folder unchanged.
                Videofolder = Path.Combine(fbd.SelectedPath, "Videos");
            }

        }
        private void Confirm()
        {
            // String comparison by value, so re-picking the same folder skips the write.
            if (_origanlfolder != _videofolder)
            {
                // The folder is written through the Local.Config indexer, under the name
                // Local.Videofolder reads, while the other settings go through Local properties.
                Local.Config["VideoFolder"] = _videofolder;
            }

            Local.ShowTip = _isShowWizard;
            Local.IsSectionViodeEdit = _isSectionVideo;
            Local.OsdHeight = _osdHeight;

            // Zeroes the completion, add-mark and save counters so those tips can play up to five
            // times again; the using counter is left as it is.
            Wizard.Reset();

            if (_window != null)
            {
                _window.Hide();
            }


        }
    }
}
