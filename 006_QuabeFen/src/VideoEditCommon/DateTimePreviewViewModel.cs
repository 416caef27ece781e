/*
 * Backs a WPF preview dialog that shows a source frame and lets the user set the OSD text height,
 * color and font size, then writes those choices into Local. The constructor stores the frame,
 * date text and the two image controls, copies the saved height from Local, and calls GraphicsBmp.
 * GraphicsBmp turns a clone of the frame into ImgSource and picks a font size from the frame
 * height. CreateOsdImg renders the date text with that font and brush into OsdImgSource and sizes
 * the OSD control to the preview scale. The commands drive the buttons: color selection re-renders
 * the text, OK validates a typed height or saves the scaled position, and Close asks before
 * discarding a changed height.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Soft.Controls.Wpf;
using Soft.Utils;
using Brush = System.Drawing.Brush;
using Color = System.Drawing.Color;
using Image = System.Windows.Controls.Image;

namespace VideoEditCommon
{
    /// <summary>
    /// 视频编辑 ViewModel 
    /// </summary>
    public class DateTimePreviewViewModel : ViewModelBase
    {
        #region 字段

        // 原始位图
        private readonly Bitmap _bitmap;
        // 显示的字符文本
        private readonly string _dataString;
         // 要显示的字符的颜色 (kept by Local, where the export's encoder reads it)
        public static Color DrawStringColor
        {
            // Static and stored in Local, so every instance and every other reader of Local sees
            // one shared color; setting it does not change _brush until SelectColorCmdExcute
            // rebuilds the brush from it.
            get { return Local.DrawStringColor; }
            set { Local.DrawStringColor = value; }
        }
         // 当前窗口对象
        private readonly IWindow _windoCtrl;
        // 预览页面中显示视频流的控件
        private Image _ImgControl;
         // 原始的OSD字符视图
        public Image _osdImg;


        // OSD字符高度
        private int _osdHeight;
         // 原图显示源
        private BitmapSource _imgSource;
        // 图片img1源
        private BitmapSource _osdImgSource;
        // CloseCmd 关闭命令
        private ICommand _closeCmd;
        // CancelCmd 取消命令
        private ICommand _cancelCmd;
        // 确定命令
        private ICommand _okCmd;
        // 字体
        private Font _font;
        // 文本画刷
        private Brush _brush = new SolidBrush(Color.FromArgb(255, 0, 0, 0));
        // OSD字符的位置X
        private static double _osdLeft = 0.0;
        // OSD字符的位置Y
        private static double _osdTop = 0.0;
        // 文本字符相对底边距离
        private int _drawHeight = 50;
        // 选择字符颜色命令
        private ICommand _selectColorCmd;

        
        // 文本字符的颜色
        private SolidColorBrush _foreground = new SolidColorBrush(System.Windows.Media.Color.FromRgb(16, 16, 16));

        #endregion

        #region 构造函数

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="windowCtrl">当前窗口对象</param>
        /// <param name="bmp">源图位图</param>
        /// <param name="dateString">文本日期</param>
        /// <param name="control">OSD预览控件</param>
        public DateTimePreviewViewModel(IWindow windowCtrl, Bitmap bmp, string dateString, Image control,Image osdImg)
        {
            // A null bitmap leaves _bitmap null, so GraphicsBmp returns early, ImgSource stays
            // null and the height checks against the frame are skipped.
            if (bmp != null)
            {
                _bitmap = bmp;
            
            }
            _ImgControl = control;
            _osdImg = osdImg;
           // Starting font at size 12, with a family name looked up through NpLanguage;
           // GraphicsBmp below replaces it through CalcFontSize unless the frame is 300 pixels
           // high or less.
           _font = new Font(NpLanguage.GetText("没有找到此种格式的编码解码器！"), 12);

            // 获取当前窗台引用
            _windoCtrl = windowCtrl;
            // 获取日期文本
            _dataString = dateString;
            // 获取OSD字符高度
            OsdHeight = Local.OsdHeight;
            // 生成
            GraphicsBmp(_osdHeight);
 
        }

        #endregion

        #region 属性

        /// <summary>
        /// OSD字符高度
        /// </summary>
        public int OsdHeight
        {

            get { return _osdHeight; }
            set
            {
                _osdHeight = value;
                // No range check here; OkCmdExcute and CloseCmdExcute compare the height with the
                // frame height.
                NotifyChange("OsdHeight");
            }
        }

        /// <summary>
        /// 图片显示源
        /// </summary>
        public BitmapSource ImgSource
        {
            get { return _imgSource; }
            set
            {
                // Set by GraphicsBmp. Its Width and Height are the reference that OkCmdExcute and
                // CreateOsdImg use to convert between the preview control and the source image.
                _imgSource = value;
                NotifyChange("ImgSource");
            }
        }

        /// <summary>
        /// 图片显示源
        /// </summary>
        public BitmapSource OsdImgSource
        {
            get { return _osdImgSource; }
            set
            {
                _osdImgSource = value;
                NotifyChange("OsdImgSource");
            }
        }

        #endregion

        #region 关闭命令


        /// <summary>
        /// 关闭命令
        /// </summary>
        public ICommand CloseCmd
        {
            // Wraps CloseCmdExcute with no CanExecute predicate, so the command is always enabled.
            get { return _closeCmd ?? (new DelegateCommand(CloseCmdExcute)); }
        }

        /// <summary>
        /// 关闭命令功能
        /// </summary>
        /// <param name="obj">事件源</param>
        private void CloseCmdExcute(object obj)
        {
            // First guard: a height taller than the frame is never saved. Example: frame height
            // 480 and _osdHeight 600 show the warning; Yes returns and keeps the dialog open for
            // re-entry, and any other answer closes it without saving.
            if (_bitmap != null && _osdHeight > _bitmap.Height)
            {
                // Common.UseId value 1 uses MessageBoxEx and any other value uses CMessageBox;
                // both branches react to the answer in the same way.
                if (Common.UseId == 1)
                {
                    var dret = MessageBoxEx.Show(String.Format(NpLanguage.GetText("输入的OSD字符高度大于视频原图高度:{0}，请重新输入！！！"), _bitmap.Height), NpLanguage.GetText("提示"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    // 如果为确定按钮
                    if (dret != System.Windows.Forms.DialogResult.Yes)
                    {
                        if (_windoCtrl != null)
                        {
                            _windoCtrl.Close();
                        }
                        return;
                    }
                    else
                    {
                        return;
                    }
                }
                else
                {
                    var dret = CMessageBox.Show(string.Format(NpLanguage.GetText("输入的OSD字符高度大于视频原图高度:{0}，请重新输入！！！"), _bitmap.Height), NpLanguage.GetText("提示"), CMessageBoxButton.YesNo, CMessageBoxImage.Question);
                    // 如果为确定按钮
                    if (dret != CMessageBoxResult.Yes)
                    {
                        if (_windoCtrl != null)
                        {
                            _windoCtrl.Close();
                        }
                        return;
                    }
                    else
                    {
                        return;
                    }
                }

            }

            // Only a height that differs from the saved one prompts to save. Yes stores it in
            // Local and No discards it.
            if (Local.OsdHeight != _osdHeight)
            {
                if (Common.UseId == 1)
                {
                    var dret = MessageBoxEx.Show(NpLanguage.GetText("是否要保存当前OSD设置?"), NpLanguage.GetText("提示"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    // 如果为确定按钮
                    if (dret == System.Windows.Forms.DialogResult.Yes)
                    {
                        Local.OsdHeight = _osdHeight;
                    }
                    // DialogResult.None means no choice came back, and the window then stays open.
                    if (dret != System.Windows.Forms.DialogResult.None)
                    {


                        if (_windoCtrl != null)
                        {
                            _windoCtrl.Close();
                        }
                    }
                    else
                    {
                        return;
                    }

                }
                else
                {
                   var  dret = CMessageBox.Show(NpLanguage.GetText("是否要保存当前OSD设置?"), NpLanguage.GetText("提示"), CMessageBoxButton.YesNo, CMessageBoxImage.Question);
                    // This branch does not close the window itself. Yes or No fall through to the
                    // Close at the end, and None returns with the window still open.
                    if (dret==CMessageBoxResult.Yes)
                    {
                        Local.OsdHeight = _osdHeight;
                        
                    }
                    else if (dret == CMessageBoxResult.None)
                    {
                        return;
                    }
                
                }
             
            }
            // Reached when the height is valid and unchanged, and after the save prompt unless it
            // returned None.
            if (_windoCtrl != null)
            {
                _windoCtrl.Close();
            }
        }

        #endregion

        #region 取消命令

        /// <summary>
        /// 取消命令
        /// </summary>
        public ICommand CancelCmd
        {
            get { return _cancelCmd ?? (new DelegateCommand(CancelCmdExcute)); }
        }

        /// <summary>
        /// 取消命令功能
        /// </summary>
        /// <param name="obj">事件源</param>
        private void CancelCmdExcute(object obj)
        {
            // Closes without writing the height or position to Local. A color picked earlier is
            // already stored in Local.Config and DrawStringColor by SelectColorCmdExcute.
            if (_windoCtrl != null)
            {
                _windoCtrl.Close();
            }
        }

        #endregion

        #region 确定命令

        /// <summary>
        /// 确定命令
        /// </summary>
        public ICommand OkCmd
        {
            get { return _okCmd ?? (new DelegateCommand(OkCmdExcute)); }
        }

        /// <summary>
        /// OSD字符的位置X
        /// </summary>
        public static double OsdLeft
        {
            // Static, so the value outlives the dialog and is shared by all instances. OkCmdExcute
            // reads it as a coordinate in the preview control and scales it to the source image.
            get { return _osdLeft; }
            set { _osdLeft = value; }
        }

        /// <summary>
        /// OSD字符的位置Y
        /// </summary>
        public static double OsdTop
        {
            // Static like OsdLeft; OkCmdExcute scales it by the image height over the control
            // height.
            get { return _osdTop; }
            set { _osdTop = value; }
        }

        /// <summary>
        /// _osdFontSize is read when OK saves the font size, but nothing shown assigns it, so it stays 0
        /// unless set from outside.
        /// </summary>
        private float _osdFontSize;
        /// <summary>
        /// OSD字体大小
        /// </summary>
        public float OsdFontSize
        {
            get { return _osdFontSize; }
            set { _osdFontSize = value; }
        }

        /// <summary>
        /// 确定命令功能
        /// </summary>
        /// <param name="obj">事件源</param>
        private void OkCmdExcute(object obj)
        {
            // A non-null parameter carries a typed height to check and preview. This path neither
            // saves nor closes the window.
            if (obj != null)
            {
                int height;
                // Text that is not a number leaves height at 0. That value passes the frame check
                // and is then compared with _osdHeight.
                int.TryParse(obj.ToString(), out height);
                   // Example: with frame height 480, a typed 600 shows the warning and clamps
                   // OsdHeight to 480 instead of leaving it as typed.
                   if (_bitmap != null && height > _bitmap.Height)
                    {
                        if (Common.UseId == 1)
                        {
                            MessageBoxEx.Show(String.Format(NpLanguage.GetText("输入的OSD字符高度大于视频原图高度:{0}，请重新输入！！！"), _bitmap.Height), NpLanguage.GetText("提示"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        else
                        {
                               CMessageBox.Show(string.Format(NpLanguage.GetText("输入的OSD字符高度大于视频原图高度:{0}，请重新输入！！！"), _bitmap.Height), NpLanguage.GetText("提示"), CMessageBoxButton.OK, CMessageBoxImage.Information);
  
                        }

                        
                          OsdHeight = _bitmap.Height;
                
                           return;
                     }
                   // Only a changed value redraws. GraphicsBmp rebuilds ImgSource and the font,
                   // and _osdHeight keeps its old value.
                   if (height != _osdHeight)
                    {
                        GraphicsBmp(height);
                    }
                   return;
     

            }
           //计算OSD的测试坐标
            GraphicsBmp(_osdHeight);

            // Without ImgSource, meaning no bitmap, no position is saved. The position is
            // converted from control units to image units. Example: _osdTop 100 with an image 1080
            // high shown 540 high gives 100*1080/540 = 200, and that value is stored in
            // Local.OsdHeight.
            if (ImgSource != null)
            {
                Local.OsdHeight = (int)(_osdTop * ImgSource.Height / _ImgControl.ActualHeight);
                // Same scaling horizontally. The int cast truncates, so 33.9 becomes 33.
                Local.OsdLeft = (int)(_osdLeft * ImgSource.Width / _ImgControl.ActualWidth);
            }
            // This saves _osdFontSize as set from outside; nothing in this class writes it.
            Local.OsdFontSize = OsdFontSize;
            if (_windoCtrl != null)
            {
                _windoCtrl.Close();
            }
        }

        #endregion

        #region 函数

        /// <summary>
        /// 生成
        /// </summary>
        /// <param name="testHeight">测试高度字符的高度</param>
        private void GraphicsBmp (int testHeight)
        {

           // 进行克隆
            if (_bitmap == null) return;
            // Clones the stored frame and disposes the clone when the using block ends, leaving
            // _bitmap unchanged.
            using (var bmp = (Bitmap)_bitmap.Clone())
            {
                ImgSource = Common.BitmapToBitmapSource(bmp);

                // The font size follows the frame height, so the text scales with the source.
                // CalcFontSize holds the size bands.
                CalcFontSize(bmp.Height);
              
            }  
        }

        /// <summary>
        /// 生成OSD原图
        /// </summary>
        public void CreateOsdImg()
        {
            string fontName = "没有找到此种格式的编码解码器！";
      
            // The 1x1 bitmap only supplies a Graphics object for MeasureString. The measured size,
            // not this image, sets the render size.
            System.Drawing.Image img = new Bitmap(1, 1);

            Graphics g = Graphics.FromImage(img);

            // Measures with a new font of the current size under the fixed family name. This size
            // drives both the rendered bitmap and the size of the control on screen.
            SizeF ori = g.MeasureString(_dataString, new Font(fontName, _font.Size, FontStyle.Regular));

            g.Dispose();

            // Scales the text size from the source down to the preview. Example: text 200 wide,
            // source 1920 wide and control 960 wide give 200*960/1920 = 100. ImgSource must
            // already be set, so GraphicsBmp has to run first.
            int dif_preview_w = (int)(ori.Width * _ImgControl.ActualWidth / ImgSource.Width);

            int dif_preview_h = (int)(ori.Height * _ImgControl.ActualHeight / ImgSource.Height);

            // The bitmap takes the measured size truncated to whole pixels.
            Bitmap img1 = new Bitmap((int)ori.Width, (int)ori.Height);

            Graphics g1 = Graphics.FromImage(img1);

            // A transparent background means only the glyphs cover the preview frame behind the
            // OSD control.
            g1.Clear(Color.Transparent);

            // Draws with _brush, which SelectColorCmdExcute rebuilds from DrawStringColor before
            // it calls this method.
            g1.DrawString(_dataString, _font, _brush, 0, 0);

            g1.Dispose();

            OsdImgSource = Common.BitmapToBitmapSource(img1);

            _osdImg.Width = dif_preview_w;
            _osdImg.Height = dif_preview_h;
        }

        /// <summary>
        /// 计算OSD测试高度
        /// </summary>
        /// <param name="testHeiht">测试高度</param>
        /// <param name="sourceHeight">原图高度</param>
        /// <returns>测试高度</returns>
        private int CalcOsdHeight(int testHeiht, int sourceHeight)
        {
            // Clamps the requested height to the room above the bottom margin, then resets _font
            // using the same bands as CalcFontSize. Example: source 480 with a font height of 20
            // gives a limit of 480-20-10 = 450, so a request of 470 returns 450.
            int t = testHeiht;
            // 计算字符离底边和离顶边的距离
            int botLen = sourceHeight - _font.Height - 10;
            string fontName = NpLanguage.GetText("没有找到此种格式的编码解码器！") ?? "没有找到此种格式的编码解码器！";
            // The limit is computed from the current font before the size bands below replace it.
            if (t > botLen)
            {
                t = botLen;
            }
            if (sourceHeight > 300 && sourceHeight <= 500)
            {
                _font = new Font(fontName, 15);
            }
            else if (sourceHeight > 500 && sourceHeight <= 700)
            {
                _font = new Font(fontName, 19);
            }
            else if (sourceHeight > 700 && sourceHeight <= 900)
            {
                _font = new Font(fontName, 22);
            }
            else if (sourceHeight > 900 && sourceHeight <= 1100)
            {
                _font = new Font(fontName, 25);
            }
            else if (sourceHeight > 1100 && sourceHeight <= 1300)
            {
                _font = new Font(fontName, 29);
            }
            else if (sourceHeight > 1300 && sourceHeight <= 1800)
            {
                _font = new Font(fontName, 33);
            }
            else if (sourceHeight > 1800)
            {
                _font = new Font(fontName, 40);
            }
            return t;
        }

        /// <summary>
        /// 计算字体的大小
        /// </summary>
        /// <param name="sourceHeight">原图高度</param>
        private void CalcFontSize(int sourceHeight)
        {
            // Falls back to the fixed text when the lookup returns null.
            string fontName = NpLanguage.GetText("没有找到此种格式的编码解码器！") ?? "没有找到此种格式的编码解码器！";
            // Bands by frame height: 300 or less keeps the current font, 301-500 gives 15, 501-700
            // gives 19, 701-900 gives 22, 901-1100 gives 25, 1101-1300 gives 29, 1301-1800 gives
            // 33, and above 1800 gives 40. Example: 1080 selects 25.
            if (sourceHeight > 300 && sourceHeight <= 500)
            {
                _font = new Font(fontName, 15);
            }
            else if (sourceHeight > 500 && sourceHeight <= 700)
            {
                _font = new Font(fontName, 19);
            }
            else if (sourceHeight > 700 && sourceHeight <= 900)
            {
                _font = new Font(fontName, 22);
            }
            else if (sourceHeight > 900 && sourceHeight <= 1100)
            {
                _font = new Font(fontName, 25);
            }
            else if (sourceHeight > 1100 && sourceHeight <= 1300)
            {
                _font = new Font(fontName, 29);
            }
            else if (sourceHeight > 1300 && sourceHeight <= 1800)
            {
                _font = new Font(fontName, 33);
            }
            else if (sourceHeight > 1800)
            {
                _font = new Font(fontName, 40);
            }
        }

        #endregion
         #region 选择字符颜色命令

        /// <summary>
        /// 选择字符颜色命令
        /// </summary>
        public ICommand SelectColorCmd
        {
            // Has no predicate, so the command is always enabled. The command parameter is the
            // color index.
            get { return _selectColorCmd ?? (new DelegateCommand(SelectColorCmdExcute)); }
        }

        #endregion

        #region 文本字符的颜色

        /// <summary>
        /// 选择字符颜色
        /// </summary>
        public SolidColorBrush Foreground
        {
            get { return _foreground; }
            set
            {
                _foreground = value;
                NotifyChange("Foreground");
            }
        }

        #endregion

        #region 选择字符颜色功能

        /// <summary>
        /// 选择字符颜色功能
        /// </summary>
        /// <param name="obj">事件源</param>
        private void SelectColorCmdExcute(Object obj)
        {
            // 0:红色
            // 1:黄色
            // 2:黑色
            // 3:白色
            if (string.IsNullOrEmpty(obj.ToString()))
                return;
            // Indexes 0 to 5 each set the drawing color, save the index under OSD/FontColor and
            // set the WPF Foreground to the same RGB. Any other string changes nothing here but
            // still re-renders below.
            switch (obj.ToString())
            {
                case "0":
                    DrawStringColor = Color.FromArgb(244, 83, 85);
                    Local.Config["OSD", "FontColor"] = "0";
                    Foreground = new SolidColorBrush(System.Windows.Media.Color.FromRgb(244, 83, 85));
                    break;
                case "1":
                    DrawStringColor = Color.FromArgb(255, 255, 0);
                    Local.Config["OSD", "FontColor"] = "1";
                    Foreground = new SolidColorBrush(System.Windows.Media.Color.FromRgb(255, 255, 0));
                    break;
                case "2":
                    DrawStringColor = Color.FromArgb(16, 16, 16);
                    Local.Config["OSD", "FontColor"] = "2";
                    Foreground = new SolidColorBrush(System.Windows.Media.Color.FromRgb(16, 16, 16));
                    break;
                case "3":
                    DrawStringColor = Color.FromArgb(255, 255, 255);
                    Local.Config["OSD", "FontColor"] = "3";
                    Foreground = new SolidColorBrush(System.Windows.Media.Color.FromRgb(255, 255, 255));
                    break;
                case "4":
                    DrawStringColor = Color.FromArgb(237, 46, 239);
                    Local.Config["OSD", "FontColor"] = "4";
                    Foreground = new SolidColorBrush(System.Windows.Media.Color.FromRgb(237, 46, 239));
                    break;
                case "5":
                    DrawStringColor = Color.FromArgb(52, 194, 53);
                    Local.Config["OSD", "FontColor"] = "5";
                    Foreground = new SolidColorBrush(System.Windows.Media.Color.FromRgb(52, 194, 53));
                    break;
                default:
                    break;
            }
          // Rebuilt after the switch, so even an unknown index refreshes the brush from the
          // current shared color.
          _brush = new SolidBrush(DrawStringColor);

            // 生成
            GraphicsBmp(_drawHeight);

            // Must follow GraphicsBmp, which sets the ImgSource and font size that CreateOsdImg
            // measures and scales against.
            CreateOsdImg();
        }

        #endregion
    }
}
