/*
 * Base user control for player controls. It holds the window label, two window-name formats and
 * the label colors, and it declares no-op virtual hooks for media status, position, speed,
 * features and window selection. The texts start as built-in Chinese defaults and are reloaded
 * from language resources at construction and on every language change.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Soft.Video.Windows
{
    public partial class MediaPlayControlBase : UserControl
    {

        protected bool _ShowThumbnail;
        /// <summary>
        /// Both formats contain a {0} placeholder, and LanguageChanged replaces them with the
        /// WndFormat1 and WndFormat2 texts.
        /// </summary>
        private string _wndFormat1 = "窗口{0}";
        private string _wndFormat2 = "分段窗口{0}";
        private string _windowLbl = "当前操作:";
        private Color _windowLblNormalColor = Color.FromArgb(182, 182, 182);
        private Color _windowLblSegmentColor = Color.FromArgb(251, 41, 92);
        /// <summary>
        /// Subscribes first and then loads the texts, so the control shows the current language at
        /// once and follows later changes.
        /// </summary>
        public MediaPlayControlBase()
        {
            InitializeComponent();
            LanguageCom.GetInstance().LanguageChanged += new EventHandler(MediaPlayControlBase_LanguageChanged);
            LanguageChanged();
        }

        void MediaPlayControlBase_LanguageChanged(object sender, EventArgs e)
        {
            LanguageChanged();
        }

        protected string WndFormat1
        {
            get { return _wndFormat1; }
        }

        protected string WndFormat2
        {
            get { return _wndFormat2; }
        }

        private void LanguageChanged()
        {
            // Refreshes the label only while it is non-empty, so after SetWindowLbl(null) or
            // SetWindowLbl("") it stays blank through language changes.
            if (!string.IsNullOrEmpty(_windowLbl)) _windowLbl = LanguageCom.GetText("WindowLbl");
            _wndFormat1 = LanguageCom.GetText("WndFormat1");
            _wndFormat2 = LanguageCom.GetText("WndFormat2");
        }

        protected bool ShowThumbnail
        {
            get
            {
                return _ShowThumbnail;
            }
        }

        public void SetThumbnail(bool b)
        {
            _ShowThumbnail = b;
        }

        protected string WindowLblFormat
        {
            get { return _windowLbl; }
        }

        public void SetWindowLbl(string lbl)
        {
            this._windowLbl = lbl;
        }

        /// <summary>
        /// Hidden from designer serialization, so values set at design time are not written into
        /// generated code; the defaults are RGB 182,182,182 and 251,41,92.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Color WindowLblNormalColor
        {
            get { return _windowLblNormalColor; }
            set { _windowLblNormalColor = value; }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Color WindowLblSegmentColor
        {
            get { return _windowLblSegmentColor; }
            set { _windowLblSegmentColor = value; }
        }

        /// <summary>
        /// This and the hooks below do nothing until a subclass overrides them.
        /// </summary>
        public virtual void ProcessHotkeys(Keys keyData)
        {
        }

        public virtual void SetSliderNodeRegion(int start, int end)
        {
        }


        public virtual void OnMediaStatusChanged(Soft.VideoBase.VideoStatus status)
        {
        }

        public virtual void OnMediaStatusChanged(OVMediaStatusChangedEventArgs args)
        {
        }

        public virtual void OnMediaPositionChanged(int currentFrame, float frameRate)
        {
        }

        public virtual void OnMediaFeaturesChanged(int index, Soft.VideoBase.DecoderFeatures feature)
        {
        }

        public virtual void OnMediaRefDone(int totalFrames, float frameRate)
        {
        }

        public virtual void ChangeWindowSelect(MediaDisplayWindow window, int index)
        {
        }


        public virtual void OnMediaSpeedChanged(Int32  speedIndex)
        {
        }
    }
}
