/*
 * Holds the settings shown for one file being added: its path, whether it can be converted, a bit
 * rate or quantizer value, and which advanced inputs are visible. The setters keep the visibility
 * properties linked. IsCheck drives AdvancedVis, and CboSelectIndex drives BitRateTxtVis.
 * BitRateTxtVis in turn drives QuantifyTxtVis, so the bit-rate and quantizer boxes are never both
 * visible. The Yes/No text for ConverSupport is read again from NpLanguage at construction and on
 * each LanguageChanged event, and the current IsSupport value picks which text is shown.
 */
using System;
using System.Windows;
using System.Windows.Interop;
using Microsoft.Win32;
using Soft.VideoBase;
using TransCodeBase;

namespace NPVideoTranscode
{
    public class AddFileTask : ViewModelBase
    {
        private string _yesStr;
        private string _noStr;
        private string _filePath = "";
        /// <summary>
        /// Display text for _isSupport. The constructor overwrites it through LanguageChanged, so
        /// this initial value only exists until that call runs.
        /// </summary>
        private string _convertSupport = "否";
        private bool _isSupport = false;
        private int _quantify = 6;
        private int _cboSelectIndex;
        private int _bitRate = 600;
        private bool _isCheck;
        private System.Windows.Visibility _advancedVis = Visibility.Collapsed;
        private System.Windows.Visibility _quantifyTxtVis = Visibility.Collapsed;
        /// <summary>
        /// Left at its default, which for Visibility is Visible. This matches _cboSelectIndex
        /// starting at 0 and _quantifyTxtVis starting Collapsed.
        /// </summary>
        private System.Windows.Visibility _bitRateTxtVis;

        public AddFileTask()
        {
            
            // Placeholders until the LanguageChanged call below replaces them with the looked-up
            // "Yes" and "No" texts.
            _yesStr = "是";
            _noStr = "否";
            // Subscribes to the shared NpLanguage instance so that later language switches refresh
            // the Yes/No text. The direct call that follows applies the current language at once.
            NpLanguage.GetInstance().LanguageChanged += new EventHandler(AddFileTask_LanguageChanged);
            LanguageChanged();
        }

        void AddFileTask_LanguageChanged(object sender, EventArgs e)
        {
            LanguageChanged();
        }

        private void LanguageChanged()
        {
            _yesStr = NpLanguage.GetText("Yes");
            _noStr = NpLanguage.GetText("No");
            // Re-applies the new text to ConverSupport. Without this, the displayed value would
            // keep the old language until IsSupport is set again.
            if (_isSupport == true)
            {
                ConverSupport = _yesStr;
            }
            else
            {
                ConverSupport = _noStr;
            }
        }

        public string FilePath
        {
            get
            {
                return _filePath;
            }
            set
            {
                _filePath = value;
                NotifyChange("FilePath");
            }
        }

        /// <summary>
        /// 是否支持转换
        /// </summary>
        public string ConverSupport
        {
            get
            {
                return _convertSupport;
            }
            set
            {
                _convertSupport = value;
                NotifyChange("ConverSupport");
            }
        }

        public bool IsSupport
        {
            get
            {
                return _isSupport;
            }

            set
            {
                _isSupport = value;
                // IsSupport raises no change notice of its own. Bindings see the result through
                // ConverSupport, which does raise one.
                if (_isSupport == true)
                {
                    ConverSupport = _yesStr;
                }
                else
                {
                    ConverSupport = _noStr;
                }
            }
        }

        public int BitRate
        {
            get
            {
                return _bitRate;
            }
            set
            {
                _bitRate = value;
                NotifyChange("BitRate");
            }
        }

        public int Quantify
        {
            get
            {
                return _quantify;
            }
            set
            {
                _quantify = value;
                NotifyChange("Quantify");
            }
        }

        public bool IsCheck
        {
            get
            {
                return _isCheck;
            }
            set
            {
                _isCheck = value;
                // Checking the box shows the advanced panel and unchecking collapses it.
                // AdvancedVis announces its change before IsCheck does.
                if (_isCheck == true)
                {
                    AdvancedVis = System.Windows.Visibility.Visible;
                }
                else
                {
                    AdvancedVis = System.Windows.Visibility.Collapsed;
                }
                NotifyChange("IsCheck");
            }
        }

        public System.Windows.Visibility AdvancedVis
        {
            get
            {
                return _advancedVis;
            }
            set
            {
                _advancedVis = value;
                NotifyChange("AdvancedVis");
            }
        }

        public int CboSelectIndex
        {
            get
            {
                return _cboSelectIndex;
            }
            set
            {
                _cboSelectIndex = value;
                // Index 0 selects bit-rate mode and shows the bit-rate box. Any other index, such
                // as 1, collapses that box, which through BitRateTxtVis shows the quantizer box
                // instead.
                if (_cboSelectIndex == 0)
                {
                    BitRateTxtVis = System.Windows.Visibility.Visible;
                }
                else
                {
                    BitRateTxtVis = System.Windows.Visibility.Collapsed;
                }

                NotifyChange("CboSelectIndex");
            }
        }

        public System.Windows.Visibility QuantifyTxtVis
        {
            get
            {
                return _quantifyTxtVis;
            }
            set
            {
                _quantifyTxtVis = value;
                NotifyChange("QuantifyTxtVis");
            }
        }

        public System.Windows.Visibility BitRateTxtVis
        {
            get
            {
                return _bitRateTxtVis;
            }
            set
            {
                _bitRateTxtVis = value;
                // Keeps the two input boxes mutually exclusive: Visible here collapses the
                // quantizer box, while Collapsed or Hidden shows it.
                if (_bitRateTxtVis == System.Windows.Visibility.Visible)
                {
                    QuantifyTxtVis = System.Windows.Visibility.Collapsed;
                }
                else
                {
                    QuantifyTxtVis = System.Windows.Visibility.Visible;
                }
                NotifyChange("BitRateTxtVis");
            }
        }
    }
}
