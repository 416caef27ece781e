/*
 * Draws time-stamp and shape annotations onto video frames as an encoder stage, moving each shape
 * smoothly between key marks. Setting Collection sorts the collection's pieces and, through
 * InitData, turns the first usable pair of marks for each shape type (rectangle, ellipse, arrow
 * line, mosaic) into video-pixel MarkInfo values plus per-frame step sizes in an ObjectFeature;
 * text marks are all paired up front into _textInfos. PreEncoderFrame hands each frame to
 * ProgressFrame, which draws the start mark, an interpolated shape or the end mark according to
 * the frame number. On reaching an end mark's frame it searches the pieces again so the old end
 * becomes the next start. The control size and video size must be set before Collection, because
 * the pair search scales mark coordinates with them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.Runtime.InteropServices;
using Soft.Core;
using Soft.Drawings;
using Soft.VideoBase;
using Color = System.Drawing.Color;
using Point = System.Drawing.Point;
using Rectangle = System.Drawing.Rectangle;
using System.Drawing.Drawing2D;

namespace VideoEditCommon
{
    /// <summary>
    /// Each shape type has one active start/end pair at a time, kept in a trio of fields (start
    /// mark, end mark, feature); drawing for a type happens only while both of its marks are
    /// non-null.
    /// </summary>
    public class VideoMarkFrameEncoder : FrameEncoder
    {
        /// <summary>
        /// Wall-clock time of frame 0; GetTimeString adds elapsed whole seconds to it.
        /// </summary>
        private readonly DateTime _dateStart;
        /// <summary>
        /// Frames per second used for the time stamp; GetTimeString replaces any value of 0 or less
        /// with 25 and keeps that replacement.
        /// </summary>
        private float _frate;

        /// <summary>
        /// Rectangle pair in video pixels; GetFeature derives _objFeatureRect from it, and
        /// ProgressFrame steps between the two marks frame by frame.
        /// </summary>
        private MarkInfo _stratMarkRectang;
        private MarkInfo _endMarkRectang;
        private ObjectFeature _objFeatureRect;

        private MarkInfo _stratMarkEllip;
        private MarkInfo _endMarkEllip;
        private ObjectFeature _objFeatureEllip;

        /// <summary>
        /// Arrow-line marks use ArrowPoints[0] as the line start and ArrowPoints[1] as the arrow
        /// head, not Rect.
        /// </summary>
        private MarkInfo _startMarkArrowLine;
        private MarkInfo _endMarkArrowLine;
        private ObjectFeature _objFeatureArrowLine;

        /// <summary>
        /// Mosaic marks use the same interpolated rectangle as the rectangle marks, but pixelate
        /// the area instead of outlining it.
        /// </summary>
        private MarkInfo _stratMarkMosaic;
        private MarkInfo _endMarkMosaic;
        private ObjectFeature _objFeatureMosaic;

        /// <summary>
        /// Filled by GetSuitabelTextMark; nothing in this class removes entries, and ProgressFrame
        /// tests every entry on each frame.
        /// </summary>
        private readonly List<MarkTextInfo> _textInfos = new List<MarkTextInfo>();

        private int _controlWidth; //标记数据记录的控件宽度（用于标记帧数据的计算）
        private int _controlHeight; //标记数据记录的控件高度（用于标记帧数据的计算）
        private int _mosaicVal = 5; //马赛克效果中矩形的边长
        private FrameMarkCollection _fmCollection; //标记记录
        private readonly int _progress; //水印进度
        private int _videoWidth = 352; //视频宽度
        private int _videoHeight = 288; //视频高度
        private RenderParams _renderParams; //效果参数

        /// <summary>
        ///     构造函数。
        /// </summary>
        /// <param name="date"></param>
        public VideoMarkFrameEncoder(DateTime date)
        {
            // Later frames are timed from this value, so it should be the time of the video's
            // first frame.
            _dateStart = date;
            // Assigning the readonly _brush here replaces the black brush from its field
            // initializer, so the time stamp is drawn in Local.DrawStringColor.
            _brush = new SolidBrush(Local.DrawStringColor);
        }

        /// <summary>
        /// Divisor for every vertical control-to-video scaling in ChangeStruct and
        /// ChangeToSuitabelRect; it must be set, and be non-zero, before Collection.
        /// </summary>
        public int ControlHeight
        {
            get => _controlHeight;
            set => _controlHeight = value;
        }

        /// <summary>
        /// Divisor for horizontal scaling and for the font scale in GetFont; like ControlHeight it
        /// has to be set before Collection triggers InitData.
        /// </summary>
        public int ControlWidth
        {
            get => _controlWidth;
            set => _controlWidth = value;
        }

        public FrameMarkCollection Collection
        {
            get => _fmCollection;
            set
            {
                _fmCollection = value;
                if (_fmCollection != null)
                {
                    // Pieces are sorted with FramePieceCompare before InitData, because the pair
                    // searches walk FPiece by index and take the first piece that yields a usable
                    // pair.
                    _fmCollection.FPiece.Sort(new FramePieceCompare());
                    // InitData reads the control and video sizes, so assigning Collection before
                    // those sizes are set scales every mark with the wrong factors.
                    InitData();
                }
            }
        }

        public RenderParams RenderParams
        {
            get => _renderParams;
            set => _renderParams = value;
        }

        public int VideoWidth
        {
            get => _videoWidth;
            set => _videoWidth = value;
        }

        public int VideoHeight
        {
            get => _videoHeight;
            set => _videoHeight = value;
        }

        /// <summary>
        ///     设置的帧率
        /// </summary>
        public float Frate
        {
            get => _frate;
            set => _frate = value;
        }

        /// <summary>
        ///     进度。
        /// </summary>
        /// <returns></returns>
        public new int GetProgress()
        {
            return _progress;
        }

        /// <summary>
        ///     画椭圆。
        /// </summary>
        /// <param name="frame">画椭圆的帧图像</param>
        /// <param name="rec">椭圆矩形</param>
        /// <param name="pClo">笔刷颜色</param>
        private void DrawEllipse(Bitmap frame, Rectangle rec, Color pClo)
        {
            // The pen width comes from the collection, so every outline shape shares one line
            // width whatever size the frame is.
            var pen = new Pen(new SolidBrush(pClo), _fmCollection.LineWidth);
            var g = Graphics.FromImage(frame);
            g.DrawEllipse(pen, rec);

            g.Dispose();
        }

        /// <summary>
        ///     画椭圆。
        /// </summary>
        /// <param name="frame">画椭圆的帧图像</param>
        /// <param name="rec">椭圆矩形</param>
        /// <param name="pClo">笔刷颜色</param>
        private void DrawEllipse(Bitmap frame, RectangleF rec, Color pClo)
        {
            var pen = new Pen(new SolidBrush(pClo), _fmCollection.LineWidth);
            var g = Graphics.FromImage(frame);
            g.DrawEllipse(pen, rec);

            g.Dispose();
        }

        /// <summary>
        ///     画矩形。
        /// </summary>
        /// <param name="frame">画矩形的帧图像</param>
        /// <param name="rec">矩形</param>
        /// <param name="pClo">笔刷颜色</param>
        private void DrawRectang(Bitmap frame, Rectangle rec, Color pClo)
        {
            var pen = new Pen(new SolidBrush(pClo), _fmCollection.LineWidth);
            var g = Graphics.FromImage(frame);
            g.DrawRectangle(pen, rec);

            g.Dispose();
        }

        /// <summary>
        ///     画矩形。
        /// </summary>
        /// <param name="frame">画矩形的帧图像</param>
        /// <param name="rec">矩形</param>
        /// <param name="pClo">笔刷颜色</param>
        private void DrawRectang(Bitmap frame, RectangleF rec, Color pClo)
        {
            // Graphics.DrawRectangle takes the float coordinates one by one, keeping sub-pixel
            // positions from the scaled start and end marks.
            var pen = new Pen(new SolidBrush(pClo), _fmCollection.LineWidth);
            var g = Graphics.FromImage(frame);
            g.DrawRectangle(pen, rec.X, rec.Y, rec.Width, rec.Height);

            g.Dispose();
        }

        private int _osdHeight = 30;
        private int _osdLeft = 30;

        /// <summary>
        ///     时间水印离底端有点距离高度（默认高度30）
        /// </summary>
        public int OsdHeight
        {
            get => _osdHeight;
            set => _osdHeight = value;
        }

        /// <summary>
        ///     时间水印离左端有点距离（默认值30）
        /// </summary>
        public int OsdLeft
        {
            get => _osdLeft;
            set => _osdLeft = value;
        }

        /// <summary>
        ///     根据视频高度计算字体大小
        /// </summary>
        /// <param name="font"></param>
        /// <param name="height"></param>
        private void CalcFontSize(ref Font font, int height)
        {
            // The font name is looked up by text key; an empty result falls back to the font named
            // on the next line.
            var fontName = NpLanguage.GetText("Common_Style_Common_FontName");
            if (string.IsNullOrEmpty(fontName)) fontName = @"微软雅黑";

            // The font size steps up with the video height. Heights of 300 or less keep the
            // 12-point default. One font is made per call.
            if (height <= 300)
            {
                font = new Font(fontName, 12);
                return;
            }

            if (height > 300 && height <= 500)
            {
                font = new Font(fontName, 15);
                return;
            }

            if (height > 500 && height <= 700)
            {
                font = new Font(fontName, 19);
                return;
            }

            if (height > 700 && height <= 900)
            {
                font = new Font(fontName, 22);
                return;
            }

            if (height > 900 && height <= 1100)
            {
                font = new Font(fontName, 25);
                return;
            }

            if (height > 1100 && height <= 1300)
            {
                font = new Font(fontName, 29);
                return;
            }

            if (height > 1300 && height <= 1800)
            {
                font = new Font(fontName, 33);
                return;
            }

            // Example: a 288-line video gets 12 pt, 720 lines gets 22 pt, 1080 lines gets 25 pt
            // and 2160 lines gets 40 pt.
            if (height > 1800) font = new Font(fontName, 40);
        }

        private Font _font;

        /// <summary>
        ///     加入视频水印时间。
        /// </summary>
        /// <param name="frame"></param>
        /// <param name="frameNum"></param>
        private void DrawTimeString(Bitmap frame, int frameNum)
        {
            // Anti-aliasing smooths the glyph edges of the time stamp drawn into the frame.
            var g = Graphics.FromImage(frame);
            g.SmoothingMode = SmoothingMode.AntiAlias;

            // The font is made again for each frame; the last frame's one is released.
            var lastFont = _font;
            // The size is chosen from _videoHeight, not from the bitmap's own height, so
            // VideoHeight must match the frames being encoded.
            CalcFontSize(ref _font, _videoHeight);
            if (lastFont != null) lastFont.Dispose();

            // If the vertical offset would put the text at or below the bottom edge, the text is
            // moved up so the font's height plus 10 pixels fits. For example, OsdHeight 300 on a
            // 288-line video becomes 288 minus the font height minus 10. The field keeps the
            // corrected value for later frames.
            if (_osdHeight >= _videoHeight) _osdHeight = _videoHeight - _font.Height - 10;

            var time = GetTimeString(frameNum);
            // Measured with the fixed font name and the chosen point size, giving the width used
            // in the right-edge test below.
            var sizef = MeasureTextSize(time, _font.Size);

            // A stamp that would reach the right edge is shifted left to end 2 pixels inside it.
            // For example, OsdLeft 30 with a 340-pixel-wide text on a 352-pixel video becomes 352
            // − 340 − 2 = 10, and that value persists.
            if (_osdLeft + sizef.Width >= _videoWidth) _osdLeft = (int)(_videoWidth - sizef.Width) - 2;

            g.DrawString(time, _font, _brush, _osdLeft, _osdHeight);
            g.Dispose();
        }

        /// <summary>
        ///     测量文字尺寸
        /// </summary>
        /// <param name="text"></param>
        /// <param name="fontSize"></param>
        /// <returns></returns>
        private SizeF MeasureTextSize(string text, double fontSize)
        {
            var fontName = @"微软雅黑";
            // A 1×1 bitmap only supplies a Graphics to measure with; all three objects are
            // disposed when the using blocks end.
            using (var bmp = new Bitmap(1, 1))
            using (var g = Graphics.FromImage(bmp))
            using (var font = new Font(fontName, (float)fontSize, FontStyle.Regular))
            {
                return g.MeasureString(text, font);
            }
        }

        /// <summary>
        ///     获取时间字符串。
        /// </summary>
        /// <param name="frameNum"></param>
        /// <returns></returns>
        private string GetTimeString(int frameNum)
        {
            // A missing or invalid rate falls back to 25 so the division never divides by zero.
            if (_frate <= 0) _frate = 25;

            // Whole seconds elapsed at the real rate: at 25 fps frames 0 to 24 give 0 s and frame 25
            // gives 1 s; at 29.97 fps frame 1798 gives 59 s.
            var seconds = (int)(frameNum / _frate);

            // DateTime is a value type, so AddSeconds returns a new value and _dateStart stays
            // unchanged. For example, frame 1500 at 25 fps gives 60 s, one minute after the start.
            var date = _dateStart;
            date = date.AddSeconds(seconds);

            // The format puts two spaces between the date and the 24-hour time.
            return date.ToString("yyyy/MM/dd  HH:mm:ss");
        }

        /// <summary>
        /// Replaced in the constructor; the black colour here is never used for drawing.
        /// </summary>
        private readonly Brush _brush = new SolidBrush(Color.FromArgb(255, 0, 0, 0));

        /// <summary>
        ///     调整帽子工具（设置笔工具有个帽风格的属性）到图像上的感觉
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private float AdjustCap(float value)
        {
            // Math.Abs(...) <= 0 is true only for an exact match, so the cap size is 3.5 for
            // widths of exactly 1 or 6, 4 for exactly 3, and 3 for any other width, including 2 or
            // 1.5.
            if (Math.Abs(value - 1f) <= 0 || Math.Abs(value - 6) <= 0) return 3.5f;

            if (Math.Abs(value - 3f) <= 0) return 4f;

            return 3f;
        }

        /// <summary>
        ///     画带箭头直线。
        /// </summary>
        /// <param name="frame">画直线的帧图像</param>
        /// <param name="p">画笔</param>
        /// <param name="pointStart">起始点</param>
        /// <param name="pointEnd">结束点</param>
        private void DrawArrowLine(Bitmap frame, Pen p, Point pointStart, Point pointEnd)
        {
            var g = Graphics.FromImage(frame);

            // This overload changes the caller's pen: its dash style and end cap stay set after
            // the call.
            p.DashStyle = DashStyle.Solid;
            var d = AdjustCap(p.Width);
            // The last argument fills the arrow head; width and height are both the size chosen by
            // AdjustCap.
            p.CustomEndCap = new AdjustableArrowCap(d, d, true);

            g.DrawLine(p, pointStart, pointEnd);

            g.Dispose();
        }

        /// <summary>
        ///     画带箭头直线。
        /// </summary>
        /// <param name="frame">画直线的帧图像</param>
        /// <param name="pCol">颜色</param>
        /// <param name="pointStart">起始点</param>
        /// <param name="pointEnd">结束点</param>
        private void DrawArrowLine(Bitmap frame, Color pCol, PointF pointStart, PointF pointEnd)
        {
            // Builds its own pen from the collection's line width, so the arrow head size follows
            // that width through AdjustCap.
            var p = new Pen(new SolidBrush(pCol), _fmCollection.LineWidth);
            var g = Graphics.FromImage(frame);

            p.DashStyle = DashStyle.Solid;
            var d = AdjustCap(p.Width);
            p.CustomEndCap = new AdjustableArrowCap(d, d, true);

            g.DrawLine(p, pointStart, pointEnd);

            g.Dispose();
        }

        /// <summary>
        ///     马赛克效果（使用点）
        /// </summary>
        private unsafe Bitmap KiMosaic(Bitmap b, int val)
        {
            // Pixelates the bitmap in place and returns the same object, so each val×val block
            // takes the colour of its top-left pixel.
            var w = b.Width;
            var h = b.Height;

            var r = 0;
            var g = 0;
            var bb = 0;


            // The locked pixels are written through a raw pointer, so UnlockBits must run before
            // the bitmap is used again.
            var bmpDate = b.LockBits(new Rectangle(0, 0, w, h),
                System.Drawing.Imaging.ImageLockMode.ReadWrite, b.PixelFormat);

            // Bytes per pixel: 4 for the two 32-bit ARGB formats and 3 for any other format. A
            // default new Bitmap(w, h) is 32-bit ARGB, so the copies made by DrawMosaic use 4.
            var pixelsize = 3;
            if (b.PixelFormat == System.Drawing.Imaging.PixelFormat.Format32bppArgb ||
                b.PixelFormat == System.Drawing.Imaging.PixelFormat.Format32bppPArgb)
                pixelsize = 4;

            var p = (byte*)bmpDate.Scan0.ToPointer();

            for (var y = 0; y < h; y++)
            {
                for (var x = 0; x < w; x++)
                {
                    // On sample rows (y a multiple of val) the pixel where x is a multiple of val
                    // is read into r, g, bb, and the following pixels in that row are overwritten
                    // with it. With val = 5, pixels 1–4 take pixel 0's colour and pixels 6–9 take
                    // pixel 5's.
                    if (y % val == 0)
                    {
                        if (x % val == 0)
                        {
                            // Bytes are read in memory order blue, green, red; on 32-bit formats
                            // the fourth (alpha) byte is neither read nor written.
                            r = p[2];
                            g = p[1];
                            bb = *p;
                        }
                        else
                        {
                            *p = (byte)bb;
                            p[1] = (byte)g;
                            p[2] = (byte)r;
                        }
                    }
                    else
                    {
                        // Rows between sample rows copy the pixel directly above, which has
                        // already been copied, so a whole block repeats its sample row. For
                        // example, with val 5, row 3 copies row 2, and so back to row 0.
                        var pre = p - bmpDate.Stride;
                        *p = *pre;
                        p[1] = pre[1];
                        p[2] = pre[2];
                    }

                    p += pixelsize;
                }

                // Skips the padding at the end of each row, since Stride can be larger than w ×
                // pixelsize.
                p += bmpDate.Stride - w * pixelsize;
            }

            b.UnlockBits(bmpDate);

            return b;
        }

        /// <summary>
        ///     画马赛克
        /// </summary>
        /// <param name="frame"></param>
        /// <param name="rec"></param>
        /// <param name="pCol"></param>
        private void DrawMosaic(Bitmap frame, Rectangle rec, Color pCol)
        {
            var pen = new Pen(new SolidBrush(pCol), _fmCollection.LineWidth);
            // A rectangle with zero or negative width or height is skipped, which also covers
            // interpolated shapes that have shrunk to nothing.
            if (rec.Width <= 0 || rec.Height <= 0) return;

            var g = Graphics.FromImage(frame);
            // The selected area is copied at 1:1 into a bitmap of its own size, because source and
            // destination rectangles have the same size.
            var b = new Bitmap(rec.Width, rec.Height);
            var bmpGraph = Graphics.FromImage(b);
            bmpGraph.InterpolationMode = InterpolationMode.High;
            bmpGraph.SmoothingMode = SmoothingMode.HighQuality;
            bmpGraph.Clear(Color.Transparent);

            bmpGraph.DrawImage(frame, new Rectangle(0, 0, rec.Width, rec.Height),
                rec, GraphicsUnit.Pixel);
            bmpGraph.Dispose();

            // Block size grows with frame width: 12 at 3000 pixels or more, 10 from 1920, 8 from
            // 1280. Narrower frames leave the field unchanged, so they use 5 or whatever an
            // earlier wider frame set.
            if (frame.Width >= 3000)
                _mosaicVal = 12;
            else if (frame.Width >= 1920)
                _mosaicVal = 10;
            else if (frame.Width >= 1280)
                _mosaicVal = 8;

            // KiMosaic returns the same bitmap it was given, so ms and b are the same object.
            var ms = KiMosaic(b, _mosaicVal);
            // Drawing the pixelated copy back into the same rectangle covers the original pixels
            // of the frame.
            g.DrawImage(ms, rec);

            g.Dispose();
            b.Dispose();
            ms.Dispose();
        }

        /// <summary>
        ///     画马赛克
        /// </summary>
        /// <param name="frame"></param>
        /// <param name="rec"></param>
        /// <param name="pCol"></param>
        private void DrawMosaic(Bitmap frame, RectangleF rec, Color pCol)
        {
            var pen = new Pen(new SolidBrush(pCol), _fmCollection.LineWidth);
            if (rec.Width <= 0 || rec.Height <= 0) return;

            var g = Graphics.FromImage(frame);
            // The float size is truncated to whole pixels, and the source rectangle below keeps
            // its float position.
            var b = new Bitmap((int)rec.Width, (int)rec.Height);
            var bmpGraph = Graphics.FromImage(b);
            bmpGraph.InterpolationMode = InterpolationMode.High;
            bmpGraph.SmoothingMode = SmoothingMode.HighQuality;
            bmpGraph.Clear(Color.Transparent);

            bmpGraph.DrawImage(frame, new Rectangle(0, 0, (int)rec.Width, (int)rec.Height), rec, GraphicsUnit.Pixel);
            bmpGraph.Dispose();

            if (frame.Width >= 3000)
                _mosaicVal = 12;
            else if (frame.Width >= 1920)
                _mosaicVal = 10;
            else if (frame.Width >= 1280)
                _mosaicVal = 8;

            var ms = KiMosaic(b, _mosaicVal);
            g.DrawImage(ms, rec);

            g.Dispose();
            b.Dispose();
            ms.Dispose();
        }

        /// <summary>
        ///     根据开始和结束的标记获取数据
        /// </summary>
        /// <param name="startMark"></param>
        /// <param name="endMark"></param>
        /// <returns></returns>
        private ObjectFeature GetFeature(MarkInfo startMark, MarkInfo endMark)
        {
            var rectStart = startMark.Rect;
            var rectEnd = endMark.Rect;
            // num is always positive here: GetSuitableMarkFromPiece only accepts an end mark whose
            // frame is later than the start's.
            var num = endMark.FrameNum - startMark.FrameNum;
            // Each increment is the per-frame change for linear interpolation. For example, X
            // going from 100 at frame 10 to 160 at frame 40 gives (160 − 100) / 30 = 2 pixels per
            // frame.
            var feature = new ObjectFeature
            {
                WIncrease = (rectEnd.Width - rectStart.Width) / num,
                HIncrease = (rectEnd.Height - rectStart.Height) / num,
                XIncrease = (rectEnd.X - rectStart.X) / num,
                YIncrease = (rectEnd.Y - rectStart.Y) / num
            };

            // ChangeStruct always builds two ArrowPoints, so indexes 0 and 1 exist; the line-end
            // increments are computed for every shape type but only arrow lines use them.
            var startStart = startMark.ArrowPoints[0];
            var endStart = endMark.ArrowPoints[0];

            feature.XStartIncrease = (endStart.X - startStart.X) / num;
            feature.YStartIncrease = (endStart.Y - startStart.Y) / num;
            var startEnd = startMark.ArrowPoints[1];
            var endEnd = endMark.ArrowPoints[1];
            feature.XEndIncrease = (endEnd.X - startEnd.X) / num;
            feature.YEndIncrease = (endEnd.Y - startEnd.Y) / num;

            return feature;
        }

        /// <summary>
        ///     获取合适字号大小的字体
        /// </summary>
        /// <param name="font"></param>
        /// <returns></returns>
        private Font GetFont(Font font)
        {
            if (font == null)
            {
                // With no font recorded for the text, a 10-point font in the localized font name
                // is used, with no scaling to the video.
                return new Font(NpLanguage.GetText("Common_Style_Common_FontName"), 10);
            }

            // Scales by video width over control width. For example, 1920 / 960 = 2 turns a
            // 12-point draft font into 24 points, so text keeps its size relative to the frame.
            var scale = _videoWidth / (float)_controlWidth;

            return new Font(font.FontFamily, font.Size * scale);
        }

        /// <summary>
        ///     获取适应当前视频大小的文字标记
        /// </summary>
        private void GetSuitabelTextMark()
        {
            // Gathers every text shape from every piece in sorted order, then pairs each with the
            // next text shape of the same figure style to make start/end pairs.
            if (_fmCollection.FPiece.Count <= 0) return;
            var tmList = new List<TempMarkTextInfo>();
            foreach (var fr in _fmCollection.FPiece)
            foreach (var t in fr.FMarks)
            foreach (var p in t.ShapeList)
                if (p.IsFigureText)
                {
                    var tmt = new TempMarkTextInfo();
                    tmt.FigureStyle = p.StyleOfFigure;
                    var tp = new PointF[1];
                    var lsttp = new List<PointF>();
                    // Only the top-left point is stored here, still in control coordinates;
                    // ProgressFrame converts it to video pixels when drawing.
                    var pp = p.leftTopPoint;
                    var draftFont = p.GetTextFont();
                    var f = GetFont(draftFont);
                    lsttp.Add(new PointF(pp.X, pp.Y));
                    tp[0] = lsttp[0];

                    var dc =
                        new DTextF(tp, p.GetDrawPen().Color, p.TextInfo,
                            new SizeF(p.Width, p.Height), f);

                    tmt.DText = dc;
                    // The frame number comes from the mark that holds the shape, so all shapes in
                    // one mark share that frame.
                    tmt.FrameNum = t.FrameNumber;

                    tmList.Add(tmt);
                }

            // Example: text marks of one style at frames 10, 50 and 90 give the pairs 10→50 and
            // 50→90. The last mark has no successor, so it only serves as an end.
            for (var i = 0; i < tmList.Count; i++)
            {
                var tm = tmList[i];
                var next = GetNextSameShapeMark(tmList, i, tm.FigureStyle);
                if (next != null)
                {
                    var markInfo = new MarkTextInfo();
                    markInfo.StartFrame = tm.FrameNum;
                    markInfo.EndFrame = next.FrameNum;
                    markInfo.StartDText = tm.DText;
                    markInfo.EndDText = next.DText;
                    _textInfos.Add(markInfo);
                }
            }
        }

        /// <summary>
        ///     获取列表中下一个相同图形的文字标注
        /// </summary>
        /// <param name="markList"></param>
        /// <param name="index"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        private TempMarkTextInfo GetNextSameShapeMark(List<TempMarkTextInfo> markList, int index, FigureEnum type)
        {
            // The last entry has no successor, so null is returned before scanning.
            if (index + 1 >= markList.Count) return null;

            TempMarkTextInfo mark = null;
            // A linear scan returning the first later entry with the same figure style, or null if
            // none follows.
            for (var i = index + 1; i < markList.Count; i++)
            {
                var newmark = markList[i];
                if (newmark.FigureStyle == type)
                {
                    mark = newmark;
                    break;
                }
            }

            return mark;
        }

        /// <summary>
        ///     对数据进行初步处理，以便于能够直接进行显示
        /// </summary>
        private void InitData()
        {
            // The shape searches fill the start/end/feature fields, and the text search fills
            // _textInfos; the five are independent of each other.
            GetSuitableRectangMark();
            GetSuitableEllipMark();
            GetSuitableMosaicMark();
            GetSuitabelTextMark();
            GetSuitableArrowLine();
        }

        /// <summary>
        ///     获取适合的矩形标注
        /// </summary>
        private void GetSuitableRectangMark()
        {
            // An empty FPiece leaves the rectangle fields as they were.
            if (_fmCollection.FPiece.Count <= 0) return;
            for (var i = 0; i < _fmCollection.FPiece.Count; i++)
            {
                var fp = _fmCollection.FPiece[i];
                // A piece needs at least two marks to give a start and a later end.
                if (fp.FMarks.Count >= 2)
                {
                    // A piece is tried only when no start exists yet, or when the current start's
                    // frame is not after the piece's last mark; earlier pieces are skipped.
                    if (_stratMarkRectang == null ||
                        _stratMarkRectang.FrameNum <= fp.FMarks[fp.FMarks.Count - 1].FrameNumber)
                    {
                        // On success, the old end mark has become the start and a later rectangle
                        // mark in this piece is the new end. The step sizes are recomputed and the
                        // search stops.
                        if (GetSuitableMarkFromPiece(fp, ref _stratMarkRectang, ref _endMarkRectang, FigureEnum.Rectangle))
                        {
                            _objFeatureRect = GetFeature(_stratMarkRectang, _endMarkRectang);
                            return;
                        }

                        // Clearing all three fields makes the next piece start a fresh pair from
                        // its own first rectangle mark.
                        _stratMarkRectang = null;
                        _endMarkRectang = null;
                        _objFeatureRect = null;
                    }
                }
            }
        }

        /// <summary>
        ///     获取适合当前视频大小的椭圆标记
        /// </summary>
        private void GetSuitableEllipMark()
        {
            if (_fmCollection.FPiece.Count <= 0) return;

            // Same search as GetSuitableRectangMark, for FigureEnum.Ellipse and the ellipse
            // fields.
            for (var i = 0; i < _fmCollection.FPiece.Count; i++)
            {
                var fp = _fmCollection.FPiece[i];
                if (fp.FMarks.Count >= 2)
                {
                    // 当前起始标记为空 或者 获取碎片的最后一个信息的帧数 小于 已拿到的当前起始标记的帧数 为真，才尝试获取数据。
                    if (_stratMarkEllip == null ||
                        _stratMarkEllip.FrameNum <= fp.FMarks[fp.FMarks.Count - 1].FrameNumber)
                    {
                        // 从碎片中  根据  图形  获取  有效的起始 和 结尾 标记
                        if (GetSuitableMarkFromPiece(fp, ref _stratMarkEllip, ref _endMarkEllip, FigureEnum.Ellipse))
                        {
                            // 计算矩形在每个标记中的 大小 和 坐标，即需保存的参数。
                            _objFeatureEllip = GetFeature(_stratMarkEllip, _endMarkEllip);
                            return;
                        }

                        _stratMarkEllip = null;
                        _endMarkEllip = null;
                        _objFeatureEllip = null;
                    }
                }
            }
        }

        /// <summary>
        ///     获取适合当前视频大小的箭头线
        /// </summary>
        private void GetSuitableArrowLine()
        {
            if (_fmCollection.FPiece.Count <= 0) return;

            // Same piece search as the rectangle case, for arrow lines; its GetFeature result
            // supplies the line start and end increments.
            for (var i = 0; i < _fmCollection.FPiece.Count; i++)
            {
                var fp = _fmCollection.FPiece[i];
                if (fp.FMarks.Count >= 2)
                    // 当前起始标记为空 或者 获取碎片的最后一个信息的帧数 小于 已拿到的当前起始标记的帧数 为真，才尝试获取数据。
                    if (_startMarkArrowLine == null ||
                        _startMarkArrowLine.FrameNum <= fp.FMarks[fp.FMarks.Count - 1].FrameNumber)
                    {
                        // 从碎片中  根据  图形  获取  有效的起始 和 结尾 标记
                        if (GetSuitableMarkFromPiece(fp, ref _startMarkArrowLine, ref _endMarkArrowLine,
                                FigureEnum.ArrowLine))
                        {
                            // 计算矩形在每个标记中的 大小 和 坐标，即需保存的参数。
                            _objFeatureArrowLine = GetFeature(_startMarkArrowLine, _endMarkArrowLine);
                            return;
                        }

                        _startMarkArrowLine = null;
                        _endMarkArrowLine = null;
                        _objFeatureArrowLine = null;
                    }
            }
        }

        /// <summary>
        ///     获取适合当前视频大小的马赛克标记
        /// </summary>
        private void GetSuitableMosaicMark()
        {
            if (_fmCollection.FPiece.Count <= 0) return;

            // Same piece search as the rectangle case, for FigureEnum.Mosaic and the mosaic
            // fields.
            for (var i = 0; i < _fmCollection.FPiece.Count; i++)
            {
                var fp = _fmCollection.FPiece[i];
                if (fp.FMarks.Count >= 2)
                {
                    // 当前起始标记为空 或者 获取碎片的最后一个信息的帧数 小于 已拿到的当前起始标记的帧数 为真，才尝试获取数据。
                    if (_stratMarkMosaic == null ||
                        _stratMarkMosaic.FrameNum <= fp.FMarks[fp.FMarks.Count - 1].FrameNumber)
                    {
                        // 从碎片中  根据  图形  获取  有效的起始 和 结尾 标记
                        if (GetSuitableMarkFromPiece(fp, ref _stratMarkMosaic, ref _endMarkMosaic, FigureEnum.Mosaic))
                        {
                            // 计算矩形在每个标记中的 大小 和 坐标，即需保存的参数。
                            _objFeatureMosaic = GetFeature(_stratMarkMosaic, _endMarkMosaic);
                            return;
                        }

                        _stratMarkMosaic = null;
                        _endMarkMosaic = null;
                        _objFeatureMosaic = null;
                    }
                }
            }
        }

        /// <summary>
        ///     获取切片中合适的标注信息
        /// </summary>
        /// <param name="piece"></param>
        /// <param name="startMark"></param>
        /// <param name="endMark"></param>
        /// <param name="figureStyle"></param>
        /// <returns></returns>
        private bool GetSuitableMarkFromPiece(FramePiece piece, ref MarkInfo startMark, ref MarkInfo endMark,
            FigureEnum figureStyle)
        {
            //第一次初始化为新的、后续调用为赋值后变换起始标记结束标记
            startMark = endMark;
            // The old end is moved into the start before endMark is cleared. On the first call
            // both are null, so the start is taken fresh from this piece.
            endMark = null;
            // Marks are scanned in order. In each mark only the first shape of the requested style
            // counts, because every branch ends with a break.
            for (var i = 0; i < piece.FMarks.Count; i++)
            {
                var fm = piece.FMarks[i];
                for (var j = 0; j < fm.ShapeList.Count; j++)
                {
                    var fpi = fm.ShapeList[j];
                    if (fpi.StyleOfFigure == figureStyle)
                    {
                        if (startMark == null)
                        {
                            startMark = ChangeStruct(fpi, fm.FrameNumber);
                            break;
                        }

                        // A mark at or before the start frame cannot be an end, so scanning moves
                        // on to the next mark.
                        if (fm.FrameNumber <= startMark.FrameNum) break;

                        endMark = ChangeStruct(fpi, fm.FrameNumber);
                        break;
                    }
                }

                // Stops at the first valid end, so the pair spans two neighbouring marks of this
                // style. For example, marks at 10, 40 and 70 give 10→40 first, then 40→70 on the
                // next call.
                if (startMark != null && endMark != null) break;
            }

            // A failed search clears both references, so the caller sees null start and end
            // together.
            if (startMark != null && endMark != null)
                return true;
            startMark = null;
            endMark = null;
            return false;
        }

        /// <summary>
        ///     将控件使用的数据结构转变为视频编码器图像形变使用的数据结构
        /// </summary>
        /// <param name="shape"></param>
        /// <param name="frameNum"></param>
        /// <returns></returns>
        private MarkInfo ChangeStruct(FigurePaintInfo shape, int frameNum)
        {
            // Converts a control-space shape to video pixels by scaling x by VideoWidth /
            // _controlWidth and y by VideoHeight / _controlHeight. For example, on a 704×576
            // control with a 352×288 video, the point (200, 100) becomes (100, 50).
            var stratMark = new MarkInfo();
            stratMark.FrameNum = frameNum;
            stratMark.Rect = new RectangleF
            {
                X = (float)shape.AllPoints[0].X * VideoWidth / _controlWidth,
                Y = (float)shape.AllPoints[0].Y * VideoHeight / _controlHeight,
                Width = shape.GetRealWidth * VideoWidth / _controlWidth,
                Height = shape.GetRealHeight * VideoHeight / _controlHeight
            };
            // AllPoints must hold at least two points, because both index 0 and index 1 are read
            // for every shape.
            stratMark.ArrowPoints = new List<PointF>
            {
                new PointF
                {
                    X = (float)shape.AllPoints[0].X * VideoWidth / _controlWidth,
                    Y = (float)shape.AllPoints[0].Y * VideoHeight / _controlHeight
                }
            };
            stratMark.ArrowPoints.Add(new PointF
            {
                X = (float)shape.AllPoints[1].X * VideoWidth / _controlWidth,
                Y = (float)shape.AllPoints[1].Y * VideoHeight / _controlHeight
            });
            // The colour is rebuilt from its separate alpha, red, green and blue parts in that
            // order.
            stratMark.MarkColor = Color.FromArgb(shape.ColorAOfDrawPen,shape.ColorROfDrawPen,shape.ColorGOfDrawPen,shape.ColorBOfDrawPen);
            return stratMark;
        }

        /// <summary>
        ///     将矩形在控件上的坐标转变为在实际视频大小上的坐标
        /// </summary>
        /// <param name="rectF"></param>
        /// <returns></returns>
        private RectangleF ChangeToSuitabelRect(RectangleF rectF)
        {
            // Only X and Y are set; Width and Height stay 0, and callers use only the position.
            return new RectangleF
            {
                X = rectF.X * VideoWidth / _controlWidth,
                Y = rectF.Y * VideoHeight / _controlHeight
            };
        }

        /// <summary>
        ///     叠加数据
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public override bool PreEncoderFrame(FrameEncoderContext context)
        {
            // Frame drawing happens in ProgressFrame, which also sets context.Handled.
            ProgressFrame(context);
            return false;
        }

        private void ApplyToImage(ref FrameData framedata)
        {
            // Runs only when the render parameters include a filter; otherwise the frame buffer is
            // left untouched.
            if (_renderParams.HasFilter)
            {
                using (var bmp = framedata.ToBitmap())
                {
                    var dst = MemoryRenderer.ApplayToImage(bmp, _renderParams);
                    // A different bitmap means the renderer produced a new image. The old
                    // unmanaged buffer is then freed and replaced with a copy of the new pixels.
                    if (dst != bmp)
                    {
                        Marshal.FreeHGlobal(framedata.Buffer);
                        var bmpData = dst.LockBits(new Rectangle(0, 0, dst.Width, dst.Height),
                            System.Drawing.Imaging.ImageLockMode.ReadWrite, dst.PixelFormat);
                        // The new buffer holds width × height × 3 bytes copied from Scan0. For
                        // example, 352×288 gives 304,128 bytes, and the chroma type is set to BGR
                        // to match.
                        var size = dst.Width * dst.Height * 3;
                        var newbuffer = Marshal.AllocHGlobal(size);
                        Win32API.CopyMemory(newbuffer, bmpData.Scan0, (uint)size);
                        framedata.Buffer = newbuffer;
                        framedata.Size = size;
                        framedata.Width = dst.Width;
                        framedata.Height = dst.Height;
                        framedata.ChromaType = ChromaType.BGR;

                        dst.UnlockBits(bmpData);
                        dst.Dispose();
                    }
                }
            }
        }

        /// <summary>
        ///     根据帧图像、数据等信息进行标注处理。
        /// </summary>
        /// <param name="context"></param>
        private void ProgressFrame(FrameEncoderContext context)
        {
            // Effects are applied before any annotation, and the result replaces the context's
            // bitmap, so all drawing below lands on the filtered image.
            context.Bitmap = MemoryRenderer.ApplayToImage(context.Bitmap, _renderParams);
            var frame = context.Bitmap;
            var frameNum = context.FrameNum;

            {
                // The time stamp is drawn before the shapes, so a mosaic over its area also
                // pixelates it.
                if (Local.IsShowAdjustTime)
                {
                    DrawTimeString(frame, frameNum);
                }

                //1、标记矩形
                if (_stratMarkRectang != null && _endMarkRectang != null)
                {
                    // A frame equal to the start mark draws the start rectangle exactly; frames
                    // before it draw nothing.
                    if (frameNum == _stratMarkRectang.FrameNum) //绘制一开始就存在的              
                        DrawRectang(frame, _stratMarkRectang.Rect, _stratMarkRectang.MarkColor);
                    else if (frameNum > _stratMarkRectang.FrameNum && frameNum < _endMarkRectang.FrameNum)
                    {
                        //获取图形数据
                        var sx = (int)(_stratMarkRectang.Rect.X + _objFeatureRect.XIncrease *
                            (frameNum - _stratMarkRectang.FrameNum));
                        var sy = (int)(_stratMarkRectang.Rect.Y + _objFeatureRect.YIncrease *
                            (frameNum - _stratMarkRectang.FrameNum));
                        var cw = (int)(_stratMarkRectang.Rect.Width + _objFeatureRect.WIncrease *
                            (frameNum - _stratMarkRectang.FrameNum));
                        var ch = (int)(_stratMarkRectang.Rect.Height + _objFeatureRect.HIncrease *
                            (frameNum - _stratMarkRectang.FrameNum));
                        //绘制
                        var srec = new Rectangle(sx, sy, cw, ch);
                        DrawRectang(frame, srec, _stratMarkRectang.MarkColor);
                    }
                    else if (frameNum == _endMarkRectang.FrameNum)
                    {
                        DrawRectang(frame, _endMarkRectang.Rect, _endMarkRectang.MarkColor);
                        //画完后，获取新的标记
                        GetSuitableRectangMark();
                    }
                }

                //2、标记椭圆
                if (_stratMarkEllip != null && _endMarkEllip != null)
                {
                    // Same start/between/end handling as the rectangle, drawing ellipse outlines
                    // inside the interpolated rectangle.
                    if (frameNum == _stratMarkEllip.FrameNum) //绘制一开始就存在的              
                        DrawEllipse(frame, _stratMarkEllip.Rect, _stratMarkEllip.MarkColor);
                    else if (frameNum > _stratMarkEllip.FrameNum && frameNum < _endMarkEllip.FrameNum)
                    {
                        //获取椭圆数据
                        var sx = (int)(_stratMarkEllip.Rect.X +
                                       _objFeatureEllip.XIncrease * (frameNum - _stratMarkEllip.FrameNum));
                        var sy = (int)(_stratMarkEllip.Rect.Y +
                                       _objFeatureEllip.YIncrease * (frameNum - _stratMarkEllip.FrameNum));
                        var cw = (int)(_stratMarkEllip.Rect.Width +
                                       _objFeatureEllip.WIncrease * (frameNum - _stratMarkEllip.FrameNum));
                        var ch = (int)(_stratMarkEllip.Rect.Height +
                                       _objFeatureEllip.HIncrease * (frameNum - _stratMarkEllip.FrameNum));
                        //绘制
                        var srec = new Rectangle(sx, sy, cw, ch);
                        DrawEllipse(frame, srec, _stratMarkEllip.MarkColor);
                    }
                    else if (frameNum == _endMarkEllip.FrameNum)
                    {
                        DrawEllipse(frame, _endMarkEllip.Rect, _endMarkEllip.MarkColor);
                        GetSuitableEllipMark();
                    }
                }

                //3、标记箭头线
                if (_startMarkArrowLine != null && _endMarkArrowLine != null)
                {
                    // The arrow line interpolates its two endpoints separately, so the line can
                    // move, turn and change length between marks.
                    if (frameNum == _startMarkArrowLine.FrameNum) //绘制一开始就存在的              
                        DrawArrowLine(frame, _startMarkArrowLine.MarkColor, _startMarkArrowLine.ArrowPoints[0],
                            _startMarkArrowLine.ArrowPoints[1]);
                    else if (frameNum > _startMarkArrowLine.FrameNum && frameNum < _endMarkArrowLine.FrameNum)
                    {
                        //获取直线的数据
                        var xStart = (int)(_startMarkArrowLine.ArrowPoints[0].X +
                                           _objFeatureArrowLine.XStartIncrease *
                                           (frameNum - _startMarkArrowLine.FrameNum));
                        var yStart = (int)(_startMarkArrowLine.ArrowPoints[0].Y +
                                           _objFeatureArrowLine.YStartIncrease *
                                           (frameNum - _startMarkArrowLine.FrameNum));
                        var xEnd = (int)(_startMarkArrowLine.ArrowPoints[1].X +
                                         _objFeatureArrowLine.XEndIncrease *
                                         (frameNum - _startMarkArrowLine.FrameNum));
                        var yEnd = (int)(_startMarkArrowLine.ArrowPoints[1].Y +
                                         _objFeatureArrowLine.YEndIncrease *
                                         (frameNum - _startMarkArrowLine.FrameNum));
                        //绘制

                        var start = new Point(xStart, yStart);
                        var end = new Point(xEnd, yEnd);
                        DrawArrowLine(frame, _startMarkArrowLine.MarkColor, start, end);
                    }
                    else if (frameNum == _endMarkArrowLine.FrameNum)
                    {
                        // The end frame draws the end mark's line and then searches for the next
                        // arrow-line pair.
                        DrawArrowLine(frame, _endMarkArrowLine.MarkColor, _endMarkArrowLine.ArrowPoints[0],
                            _endMarkArrowLine.ArrowPoints[1]);
                        GetSuitableArrowLine();
                    }
                }

                //4、标记马赛克
                if (_stratMarkMosaic != null && _endMarkMosaic != null)
                {
                    // Mosaic runs after the outline shapes, so a mosaic area overlapping them
                    // pixelates them too.
                    if (frameNum == _stratMarkMosaic.FrameNum) //绘制一开始就存在的              
                        DrawMosaic(frame, _stratMarkMosaic.Rect, _stratMarkMosaic.MarkColor);
                    else if (frameNum > _stratMarkMosaic.FrameNum && frameNum < _endMarkMosaic.FrameNum)
                    {
                        //获取图形数据
                        var sx = (int)(_stratMarkMosaic.Rect.X + _objFeatureMosaic.XIncrease *
                            (frameNum - _stratMarkMosaic.FrameNum));
                        var sy = (int)(_stratMarkMosaic.Rect.Y + _objFeatureMosaic.YIncrease *
                            (frameNum - _stratMarkMosaic.FrameNum));
                        var cw = (int)(_stratMarkMosaic.Rect.Width + _objFeatureMosaic.WIncrease *
                            (frameNum - _stratMarkMosaic.FrameNum));
                        var ch = (int)(_stratMarkMosaic.Rect.Height + _objFeatureMosaic.HIncrease *
                            (frameNum - _stratMarkMosaic.FrameNum));
                        //绘制
                        var srec = new Rectangle(sx, sy, cw, ch);
                        DrawMosaic(frame, srec, _stratMarkMosaic.MarkColor);
                    }
                    else if (frameNum == _endMarkMosaic.FrameNum)
                    {
                        DrawMosaic(frame, _endMarkMosaic.Rect, _endMarkMosaic.MarkColor);
                        // As with the other shapes, the next mosaic pair is loaded only on the end
                        // mark's frame.
                        GetSuitableMosaicMark();
                    }
                }

                //5、标记文字
                if (_textInfos.Count > 0)
                {
                    using (var g = Graphics.FromImage(frame))
                    {
                        // Each text pair is drawn for frames from StartFrame up to, but not
                        // including, EndFrame. A pair with equal frames is never drawn, so the
                        // division below never has a zero divisor.
                        foreach (var textInfo in _textInfos)
                            if (frameNum >= textInfo.StartFrame && frameNum < textInfo.EndFrame)
                            {
                                // Offsets grow linearly with frames in control coordinates. For
                                // example, X going from 100 to 200 over frames 10→50 gives (20 −
                                // 10) × 100 / 40 = 25 at frame 20.
                                var x = (frameNum - textInfo.StartFrame) *
                                        (textInfo.EndDText.Bounding.X - textInfo.StartDText.Bounding.X) /
                                        (textInfo.EndFrame - textInfo.StartFrame);
                                var y = (frameNum - textInfo.StartFrame) *
                                        (textInfo.EndDText.Bounding.Y - textInfo.StartDText.Bounding.Y) /
                                        (textInfo.EndFrame - textInfo.StartFrame);

                                var leftTopPointNew = textInfo.StartDText.Bounding;
                                leftTopPointNew.X = leftTopPointNew.X + x;
                                leftTopPointNew.Y = leftTopPointNew.Y + y;
                                // Converts the moved control-space position to video pixels; only
                                // its X and Y are used.
                                var newPoint = ChangeToSuitabelRect(leftTopPointNew);

                                newPoint.X = newPoint.X / 8 * 8;
                                newPoint.Y = newPoint.Y / 8 * 8;

                                // Text colour comes from the collection's LineColor, not from each
                                // text shape's own pen colour.
                                using (Brush brush = new SolidBrush(_fmCollection.LineColor))
                                {
                                    g.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
                                    // The start text and its scaled font are drawn for the whole
                                    // span; the end mark supplies only the target position.
                                    g.DrawString(textInfo.StartDText.Text, textInfo.StartDText.font,
                                        brush, newPoint.X, newPoint.Y);
                                }
                            }
                    }
                }
            }

            // Set after all drawing, telling the encoder that this frame has been handled.
            context.Handled = true;
        }
    }
}
