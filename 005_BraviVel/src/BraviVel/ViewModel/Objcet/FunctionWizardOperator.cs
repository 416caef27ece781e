/*
 * Drives a paged wizard window in which a zero-based page index picks which one of nine indicator
 * images shows the selected picture, while the rest show the unselected one. The next, previous
 * and direct-jump commands change that index and then redraw the indicators through
 * SetImageIndexSource. Moving past the last page closes the window instead. The do-not-show-again
 * flag is read from the wizard config section during construction and written back when the window
 * closes, so the value held at close time is the one that persists.
 */
using System;
using System.Windows.Input;
using System.Windows.Media;
using BraviVel.Model.Common;
using Soft.Logging;
using BraviVel.Model.Data;

namespace BraviVel.ViewModel.Objcet
{
    /// <summary>
    /// 功能向导操作类
    /// </summary>
    public class FunctionWizardOperator : ViewModelBase
    {
        #region Fields
        private ImageSource _imagePreview;
        private ImageSource _imageNext;
        /// <summary>
        /// Indicator picture for the current page; every other indicator gets _imageUnSelected.
        /// </summary>
        private readonly ImageSource _imageSelected;
        private readonly ImageSource _imageUnSelected;

        private ImageSource _imageIndex1;
        private ImageSource _imageIndex2;
        private ImageSource _imageIndex3;
        private ImageSource _imageIndex4;
        private ImageSource _imageIndex5;
        private ImageSource _imageIndex6;
        private ImageSource _imageIndex7;
        private ImageSource _imageIndex8;
        private ImageSource _imageIndex9;
        private bool _notShowAgain;
        private ImageSource _functionImage;

        /// <summary>
        /// Number of pages. With 4, Next walks through indexes 0 to 3 and closes the window on the
        /// following step, so only the first four indicators are reached that way.
        /// </summary>
        public int MaxCount = 4;
        /// <summary>
        /// Starts at 0, so construction highlights the first indicator.
        /// </summary>
        private int _currentIndex;

        private readonly IWindowBase _owner;
        /// <summary>
        /// Config section that stores the flag under the key "NotShowAgain", with false as its
        /// default.
        /// </summary>
        private readonly ConfigManager _configManager = GlobalConfig.FunctionWizard;

        private readonly ICommand _nextImageCmd;
        private readonly ICommand _preViewImageCmd;
        private readonly ICommand _imageIndexCmd;
        private readonly ICommand _closeFormCmd;
        #endregion

        #region Properties
        public ImageSource ImagePreview
        {
            get { return _imagePreview; }
            set
            {
                _imagePreview = value;
                NotifyChange("ImagePreview");
            }
        }

        public ImageSource ImageNext
        {
            get { return _imageNext; }
            set
            {
                _imageNext = value;
                NotifyChange("ImageNext");
            }
        }

        public ImageSource ImageIndex1
        {
            get { return _imageIndex1; }
            set
            {
                _imageIndex1 = value;
                NotifyChange("ImageIndex1");
            }
        }

        public ImageSource ImageIndex2
        {
            get { return _imageIndex2; }
            set
            {
                _imageIndex2 = value;
                NotifyChange("ImageIndex2");
            }
        }

        public ImageSource ImageIndex3
        {
            get { return _imageIndex3; }
            set
            {
                _imageIndex3 = value;
                NotifyChange("ImageIndex3");
            }
        }

        public ImageSource ImageIndex4
        {
            get { return _imageIndex4; }
            set
            {
                _imageIndex4 = value;
                NotifyChange("ImageIndex4");
            }
        }

        public ImageSource ImageIndex5
        {
            get { return _imageIndex5; }
            set
            {
                _imageIndex5 = value;
                NotifyChange("ImageIndex5");
            }
        }

        public ImageSource ImageIndex6
        {
            get { return _imageIndex6; }
            set
            {
                _imageIndex6 = value;
                NotifyChange("ImageIndex6");
            }
        }

        public ImageSource ImageIndex7
        {
            get { return _imageIndex7; }
            set
            {
                _imageIndex7 = value;
                NotifyChange("ImageIndex7");
            }
        }

        public ImageSource ImageIndex8
        {
            get { return _imageIndex8; }
            set
            {
                _imageIndex8 = value;
                NotifyChange("ImageIndex8");
            }
        }

        public ImageSource ImageIndex9
        {
            get { return _imageIndex9; }
            set
            {
                _imageIndex9 = value;
                NotifyChange("ImageIndex9");
            }
        }

        public bool NotShowAgain
        {
            get { return _notShowAgain; }
            set
            {
                _notShowAgain = value;
                NotifyChange("NotShowAgain");
            }
        }
        public ImageSource FunctionImage
        {
            get { return _functionImage; }
            set
            {
                _functionImage = value;
                NotifyChange("FunctionImage");
            }
        }
        #endregion

        #region 构造函数
        /// <summary>
        /// The window passed in here is the one CloseForm closes.
        /// </summary>
        public FunctionWizardOperator(IWindowBase control)
        {
            _imageSelected = (System.Windows.Media.Imaging.BitmapImage)System.Windows.Application.Current.Resources["FuncitonWizardIndexSelected"];
            _imageUnSelected = (System.Windows.Media.Imaging.BitmapImage)System.Windows.Application.Current.Resources["FuncitonWizardIndexUnSelected"];
            _owner = control;
            // A stored value that cannot be converted to a bool is logged, and NotShowAgain keeps
            // its default of false.
            try
            {
                NotShowAgain = Convert.ToBoolean(_configManager["NotShowAgain", false]);
            }
            catch (Exception ex)
            {
                SoftLogger.Logger.Info(ex.Message);
            }
            // Marks the first indicator as selected before any command runs.
            SetImageIndexSource();
            #region Commands
            _nextImageCmd = new DelegateCommand(NextImage);
            _preViewImageCmd = new DelegateCommand(PreViewImage);
            _imageIndexCmd = new DelegateCommand(ImageIndex);
            // CloseForm takes no parameter, so the lambda drops the command argument.
            _closeFormCmd = new DelegateCommand(p => CloseForm());
            #endregion
        }
        #endregion

        #region Command
        #region Nex Command

        public ICommand NextImageCmd
        {
            get
            {
                return this._nextImageCmd;
            }
        }
        /// <summary>
        /// With MaxCount 4, index 2 becomes 3 and the indicators are redrawn; index 3 becomes 4,
        /// which is not below 4, so the window closes and the index stays at 4.
        /// </summary>
        private void NextImage(Object param)
        {
            _currentIndex++;
            if (MaxCount > _currentIndex)
            {
                SetImageIndexSource();
            }
            else
            {
                CloseForm();
            }
        }
        #endregion

        #region PreView Command

        public ICommand PreViewImageCmd
        {
            get
            {
                return this._preViewImageCmd;
            }
        }
        /// <summary>
        /// From index 0 the step gives -1, which fails the check, so the index is set back to 0
        /// without a redraw; the first indicator is already the selected one in that case.
        /// </summary>
        private void PreViewImage(Object param)
        {
            _currentIndex--;
            if (MaxCount > _currentIndex && _currentIndex >= 0)
            {
                SetImageIndexSource();
            }
            else
            {
                _currentIndex = 0;
            }
        }
        #endregion

        #region ImageIndex Command

        public ICommand ImageIndexCmd
        {
            get
            {
                return this._imageIndexCmd;
            }
        }
        /// <summary>
        /// The command parameter, for example the string "2" from the view, is converted to a
        /// short. A value that is not a number in short range throws. The index is not checked
        /// against MaxCount, and any value outside 0 to 8 leaves every indicator unselected.
        /// </summary>
        private void ImageIndex(Object param)
        {
            _currentIndex = Convert.ToInt16(param);
            SetImageIndexSource();
        }
        #endregion

        #region CloseForm Command

        public ICommand CloseFormCmd
        {
            get
            {
                return this._closeFormCmd;
            }
        }
        /// <summary>
        /// Closes the owner window first and then saves the flag as "True" or "False", the string
        /// form that the constructor reads back with Convert.ToBoolean.
        /// </summary>
        private void CloseForm()
        {
            _owner.Close();
            _configManager["NotShowAgain", false] = NotShowAgain.ToString();
        }
        #endregion

        #endregion

        #region 私有方法
        /// <summary>
        /// Sets all nine indicators to unselected and then marks only the one matching
        /// _currentIndex, so exactly one is selected for indexes 0 to 8. Each assignment raises its
        /// own property change, so the view sees the reset before the selection.
        /// </summary>
        private void SetImageIndexSource()
        {
            ImageIndex1 = _imageUnSelected;
            ImageIndex2 = _imageUnSelected;
            ImageIndex3 = _imageUnSelected;
            ImageIndex4 = _imageUnSelected;
            ImageIndex5 = _imageUnSelected;
            ImageIndex6 = _imageUnSelected;
            ImageIndex7 = _imageUnSelected;
            ImageIndex8 = _imageUnSelected;
            ImageIndex9 = _imageUnSelected;
            switch (_currentIndex)
            {
                case 0:
                    ImageIndex1 = _imageSelected;
                    break;
                case 1:
                    ImageIndex2 = _imageSelected;
                    break;
                case 2:
                    ImageIndex3 = _imageSelected;
                    break;
                case 3:
                    ImageIndex4 = _imageSelected;
                    break;
                case 4:
                    ImageIndex5 = _imageSelected;
                    break;
                case 5:
                    ImageIndex6 = _imageSelected;
                    break;
                case 6:
                    ImageIndex7 = _imageSelected;
                    break;
                case 7:
                    ImageIndex8 = _imageSelected;
                    break;
                case 8:
                    ImageIndex9 = _imageSelected;
                    break;
            }
        }
        #endregion
    }
}
