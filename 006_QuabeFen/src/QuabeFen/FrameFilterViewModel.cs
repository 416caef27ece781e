/*
 * Exposes the rendering parameters of an IFrameFilter to WPF bindings by reading and writing the
 * RenderParams object taken from that filter in the constructor. Each IsUse flag setter calls
 * SetFilter with its RenderFilters member, stores the flag, and then raises a change notification.
 * Value setters only store the value and notify. The constructor builds two commands: one resets
 * the parameter group chosen by its command parameter, or everything at 100, and the other steps
 * the rotation angle by 90 degrees while correction is on. The rotation angle is kept in its own
 * field and is pushed into RenderParams without a notification.
 */
using System;
using System.Windows.Input;
using Soft.VideoBase;
using System.Windows;
namespace QuabeFen
{
    /// <summary>
    /// 视频处理视图模型, 参见枚举RenderFilters
    /// </summary>
    public class FrameFilterViewModel: ViewModelBase, IFrameFilter
    {
        /// <summary>
        /// Every bound property reads from and writes to this object. Only the rotation angle also
        /// keeps a separate copy, in _rotateAngle.
        /// </summary>
        private RenderParams _renderParams;

        #region 参数绑定

        /// <summary>
        /// 视频处理参数
        /// </summary>
        public RenderParams ImageFilter
        {
            get { return this._renderParams; }
        }
        #endregion
        #region 参数初始化命令
        /// <summary>
        /// 初始化命令
        /// </summary>
        private ICommand _initPargramCmd;
         /// <summary>
         /// frameFilter must not be null. Its ImageFilter is read once here, and the view model
         /// never reads frameFilter again.
         /// </summary>
         public FrameFilterViewModel(IFrameFilter frameFilter)
        {
            this._renderParams = frameFilter.ImageFilter;
            // The reset command hands its parameter to InitPargram, which parses its ToString
            // text, so a string "3" and an integer 3 select the same case.
            _initPargramCmd = new DelegateCommand(InitPargram);
            _rotateAngleCmd = new AttachedCommandBehavior.DelegateCommand(RotateAngleVideo);
        }

        public ICommand InitPargramCmd
        {
            get { return _initPargramCmd; }
        }

        /// <summary>
        /// 初始化参数值
        /// </summary>
        /// <param name="obj">The object.</param>
        private void InitPargram(Object obj)
        {
            // TryParse always sets index, and text that is not an integer gives 0, so the
            // enhancement group is reset. A null parameter throws at ToString.
            int index;
            int.TryParse(obj.ToString(), out index);
            // Each numbered case restores the default values of one group but leaves that group's
            // IsUse flag as it is. Cases 4, 7 and 9 change nothing, and only 100 also clears the
            // flags.
            switch(index)
            {
                case 0:  this.Light = 0;
                this.Contrast = 10;
                this.Hue = 0;
                this.Saturation = 0;  break;
                case 1: this.IgnoreFogDegree = 200;; break;
                case 2: this.Blur = 7;; break;
                case 3: 
                    this.ColorBanlance = 140;
                    this.Gray = 0; 
                    break;
                case 4:  ; break;
                case 5: this.BlockDegree = 0;; break;
                case 6:   this.RatioX = 0.5;
                this.RatioY = 0.5;
                this.K1 = 0;
                this.K2 =0;
                this.P1 = 0;
                this.P2 = 0;
                // Case 6 also puts the rotation back to 0 through the private RotateAngle setter.
                // That setter updates RenderParams but raises no change notification.
                this.RotateAngle = 0;; break;
                case 7:  break;
                case 8: this.IgnoreNoiseDegree = 0;; break;
                case 9:  break;
                 //全部初始化
                case 100:this.AllInitPargram();break;
                // Any index not listed above, including negative ones, lands here and changes
                // nothing.
                default: ;;break;
            }
        }
        /// <summary>
        /// 全部初始化参数
        /// 参数初始化和显示不相关,故直接初始化为架构服务
        /// </summary>
        private void AllInitPargram()
        {
            //将全部的CheckBox设置为false
            IsUseEnhance = false;
            // These flag resets go through their setters, so SetFilter is called with false and a
            // change notification is raised for every filter.
            IsUseFogDegree = false;
            IsUseBlur = false;
            IsUseColorBalance = false;
            IsUseInverseColor = false;
            IsUseBlockDegree = false;
            IsUseCorrect = false;
            IsUseClearFuzzy = false;
            IsUseNoiseDegree = false;
            IsUseSharp = false;

            //全部初始化
            //增强
            this.Light = 0;
            this.Contrast = 10;
            this.Hue = 0;
            this.Saturation = 0;
           //去雾
            this.IgnoreFogDegree = 200;
           //模糊
            this.Blur = 7;
           //颜色
            this.ColorBanlance = 140;
            this.Gray = 0; 
           //去块禾
            this.BlockDegree = 0;
           //矫正
            this.RatioX = 0.5;
            this.RatioY = 0.5;
            this.K1 = 0;
            this.K2 =0;
            this.P1 = 0;
            this.P2 = 0;
            // Resetting the angle here also resets _rotateAngle, so the next rotate command starts
            // again from 90.
            this.RotateAngle = 0;
           //去噪
            this.IgnoreNoiseDegree = 0;
        }
        #endregion
        #region 视频增强
        /// <summary>
        /// 是否应用视频增强
        /// </summary>
       public bool IsUseEnhance
       {
           get 
           {
               return this._renderParams.IsUseEnhance;
           }
           set 
           {
               // SetFilter is called before the flag is stored, and then the binding is told.
               // Every IsUse property in this class follows the same order.
               _renderParams.SetFilter(RenderFilters.Enhance, value);
               this._renderParams.IsUseEnhance = value;
               this.NotifyChange("IsUseEnhance");
           }
       }
        /// <summary>
        /// 亮度.
        /// </summary>
       public int Light
       {
           get 
           {
               return this._renderParams.Light; 
           }
           set 
           { 
               // Value setters do no range check and do not call SetFilter, so changing a value
               // never turns its filter on or off.
               _renderParams.Light = value; 
               this.NotifyChange("Light"); 
           }
       }
        /// <summary>
        /// 对比度.
        /// </summary>
       public int Contrast
       {
           get 
           {
               return this._renderParams.Contrast;
           }
           set
           {
               _renderParams.Contrast = value;
               this.NotifyChange("Contrast");
           }
       }
        /// <summary>
        /// 色调.
        /// </summary>
       public int Hue
       {
           get
           {
               return this._renderParams.Hue;
           }
           set
           {
               _renderParams.Hue = value;
               this.NotifyChange("Hue");
           }
       }
        /// <summary>
        /// 饱和度.
        /// </summary>
       public int Saturation
       {
           get
           {
               return this._renderParams.Saturation;
           }
           set
           {
               this._renderParams.Saturation = value; 
               this.NotifyChange("Saturation");
           }
       }
        #endregion

        #region 去雾
        /// <summary>
        /// 是否去雾.
        /// </summary>
       public bool IsUseFogDegree
       {
           get 
           { 
               return this._renderParams.IsUseFogDegree;
           }
           set 
           {
               _renderParams.SetFilter(RenderFilters.FogDegree, value);
               this._renderParams.IsUseFogDegree = value; 
               this.NotifyChange("IsUseFogDegree");
           }
       }
        /// <summary>
        /// 去雾度.
        /// </summary>
       public int IgnoreFogDegree
       {
           get
           {
               return this._renderParams.IgnoreFogDegree;
           }
           set
           { 
               _renderParams.IgnoreFogDegree = value; 
               this.NotifyChange("IgnoreFogDegree"); 
           }
       }
        #endregion
        #region 模糊
        /// <summary>
        /// 是否模糊
        /// </summary>
       public bool IsUseBlur
       {
           get 
           {
               return this._renderParams.IsUseBlur;
           }
           set 
           {
               _renderParams.SetFilter(RenderFilters.Blur, value);
               this._renderParams.IsUseBlur = value;
               this.NotifyChange("IsUseBlur");
           }
       }
        /// <summary>
        /// 模糊度
        /// </summary>
       public int Blur
       {
           get 
           {
               return this._renderParams.Blur;
           }
           set 
           { 
               // Even values are lowered by one so the stored blur stays odd: 8 becomes 7 and 7
               // stays 7, while 0 becomes -1. The notification lets the binding read back the
               // adjusted value.
               this._renderParams.Blur = value%2==0 ?value-1: value;
               this.NotifyChange("Blur");
           }
       }
        #endregion

        #region 色调
        /// <summary>
        /// 是否使用平衡色
        /// </summary>
       public bool IsUseColorBalance
       {
           get 
           {
               return this._renderParams.IsUseColorBalance;
           }
           set
           {
               _renderParams.SetFilter(RenderFilters.ColorBalance, value);
               this._renderParams.IsUseColorBalance = value; 
               this.NotifyChange("IsUseColorBalance");
           }
       }
        /// <summary>
        /// 平衡色
        /// </summary>
       public int ColorBanlance
       {
           get 
           { 
               return this._renderParams.ColorBalance;
           }
           set 
           { 
               this._renderParams.ColorBalance = value; 
               // The notification uses this property's own name, ColorBanlance, which differs from
               // the RenderParams member ColorBalance it stores into.
               this.NotifyChange("ColorBanlance"); 
           }
       }
        /// <summary>
        /// 灰度
        /// </summary>
       public int Gray
       {
           get 
           { 
               return this._renderParams.Gray;
           }
           set 
           {
               this._renderParams.Gray = value;
               this.NotifyChange("Gray");
           }
       }
        /// <summary>
        /// 是否反色
        /// </summary>
       public bool IsUseInverseColor
       {
           get 
           { 
               return this._renderParams.IsUseInverseColor;
           }
           set 
           {
               _renderParams.SetFilter(RenderFilters.InverseColor, value);
               this._renderParams.IsUseInverseColor = value;
               this.NotifyChange("IsUseInverseColor");
           }
       }
        #endregion

        #region 去块禾
        /// <summary>
        /// 是否去块禾
        /// </summary>
       public bool IsUseBlockDegree
       {
           get 
           {
               return this._renderParams.IsUseBlockDegree;
           }
           set 
           {
               _renderParams.SetFilter(RenderFilters.BlockDegree, value);
               this._renderParams.IsUseBlockDegree = value; 
               this.NotifyChange("IsUseBlockDegree");
           }
       }
        /// <summary>
        /// 去块禾参数
        /// </summary>
       public int BlockDegree
       {
           get 
           {
               return this._renderParams.BlockDegree;
           }
           set 
           {
               this._renderParams.BlockDegree = value;
               this.NotifyChange("BlockDegree");
           }
       }
        #endregion
        #region 矫正X
        /// <summary>
        /// 矫正X
        /// </summary>
       public bool IsUseCorrect
       {
           get 
           {
               return this._renderParams.IsUseCorrect;
           }
           set 
           {
               // RotateAngleVideo checks this flag, so the rotate command works only while
               // correction is on.
               _renderParams.SetFilter(RenderFilters.Correct, value);
               this._renderParams.IsUseCorrect = value;
               this.NotifyChange("IsUseCorrect");
           }
       }
        /// <summary>
        /// X比例
        /// </summary>
       public double RatioX
       {
           get 
           { 
               return this._renderParams.RatioX; 
           }
           set 
           { 
               // Both ratios return to 0.5 in case 6 and in AllInitPargram.
               this._renderParams.RatioX = value;
               this.NotifyChange("RatioX");
           }
       }
        /// <summary>
        /// Y比例
        /// </summary>
       public double RatioY
       {
           get 
           { 
               return this._renderParams.RatioY; 
           }
           set 
           {
               this._renderParams.RatioY = value;
               this.NotifyChange("RatioY"); 
           }
       }
       /// <summary>
        /// 2次项系数
        /// </summary>
       public double K1
       {
           get 
            {
                return this._renderParams.K1; 
            }
            set
            {
                // K1, K2, P1 and P2 all return to 0 in both reset paths.
                this._renderParams.K1 = value;
                this.NotifyChange("K1");
            }
       }
       /// <summary>
        /// 4次项系数
        /// </summary>
        public double K2
        {
            get
             {
                 return this._renderParams.K2; 
             }
             set
             {
                 this._renderParams.K2 = value;
                 this.NotifyChange("K2");
             }
        }
        /// <summary>
        /// 切向量1
        /// </summary>
        public double P1
        {
            get 
            {
                return this._renderParams.P1;
            }
            set 
            {
                this._renderParams.P1 = value;
                this.NotifyChange("P1");
            }
        }
        /// <summary>
        /// 切向量2
        /// </summary>
        public double P2
        {
            get
            {
                return this._renderParams.P2;
            }
            set
            {
                this._renderParams.P2 = value;
                this.NotifyChange("P2");
            }
        }

        #endregion
        #region 图像旋转.
        
        /// <summary>
        /// Assigned only in the constructor and exposed through RotateAngleCmd.
        /// </summary>
        private ICommand _rotateAngleCmd;
        /// <summary>
        /// Starts at the field default of 0 whatever RenderParams held at construction, so the
        /// first rotate step always stores 90.
        /// </summary>
        private double _rotateAngle;

        public ICommand RotateAngleCmd
        {
            get { return this._rotateAngleCmd; }
        }


        /// <summary>
        /// 旋转角度.
        /// </summary>
        /// <param name="obj">The object.</param>
        private void RotateAngleVideo(Object obj)
        {
            // Without correction enabled the command is ignored and the angle keeps its value.
            if (!this.IsUseCorrect) {return;}
            // Steps by 90 and wraps around: 0 goes to 90, then 180, then 270, and 270 + 90 = 360
            // is not below 360, so the angle returns to 0.
            this.RotateAngle = this.RotateAngle + 90.0 >= 360 ? 0 : this.RotateAngle + 90.0;
        }
        /// <summary>
        /// 旋转角度.
        /// </summary>
        private double RotateAngle
        {
            get
            {
                return this._rotateAngle;
            }
            set
            {
                // The field and RenderParams are written together so that they stay equal. No
                // NotifyChange is raised.
                this._rotateAngle = value;
                this._renderParams.RotateAngle = this._rotateAngle;
            }
        }
        #endregion

        #region 去模糊
        /// <summary>
        /// 是否消除模糊
        /// </summary>
       public bool IsUseClearFuzzy
       {
           get 
           { 
               return this._renderParams.IsUseClearFuzzy;
           }
           set 
           {
               _renderParams.SetFilter(RenderFilters.ClearFuzzy, value);
               this._renderParams.IsUseClearFuzzy = value;
               this.NotifyChange("IsUseClearFuzzy");
           }
       }
        #endregion
        #region 去噪
        /// <summary>
        /// 是否去噪
        /// </summary>
       public bool IsUseNoiseDegree
       {
           get 
           { 
               return this._renderParams.IsUseNoiseDegree; 
           }
           set
           {
               // Only this flag is reset by AllInitPargram. Its IgnoreNoiseDegree value returns to
               // 0 in case 8 and in the full reset.
               _renderParams.SetFilter(RenderFilters.NoiseDegree, value);
               this._renderParams.IsUseNoiseDegree = value;
               this.NotifyChange("IsUseNoiseDegree");
           }
       }
        /// <summary>
        /// 去噪参数
        /// </summary>
       public int IgnoreNoiseDegree
       {
           get
           { 
               return this._renderParams.IgnoreNoiseDegree;
           }
           set
           { 
               this._renderParams.IgnoreNoiseDegree = value;
               this.NotifyChange("IgnoreNoiseDegree"); 
           }
       }
        #endregion
        #region 锐化
        /// <summary>
        /// 是否锐化
        /// </summary>
       public bool IsUseSharp
       {
           get 
           {
               return this._renderParams.IsUseSharp;
           }
           set 
           {
               // Sharpening exposes only this switch here, with no strength value to reset.
               _renderParams.SetFilter(RenderFilters.Sharp, value);
               this._renderParams.IsUseSharp = value;
               this.NotifyChange("IsUseSharp"); 
           }
       }
        #endregion
    }
}
