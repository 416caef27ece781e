using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using System.Runtime.CompilerServices;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Resources;
using System.Threading;

namespace Soft.Controls.UC
{
    public class ProgressBarEx : Control
    {
        private Rectangle barRect;
        private Rectangle gradientRect;
        private Rectangle elapsedRect;
        private bool isShowPercent;
        private int minimum;
        private EventHandler valueChanged;
        private int currentValue;
        private int maximum;
        private Color barOutColor;
        private Color barPenColor;
        private Color barInnerColor;
        private Color elapsedInnerColor;
        private Color elapsedOutColor;
        private Orientation orientation;
        private System.ComponentModel.IContainer components;
        [Description("Set Progress is show percent"), Category("ProgressBarEx"), DefaultValue(false)]
        public bool IsShowPercent
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.isShowPercent;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.isShowPercent = value;
            }
        }

        [Category("ProgressBarEx"), DefaultValue(0), Description("Set Progress minimal point")]
        public int Minimum
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.minimum;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value < this.maximum)
                {
                    this.minimum = value;
                    if (this.valueChanged != null)
                    {
                        this.valueChanged(this, new System.EventArgs());
                    }

                    this.Invalidate();
                }
                else
                {
                    throw new ArgumentOutOfRangeException(StringTable.Strings.Get(18550));
                }
            }
        }

        [Category("Action"), Description("Event fires when the Value property changes")]
        public event EventHandler ValueChanged
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                EventHandler current = this.valueChanged;
                EventHandler previous;
                do
                {
                    previous = current;
                    EventHandler combined = (EventHandler)Delegate.Combine(previous, value);
                    current = Interlocked.CompareExchange<EventHandler>(ref this.valueChanged, combined, previous);
                } while ((object)current != previous);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                EventHandler current = this.valueChanged;
                EventHandler previous;
                do
                {
                    previous = current;
                    EventHandler combined = (EventHandler)Delegate.Remove(previous, value);
                    current = Interlocked.CompareExchange<EventHandler>(ref this.valueChanged, combined, previous);
                } while ((object)current != previous);
            }
        }

        [Category("ProgressBarEx"), DefaultValue(10), Description("Set Progress value")]
        public int Value
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.currentValue;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value >= this.minimum & value <= this.maximum)
                {
                    this.currentValue = value;
                    if (this.valueChanged != null)
                    {
                        this.valueChanged(this, new System.EventArgs());
                    }

                    this.Invalidate();
                }
                else
                {
                    throw new ArgumentOutOfRangeException(StringTable.Strings.Get(18638));
                }
            }
        }

        [Description("Set Progress maximal point"), Category("ProgressBarEx"), DefaultValue(100)]
        public int Maximum
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.maximum;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value > this.minimum)
                {
                    this.maximum = value;
                    if (this.valueChanged != null)
                    {
                        this.valueChanged(this, new System.EventArgs());
                    }

                    this.Invalidate();
                }
                else
                {
                    throw new ArgumentOutOfRangeException(StringTable.Strings.Get(18732));
                }
            }
        }

        [Description("Set Progressbar's  color")]
        public Color BarOutColor
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.barOutColor;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.barOutColor = value;
            }
        }

        [Description("Set Progressbar's outer color")]
        public Color BarPenColor
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.barPenColor;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.barPenColor = value;
            }
        }

        [Description("Set Progressbar's inner color")]
        public Color BarInnerColor
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.barInnerColor;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.barInnerColor = value;
            }
        }

        [Description("Set Progressbar's elapsed part inner color")]
        public Color ElapsedInnerColor
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.elapsedInnerColor;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.elapsedInnerColor = value;
            }
        }

        [Description("Set Progressbar's elapsed part outer color")]
        public Color ElapsedOutColor
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.elapsedOutColor;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.elapsedOutColor = value;
            }
        }

        [Category("ProgressbarEx"), DefaultValue(Orientation.Horizontal), Description("Set Progressbar orientation")]
        public Orientation Orientation
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.orientation;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (this.orientation != value)
                {
                    this.orientation = value;
                    this.Invalidate();
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ProgressBarEx()
        {
            this.currentValue = 10;
            this.maximum = 100;
            this.barOutColor = Color.Green;
            this.barPenColor = Color.GreenYellow;
            this.barInnerColor = Color.Goldenrod;
            this.elapsedInnerColor = Color.Green;
            this.elapsedOutColor = Color.Gray;
            InitializeComponent();
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.Selectable | ControlStyles.UserMouse | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnPaint(PaintEventArgs e)
        {
            this.DrawBar(e, this.barOutColor, this.barInnerColor, this.barPenColor, this.elapsedOutColor, this.elapsedInnerColor);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DrawBar(PaintEventArgs args, Color outColor, Color innerColor, Color penColor, Color elapsedOut, Color elapsedIn)
        {
            try
            {
                this.barRect = this.ClientRectangle;
                LinearGradientMode gradientMode;
                if (this.orientation == Orientation.Horizontal)
                {
                    this.barRect.Inflate(-1, -(this.barRect.Height / 5));
                    this.gradientRect = this.barRect;
                    this.gradientRect.Height /= 2;
                    gradientMode = LinearGradientMode.Vertical;
                    this.elapsedRect = this.barRect;
                    this.elapsedRect.Width = (this.currentValue - this.minimum) * this.ClientRectangle.Width / (this.maximum - this.minimum);
                }
                else
                {
                    this.barRect.Inflate(-(this.barRect.Width / 5), -1);
                    this.gradientRect = this.barRect;
                    this.gradientRect.Width /= 2;
                    gradientMode = LinearGradientMode.Horizontal;
                    this.elapsedRect = this.barRect;
                    this.elapsedRect.Height = (this.currentValue - this.minimum) * this.ClientRectangle.Height / (this.maximum - this.minimum);
                }

                LinearGradientBrush linearGradientBrush = new LinearGradientBrush(this.gradientRect, outColor, innerColor, gradientMode);
                try
                {
                    linearGradientBrush.WrapMode = WrapMode.TileFlipXY;
                    args.Graphics.FillRectangle(linearGradientBrush, this.barRect);
                    LinearGradientBrush linearGradientBrush2 = new LinearGradientBrush(this.gradientRect, elapsedOut, elapsedIn, gradientMode);
                    try
                    {
                        linearGradientBrush2.WrapMode = WrapMode.TileFlipXY;
                        args.Graphics.FillRectangle(linearGradientBrush2, this.elapsedRect);
                    }
                    finally
                    {
                        if (linearGradientBrush2 != null)
                        {
                            ((IDisposable)linearGradientBrush2).Dispose();
                        }
                    }

                    Pen pen = new Pen(penColor, 0.5f);
                    try
                    {
                        args.Graphics.DrawRectangle(pen, this.barRect);
                    }
                    finally
                    {
                        if (pen != null)
                        {
                            ((IDisposable)pen).Dispose();
                        }
                    }
                }
                finally
                {
                    if (linearGradientBrush != null)
                    {
                        ((IDisposable)linearGradientBrush).Dispose();
                    }
                }

                if (this.isShowPercent)
                {
                    double num = (double)(this.Value - this.Minimum) / (double)(this.Maximum - this.Minimum);
                    string text = string.Format(StringTable.Strings.Get(18814), Math.Round(num * 100d));
                    TextFormatFlags textFormatFlags = TextFormatFlags.Default;
                    if (this.Orientation == Orientation.Horizontal)
                    {
                        textFormatFlags = TextFormatFlags.HorizontalCenter;
                    }
                    else if (this.Orientation == Orientation.Vertical)
                    {
                        textFormatFlags = TextFormatFlags.VerticalCenter;
                    }

                    Color foreColor = this.ForeColor;
                    Font font = this.Font;
                    this.barRect.Inflate(-2, -2);
                    TextRenderer.DrawText(args.Graphics, text, font, this.barRect, foreColor, textFormatFlags);
                }
            }
            catch (Exception ex)
            {
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}
namespace Soft.Controls.UC.Properties
{
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [DebuggerNonUserCode]
    internal class Resources
    {
        private static ResourceManager resourceMan;
        private static System.Globalization.CultureInfo resourceCulture;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal Resources()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (object.ReferenceEquals(Soft.Controls.UC.Properties.Resources.resourceMan, null))
                {
                    ResourceManager resourceManager = new ResourceManager("Soft.Controls.UC.Properties.Resources", typeof(Soft.Controls.UC.Properties.Resources).Assembly);
                    Soft.Controls.UC.Properties.Resources.resourceMan = resourceManager;
                }
                return Soft.Controls.UC.Properties.Resources.resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static System.Globalization.CultureInfo Culture
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return Soft.Controls.UC.Properties.Resources.resourceCulture;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                Soft.Controls.UC.Properties.Resources.resourceCulture = value;
            }
        }

        internal static Bitmap bg_header
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                object @object = Soft.Controls.UC.Properties.Resources.ResourceManager.GetObject(StringTable.Strings.Get(18826), Soft.Controls.UC.Properties.Resources.resourceCulture);
                return (Bitmap)@object;
            }
        }

        internal static Bitmap checkbox_checked
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                object @object = Soft.Controls.UC.Properties.Resources.ResourceManager.GetObject(StringTable.Strings.Get(18848), Soft.Controls.UC.Properties.Resources.resourceCulture);
                return (Bitmap)@object;
            }
        }

        internal static Bitmap checkbox_normal
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                object @object = Soft.Controls.UC.Properties.Resources.ResourceManager.GetObject(StringTable.Strings.Get(18884), Soft.Controls.UC.Properties.Resources.resourceCulture);
                return (Bitmap)@object;
            }
        }

        internal static Bitmap close_disable
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                object @object = Soft.Controls.UC.Properties.Resources.ResourceManager.GetObject(StringTable.Strings.Get(18918), Soft.Controls.UC.Properties.Resources.resourceCulture);
                return (Bitmap)@object;
            }
        }

        internal static Bitmap close_hover
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                object @object = Soft.Controls.UC.Properties.Resources.ResourceManager.GetObject(StringTable.Strings.Get(18948), Soft.Controls.UC.Properties.Resources.resourceCulture);
                return (Bitmap)@object;
            }
        }

        internal static Bitmap close_normal
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                object @object = Soft.Controls.UC.Properties.Resources.ResourceManager.GetObject(StringTable.Strings.Get(18974), Soft.Controls.UC.Properties.Resources.resourceCulture);
                return (Bitmap)@object;
            }
        }

        internal static Bitmap close_pressed
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                object @object = Soft.Controls.UC.Properties.Resources.ResourceManager.GetObject(StringTable.Strings.Get(19002), Soft.Controls.UC.Properties.Resources.resourceCulture);
                return (Bitmap)@object;
            }
        }

        internal static Bitmap fullscreen_normal
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                object @object = Soft.Controls.UC.Properties.Resources.ResourceManager.GetObject(StringTable.Strings.Get(19032), Soft.Controls.UC.Properties.Resources.resourceCulture);
                return (Bitmap)@object;
            }
        }

        internal static Bitmap fullscreen_pressed
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                object @object = Soft.Controls.UC.Properties.Resources.ResourceManager.GetObject(StringTable.Strings.Get(19070), Soft.Controls.UC.Properties.Resources.resourceCulture);
                return (Bitmap)@object;
            }
        }

        internal static Bitmap lastImage_normal
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                object @object = Soft.Controls.UC.Properties.Resources.ResourceManager.GetObject(StringTable.Strings.Get(19110), Soft.Controls.UC.Properties.Resources.resourceCulture);
                return (Bitmap)@object;
            }
        }

        internal static Bitmap lastImage_pressed
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                object @object = Soft.Controls.UC.Properties.Resources.ResourceManager.GetObject(StringTable.Strings.Get(19146), Soft.Controls.UC.Properties.Resources.resourceCulture);
                return (Bitmap)@object;
            }
        }

        internal static Bitmap main_light_bg
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                object @object = Soft.Controls.UC.Properties.Resources.ResourceManager.GetObject(StringTable.Strings.Get(19184), Soft.Controls.UC.Properties.Resources.resourceCulture);
                return (Bitmap)@object;
            }
        }

        internal static Bitmap nail_ver_style1
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                object @object = Soft.Controls.UC.Properties.Resources.ResourceManager.GetObject(StringTable.Strings.Get(19214), Soft.Controls.UC.Properties.Resources.resourceCulture);
                return (Bitmap)@object;
            }
        }

        internal static Bitmap nail_ver_style2
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                object @object = Soft.Controls.UC.Properties.Resources.ResourceManager.GetObject(StringTable.Strings.Get(19248), Soft.Controls.UC.Properties.Resources.resourceCulture);
                return (Bitmap)@object;
            }
        }

        internal static Bitmap nextImage_hover
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                object @object = Soft.Controls.UC.Properties.Resources.ResourceManager.GetObject(StringTable.Strings.Get(19282), Soft.Controls.UC.Properties.Resources.resourceCulture);
                return (Bitmap)@object;
            }
        }

        internal static Bitmap nextImage_normal
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                object @object = Soft.Controls.UC.Properties.Resources.ResourceManager.GetObject(StringTable.Strings.Get(19316), Soft.Controls.UC.Properties.Resources.resourceCulture);
                return (Bitmap)@object;
            }
        }

        internal static Bitmap originalSize_normal
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                object @object = Soft.Controls.UC.Properties.Resources.ResourceManager.GetObject(StringTable.Strings.Get(19352), Soft.Controls.UC.Properties.Resources.resourceCulture);
                return (Bitmap)@object;
            }
        }

        internal static Bitmap originalSize_pressed
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                object @object = Soft.Controls.UC.Properties.Resources.ResourceManager.GetObject(StringTable.Strings.Get(19394), Soft.Controls.UC.Properties.Resources.resourceCulture);
                return (Bitmap)@object;
            }
        }

        internal static Bitmap save_normal
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                object @object = Soft.Controls.UC.Properties.Resources.ResourceManager.GetObject(StringTable.Strings.Get(19438), Soft.Controls.UC.Properties.Resources.resourceCulture);
                return (Bitmap)@object;
            }
        }

        internal static Bitmap save_pressed
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                object @object = Soft.Controls.UC.Properties.Resources.ResourceManager.GetObject(StringTable.Strings.Get(19464), Soft.Controls.UC.Properties.Resources.resourceCulture);
                return (Bitmap)@object;
            }
        }

        internal static Bitmap ScrollBarArrowDown
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                object @object = Soft.Controls.UC.Properties.Resources.ResourceManager.GetObject(StringTable.Strings.Get(19492), Soft.Controls.UC.Properties.Resources.resourceCulture);
                return (Bitmap)@object;
            }
        }

        internal static Bitmap Tracker_bg
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                object @object = Soft.Controls.UC.Properties.Resources.ResourceManager.GetObject(StringTable.Strings.Get(19532), Soft.Controls.UC.Properties.Resources.resourceCulture);
                return (Bitmap)@object;
            }
        }

        internal static Bitmap Tracker_np_bg
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                object @object = Soft.Controls.UC.Properties.Resources.ResourceManager.GetObject(StringTable.Strings.Get(19556), Soft.Controls.UC.Properties.Resources.resourceCulture);
                return (Bitmap)@object;
            }
        }

        internal static Bitmap Tracker_np1_bg
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                object @object = Soft.Controls.UC.Properties.Resources.ResourceManager.GetObject(StringTable.Strings.Get(19586), Soft.Controls.UC.Properties.Resources.resourceCulture);
                return (Bitmap)@object;
            }
        }

        internal static Bitmap Tracker_np2_bg
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                object @object = Soft.Controls.UC.Properties.Resources.ResourceManager.GetObject(StringTable.Strings.Get(19618), Soft.Controls.UC.Properties.Resources.resourceCulture);
                return (Bitmap)@object;
            }
        }

        internal static Bitmap Trackerbar_bg
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                object @object = Soft.Controls.UC.Properties.Resources.ResourceManager.GetObject(StringTable.Strings.Get(19650), Soft.Controls.UC.Properties.Resources.resourceCulture);
                return (Bitmap)@object;
            }
        }

        internal static Bitmap Trackerbar_np_bg
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                object @object = Soft.Controls.UC.Properties.Resources.ResourceManager.GetObject(StringTable.Strings.Get(19680), Soft.Controls.UC.Properties.Resources.resourceCulture);
                return (Bitmap)@object;
            }
        }

        internal static Bitmap Trackerbar_np1_bg
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                object @object = Soft.Controls.UC.Properties.Resources.ResourceManager.GetObject(StringTable.Strings.Get(19716), Soft.Controls.UC.Properties.Resources.resourceCulture);
                return (Bitmap)@object;
            }
        }

        internal static Bitmap Trackerbar_np2_bg
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                object @object = Soft.Controls.UC.Properties.Resources.ResourceManager.GetObject(StringTable.Strings.Get(19754), Soft.Controls.UC.Properties.Resources.resourceCulture);
                return (Bitmap)@object;
            }
        }

        internal static Bitmap WinExit
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                object @object = Soft.Controls.UC.Properties.Resources.ResourceManager.GetObject(StringTable.Strings.Get(19792), Soft.Controls.UC.Properties.Resources.resourceCulture);
                return (Bitmap)@object;
            }
        }
    }
}
