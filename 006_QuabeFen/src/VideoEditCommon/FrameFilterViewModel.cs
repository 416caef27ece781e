/*
 * Exposes image-filter settings for video frames as bindable properties and re-renders the shown
 * frame after every change. All properties read and write the RenderParams object taken from
 * videoControl.ImageFilter in the constructor. Each setter updates that object, raises a change
 * notification and calls RefreshImage, which applies the parameters to the renderer's original
 * bitmap and sets the result as the display's background image. The boolean toggles also switch
 * their RenderFilters flag. InitPargramCmd restores default values for one filter group or, with
 * parameter 100, turns every filter off and resets all values.
 */
using Soft.VideoBase;
using Soft.Logging;
using System;
using System.Windows.Input;
// ReSharper disable once CheckNamespace
namespace VideoEditCommon
{
    public class FrameFilterViewModel : ViewModelBase,IFrameFilter
    {
        /// <summary>
        /// Obtained from the video control once in the constructor; every property below reads from
        /// and writes to this object.
        /// </summary>
        private readonly RenderParams _renderParams;
        private readonly IDisplayControl _displayControl;
        /// <summary>
        /// Source of the original, unfiltered frame that RefreshImage renders again after each
        /// change.
        /// </summary>
        private readonly VideoControlViewModel _videoControl;

        private readonly ICommand _initPargramCmd;
        private ICommand _rotateAngleCmd;
        /// <summary>
        /// Rotation is kept here as a double, and only its integer part reaches the render
        /// parameters.
        /// </summary>
        private double _rotateAngle;
        /// <summary>
        /// 渲染参数
        /// </summary>
        public RenderParams ImageFilter
        {
            get
            {
                return _renderParams;
            }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public FrameFilterViewModel(VideoControlViewModel videoControl,IDisplayControl control)
        {
            // control may be null, in which case RefreshImage draws nothing. videoControl is
            // dereferenced on the next lines, so a null one throws NullReferenceException here.
            _displayControl = control;
            _videoControl = videoControl;
            _renderParams = videoControl.ImageFilter;
            _initPargramCmd = new DelegateCommand(InitPargram);
            _rotateAngleCmd = new DelegateCommand(RotateAngleVideo);
        }

        /// <summary>
        /// The command parameter selects the group to reset, and its text must parse as an integer.
        /// </summary>
        public ICommand InitPargramCmd { get { return _initPargramCmd; } }

        private void InitPargram(object obj)
        {
            int index = 0;
            // int.TryParse leaves index at 0 when the text is not an integer, so such a parameter
            // resets Light, Contrast, Hue and Saturation exactly as case 0 does.
            int.TryParse(obj.ToString(), out index);
            // Each case restores values only and leaves the IsUse flags alone. Cases 4, 7 and 9
            // reset nothing, and a number not listed is ignored. Every assignment goes through its
            // property setter, so each one triggers its own refresh.
            switch (index)
            {
                case 0:
                    Light = 0;
                    Contrast = 10;
                    Hue = 0;
                    Saturation = 0;
                    break;
                case 1:
                    IgnoreFogDegree = 200;
                    break;
                case 2:
                    Blur = 7;
                    break;
                case 3:
                    ColorBanlance = 140;
                    Gray = 0;
                    break;
                case 4:
                case 7:
                case 9:
                    break;
                case 5:
                    BlockDegree = 0;
                    break;
                case 6:
                    // Ratios are given in the properties' thousandfold units, so 500 becomes 0.5
                    // in the render parameters.
                    RatioX = 500;
                    RatioY = 500;
                    K1 = 0;
                    K2 = 0;
                    P1 = 0;
                    P2 = 0;
                    // Sets the rotation to 0 even when IsUseCorrect is off, a state in which
                    // RotateAngleCmd would not change it.
                    RotateAngle = 0;
                    break;
                case 8:
                    IgnoreNoiseDegree = 0;
                    break;
                case 100:
                    AllInitPargram();
                    break;
            }
        }

        /// <summary>
        /// Flags are cleared before values, so the refreshes raised by the value setters render
        /// with every filter off. Each of the 27 assignments goes through a setter that re-renders
        /// the frame once.
        /// </summary>
        private void AllInitPargram()
        {
            IsUseEnhance = false;
            IsUseFogDegree = false;
            IsUseBlur = false;
            IsUseColorBalance = false;
            IsUseInverseColor = false;
            IsUseBlockDegree = false;
            IsUseCorrect = false;
            IsUseClearFuzzy = false;
            IsUseNoiseDegree = false;
            IsUseSharp = false;

            Light = 0;
            Contrast = 10;
            Hue = 0;
            Saturation = 0;
            IgnoreFogDegree = 200;
            Blur = 7;
            ColorBanlance = 140;
            Gray = 0;
            BlockDegree = 0;
            RatioX = 500;
            RatioY = 500;
            K1 = 0;
            K2 = 0;
            P1 = 0;
            P2 = 0;
            RotateAngle = 0;
            IgnoreNoiseDegree = 0;
        }

        #region 图像处理        

        public bool IsUseEnhance
        {
            get
            {
                return _renderParams.IsUseEnhance;
            }
            set
            {
                // The filter flag and the IsUse property are both updated before RefreshImage, so
                // the render already sees the new state. Every other toggle below follows the same
                // order.
                _renderParams.SetFilter(RenderFilters.EnableEnhance, value);
                _renderParams.IsUseEnhance = value;
                NotifyChange("IsUseEnhance");
                RefreshImage();
            }
        }

        /// <summary>
        /// Rendering always starts from GetOriginalBitmap rather than the current background, so
        /// filters are applied once to the raw frame and do not stack across changes. With no
        /// display control, no video control or no original bitmap, nothing is drawn and the last
        /// image stays.
        /// </summary>
        private void RefreshImage()
        {
            try
            {
                if (_displayControl != null)
                {
                    if (_videoControl != null)
                    {
                        var bitmap = _videoControl.Provider.Renderer.GetOriginalBitmap();
                        if (bitmap != null)
                        {
                            _displayControl.Image.BackgroundImage = MemoryRenderer.ApplayToImage(bitmap, _renderParams);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure while rendering, including a missing Provider or Renderer, is logged
                // at Info level and swallowed. A property setter therefore never throws because of
                // rendering.
                SoftLogger.Logger.Info(ex);
            }
        }

        public int Light
        {
            get
            {
                return _renderParams.Light;
            }
            set
            {
                _renderParams.Light = value;
                NotifyChange("Light");
                RefreshImage();
            }
        }

        public int Contrast
        {       
            get
            {
                return _renderParams.Contrast;
            }

            set
            {
                _renderParams.Contrast = value;
                NotifyChange("Contrast");
                RefreshImage();
            }

        }

        public int Hue
        {
            get
            {
                return _renderParams.Hue;
            }

            set
            {
                _renderParams.Hue = value;
                NotifyChange("Hue");
                RefreshImage();
            }
        }

        public int Saturation
        {       
            get
            {
                return _renderParams.Saturation;
            }
            set
            {
                _renderParams.Saturation = value;
                NotifyChange("Saturation");
                RefreshImage();
            }

        }

        public bool IsUseFogDegree
        {
            get
            {
                return _renderParams.IsUseFogDegree;
            }
            set
            {
                _renderParams.SetFilter(RenderFilters.IgnoreFog, value);
                _renderParams.IsUseFogDegree = value;
                NotifyChange("IsUseFogDegree");
                RefreshImage();
            }
        }

        public int IgnoreFogDegree
        {
            get
            {
                return _renderParams.IgnoreFogDegree;
            }
            set
            {
                _renderParams.IgnoreFogDegree = value;
                NotifyChange("IgnoreFogDegree");
                RefreshImage();
            }
        }

        public bool IsUseBlur
        {
            get
            {
                return _renderParams.IsUseBlur;
            }
            set
            {
                _renderParams.SetFilter(RenderFilters.SupportsBlur, value);
                _renderParams.IsUseBlur = value;
                NotifyChange("IsUseBlur");
                RefreshImage();
            }
        }

        public int Blur
        {
            get
            {
                return _renderParams.Blur;
            }
            set
            {

                // Only odd values are stored: an even value is lowered by one, so 8 becomes 7 and
                // 0 becomes -1, while 7 stays 7. The getter can therefore return a different value
                // from the one just set.
                _renderParams.Blur = (value % 2 != 0) ? value : value - 1;

                NotifyChange("Blur");
                RefreshImage();
            }
        }

        public bool IsUseColorBalance
        {
            get
            {
                return _renderParams.IsUseColorBalance;
            }
            set
            {
                _renderParams.SetFilter(RenderFilters.EnableColorBalance, value);
                _renderParams.IsUseColorBalance = value;
                NotifyChange("IsUseColorBalance");
                RefreshImage();
            }
        }

        public int ColorBanlance
        {
            get
            {
                return _renderParams.ColorBalance;
            }
            set
            {
                _renderParams.ColorBalance = value;
                // The change notification uses this property's name, so
                // bindings to ColorBanlance are told of changes.
                NotifyChange("ColorBanlance");
                RefreshImage();
            }
        }


        public int Gray
        {
            get
            {
                return _renderParams.Gray;
            }
            set
            {
                _renderParams.Gray = value;
                NotifyChange("Gray");
                RefreshImage();
            }
        }

        public bool IsUseInverseColor
        {
            get
            {
                return _renderParams.IsUseInverseColor;
            }
            set
            {
                _renderParams.SetFilter(RenderFilters.InverseColor, value);
                _renderParams.IsUseInverseColor = value;
                NotifyChange("IsUseInverseColor");
                RefreshImage();
            }
        }

        public bool IsUseBlockDegree
        {
            get
            {
                return _renderParams.IsUseBlockDegree;
            }
            set
            {
                _renderParams.SetFilter(RenderFilters.IgnoreBlock, value);
                _renderParams.IsUseBlockDegree = value;
                NotifyChange("IsUseBlockDegree");
                RefreshImage();
            }
        }
        public int BlockDegree
        {
            get
            {
                return _renderParams.BlockDegree;
            }
            set
            {
                _renderParams.BlockDegree = value;
                NotifyChange("BlockDegree");
                RefreshImage();
            }
        }

        public bool IsUseCorrect
        {
            get
            {
                return _renderParams.IsUseCorrect;
            }
            set
            {
                _renderParams.SetFilter(RenderFilters.EnableUndistor, value);
                _renderParams.IsUseCorrect = value;
                NotifyChange("IsUseCorrect");
                RefreshImage();
            }
        }

        /// <summary>
        /// The property is in thousandths of the stored value: setting 500 stores 0.5, and the
        /// getter multiplies back to 500. K1, K2, P1 and P2 below use the same scale.
        /// </summary>
        public double RatioX
        {
            get
            {
                return _renderParams.RatioX * 1000;
            }
            set
            {
                _renderParams.RatioX = value / 1000;
                NotifyChange("RatioX");
                RefreshImage();
            }
        }

        public double RatioY
        {
            get
            {
                return _renderParams.RatioY * 1000;
            }
            set
            {
                _renderParams.RatioY = value / 1000;
                NotifyChange("RatioY");
                RefreshImage();
            }
        }
        public double K1
        {
            get
            {
                return _renderParams.K1 * 1000;
            }
            set
            {
                _renderParams.K1 = value / 1000;
                NotifyChange("K1");
                RefreshImage();
            }
        }
        public double K2
        {
            get
            {
                return _renderParams.K2 * 1000;
            }
            set
            {
                _renderParams.K2 = value / 1000;
                NotifyChange("K2");
                RefreshImage();
            }
        }
        public double P1
        {
            get
            {
                return _renderParams.P1 * 1000;
            }
            set
            {
                _renderParams.P1 = value / 1000;
                NotifyChange("P1");
                RefreshImage();
            }
        }
        public double P2
        {
            get
            {
                return _renderParams.P2 * 1000;
            }
            set
            {
                _renderParams.P2 = value / 1000;
                NotifyChange("P2");
                RefreshImage();
            }
        }

        public ICommand RotateAngleCmd { get { return _rotateAngleCmd; } }

        /// <summary>
        /// Steps the angle by 90 only while correction is on, going 0, 90, 180, 270 and back to 0
        /// because at 270 the sum reaches 360. When IsUseCorrect is off the command does nothing.
        /// </summary>
        private void RotateAngleVideo(object obj)
        {
            if (IsUseCorrect) RotateAngle = ((RotateAngle + 90) >= 360) ? 0 : (RotateAngle + 90);
        }

        /// <summary>
        /// Private and without a change notification. The setter truncates to int for the render
        /// parameters and re-renders. The starting value is the field default of 0 and is not read
        /// from the render parameters.
        /// </summary>
        double RotateAngle
        {
            get { return _rotateAngle; }
            set { _rotateAngle = value; _renderParams.RotateAngle = (int)_rotateAngle; RefreshImage(); }
        }

        public bool IsUseClearFuzzy
        {
            get
            {
                return _renderParams.IsUseClearFuzzy;
            }
            set
            {
                _renderParams.SetFilter(RenderFilters.IgnoreFuzzy, value);
                _renderParams.IsUseClearFuzzy = value;
                NotifyChange("IsUseClearFuzzy");
                RefreshImage();
            }
        }

        public bool IsUseNoiseDegree
        {
            get
            {
                return _renderParams.IsUseNoiseDegree;
            }
            set
            {
                _renderParams.SetFilter(RenderFilters.IgnoreNoise, value);
                _renderParams.IsUseNoiseDegree = value;
                _renderParams.IgnoreNoiseDegree = IgnoreNoiseDegree;
                NotifyChange("IsUseNoiseDegree");
                RefreshImage();
            }
        }



        /// <summary>
        /// Reset to 0 by case 8 of InitPargram and by AllInitPargram.
        /// </summary>
        public int IgnoreNoiseDegree
        {
            get
            {
                return _renderParams.IgnoreNoiseDegree;
            }
            set
            {
                _renderParams.IgnoreNoiseDegree = value;
                NotifyChange("IgnoreNoiseDegree");
                RefreshImage();
            }
        }




        public bool IsUseSharp
        {
            get
            {
                return _renderParams.IsUseSharp;
            }
            set
            {
                _renderParams.SetFilter(RenderFilters.EnableSharp, value);
                _renderParams.IsUseSharp = value;
                NotifyChange("IsUseSharp");
                RefreshImage();
            }
        }
        #endregion
    }
}
