/*
 * A user control whose image element accepts drags of files, strings or video objects. The drop
 * handler turns any of these payloads into a sequence of paths and raises VideoAdded for the
 * window to act on. The control also follows the UI language, swapping the background picture when
 * the language is not Chinese. Through IDisplayControl it exposes that image element and its
 * dispatcher.
 */
namespace VideoJoin
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Controls;
    using System.Windows;
    using System.Windows.Media.Imaging;
    using System.Windows.Threading;

    public partial class VideoDisplay : UserControl, IDisplayControl
    {
        #region Event

        public event Action<VideoAddedEventArgs> VideoAdded;

        /// <summary>
        /// Handlers get only the event args, with no sender.
        /// </summary>
        private void OnVideoAdded(VideoAddedEventArgs e)
        {
            if (VideoAdded != null)
            {
                VideoAdded(e);
            }
        }

        #endregion

        #region Ctor

        public VideoDisplay()
        {
            InitializeComponent();

            // Subscribing and then calling LanguageChanged at once covers both the language at
            // construction time and later switches.
            NpLanguage.GetInstance().LanguageChanged += new EventHandler(VideoDisplay_LanguageChanged);
            LanguageChanged();
        }

        void VideoDisplay_LanguageChanged(object sender, EventArgs e)
        {
            LanguageChanged();
        }

        private void LanguageChanged()
        {
            // Only a non-Chinese language sets the image; for zh the source stays whatever the
            // XAML or an earlier call set.
            if (!NpLanguage.IsLanguageZh)
            {
                var uri = new Uri(@"/Resources/Common/BackGround_b.jpg", UriKind.Relative);
                this.imgPlayer.Source =  new BitmapImage(uri);
            }
        }
        #endregion

        #region PrivateMethod

        private void PicBack_DragDrop(object sender, System.Windows.DragEventArgs e)
        {
            object files = null;
            bool isfile = false;

            // The first format found wins, checked in this order. A payload that offers both
            // string and string[] is read as one string, and only a FileDrop sets isfile.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                files = e.Data.GetData(DataFormats.FileDrop);
                isfile = true;
            }
            else if (e.Data.GetDataPresent(typeof(string)))
            {
                // A single string becomes a one-element array, so handlers always see a sequence.
                files = new string[] { e.Data.GetData(typeof(string)).ToString() };
            }
            else if (e.Data.GetDataPresent(typeof(List<string>)))
            {
                // List<string> and string[] are passed through unchanged, since both are
                // IEnumerable<string>.
                files = e.Data.GetData(typeof(List<string>));
            }
            else if (e.Data.GetDataPresent(typeof(string[])))
            {
                files = e.Data.GetData(typeof(string[]));
            }
            else if (e.Data.GetDataPresent(typeof(VideoJoinBackData)))
            {
                var vmd = e.Data.GetData(typeof(VideoJoinBackData)) as VideoJoinBackData;
                if (vmd != null)
                {
                    // Only the path is taken from the dropped object; the rest is dropped.
                    files = new string[] { vmd.VideoPath };
                }
            }
            else if (e.Data.GetDataPresent(typeof(VideoFile)))
            {
                var vmd = e.Data.GetData(typeof(VideoFile)) as VideoFile;
                if (vmd != null)
                {
                    files = new string[] { vmd.FullName };
                }
            }

            // FileDrop data is a string[], so the cast succeeds. If no branch matched, or a custom
            // object was null, videoUrls is null.
            var videoUrls = files as IEnumerable<string>;

            // Raised on every drop, even an unrecognized one, with a null list and isfile false.
            OnVideoAdded(new VideoAddedEventArgs(videoUrls, isfile));
        }

        private void PicBack_DragEnter(object sender, System.Windows.DragEventArgs e)
        {
            // Files and the three string forms show Copy. Anything else, including
            // VideoJoinBackData and VideoFile, shows None, even though the drop handler reads
            // those two.
            if (e.Data.GetDataPresent(DataFormats.FileDrop)
                || e.Data.GetDataPresent(typeof(string))
                || e.Data.GetDataPresent(typeof(string[]))
                || e.Data.GetDataPresent(typeof(List<string>)))
            {
                e.Effects = DragDropEffects.Copy;
            }
            else
            {
                e.Effects = DragDropEffects.None;
            }
        }

        #endregion

        #region IDisplayControl动态输出方法

        /// <summary>
        /// Empty body: aspect-ratio requests through IDisplayControl have no effect on this
        /// control.
        /// </summary>
        public void SetDisplayAspectRatio(double aspectRatio)
        {
        }

        #endregion IDisplayControl动态输出方法

        #region IDisplayControl Members
        public Image Image
        {
            get 
            {
                return this.imgPlayer;
            }
        }

        /// <summary>
        /// Explicit implementation that returns the control's inherited Dispatcher, the thread that
        /// owns imgPlayer.
        /// </summary>
        Dispatcher IDisplayControl.Dispatcher
        {
            get
            {
                return this.Dispatcher;
            }
        }
        #endregion
    }
}
