/*
 * Keeps the video players of a multi-window media player, grows that list on demand and sends each
 * player's events to virtual handlers. AllocatePlayer creates players through the owning
 * MediaPlayerBase and appends them, so each player's list position equals the index it was created
 * with. GetPlayWindow and EnsureSelectedPlayer use that position to match a player to its display
 * window and to the selected index. The base class acts only on frame rendering and aspect-ratio
 * changes; the other handlers are empty hooks for subclasses.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;

using Soft.Core;

namespace Soft.Video.Windows
{
    class InnerPlayerListBase : System.Collections.Generic.IEnumerable<Soft.VideoBase.IVideoPlayer>, System.Collections.IEnumerable, System.IDisposable
    {
        /// <summary>
        /// Owner that creates the players and supplies the window container, selected index, render
        /// settings and Invoke used below.
        /// </summary>
        protected MediaPlayerBase mediaPlayer;
        /// <summary>
        /// Position i holds the player created with index i and pairs with display window i; only
        /// AllocatePlayer adds to it.
        /// </summary>
        internal System.Collections.Generic.List<Soft.VideoBase.IVideoPlayer> basePlayers;
        /// <summary>
        /// Holds MediaPlayerBase.MaxWindows slots, all null until assigned.
        /// </summary>
        protected MediaItem[] mediaItems;

        /// <summary>
        /// Selects which CreateVideoPlayer overload AllocatePlayer calls; it is true unless the
        /// two-argument constructor passes false.
        /// </summary>
        protected bool singleFrameRenderOnPause = true;
        public InnerPlayerListBase(MediaPlayerBase mediaPlayer)
        {
            this.mediaPlayer = mediaPlayer;
            this.basePlayers = new List<Soft.VideoBase.IVideoPlayer>(MediaPlayerBase.MaxWindows);
            this.mediaItems = new MediaItem[MediaPlayerBase.MaxWindows];
        }

        public InnerPlayerListBase(MediaPlayerBase mediaPlayer, bool singleFrameRenderOnPause)
        {
            this.mediaPlayer = mediaPlayer;
            this.basePlayers = new List<Soft.VideoBase.IVideoPlayer>(MediaPlayerBase.MaxWindows);
            this.mediaItems = new MediaItem[MediaPlayerBase.MaxWindows];
            this.singleFrameRenderOnPause = singleFrameRenderOnPause;
        }
        /// <summary>
        /// Returns the slot as stored, null if it was never assigned; an index outside 0 to
        /// MaxWindows-1 throws IndexOutOfRangeException.
        /// </summary>
        public MediaItem GetMediaItemByIndex(int index)
        {
            return this.mediaItems[index];
        }
        /// <summary>
        /// Counts allocated players, which can be fewer than MaxWindows.
        /// </summary>
        public int Count
        {
            get
            {
                return this.basePlayers.Count;
            }
        }
        public Soft.VideoBase.IVideoPlayer this[int index]
        {
            get
            {
                return this.basePlayers[index];
            }
        }
        /// <summary>
        /// Adds players until the list holds playerCount; a count at or below the current size does
        /// nothing, so the list never shrinks. With 4 players and playerCount 9, num is 5 and
        /// players 4 to 8 are created, each given its future list position as index.
        /// </summary>
        protected internal void AllocatePlayer(int playerCount)
        {
            int num = playerCount - this.basePlayers.Count;
            for (int i = 0; i < num; i++)
            {
                // When singleFrameRenderOnPause is false, the overload also receives false and the
                // owner's memorySize.
                Soft.VideoBase.IVideoPlayer player = this.singleFrameRenderOnPause ? mediaPlayer.CreateVideoPlayer(this.basePlayers.Count) : this.mediaPlayer.CreateVideoPlayer(this.basePlayers.Count, false, this.mediaPlayer.memorySize);
                player.Renderer.AutoRenderEnabled = this.mediaPlayer.AutoD3DEnabled;
                // Each event is wired to this object's virtual handler of the same kind, so an
                // override in a subclass receives that event from every player.
                player.Renderer.FrameAspectRatioChanged += new EventHandler<Soft.VideoBase.FrameAspectRatioChangedEventArgs>(Renderer_FrameAspectRatioChanged);
                player.Renderer.FrameRendering += new EventHandler<Soft.VideoBase.FrameFeedbackEventArgs>(Renderer_FrameRendering);
                player.Renderer.FrameFeedback += new EventHandler<Soft.VideoBase.FrameFeedbackEventArgs>(Renderer_FrameFeedback);
                player.Renderer.FrameRendered += new EventHandler<Soft.VideoBase.FrameFeedbackEventArgs>(Renderer_FrameRendered);
                player.VideoStarted += new EventHandler(player_VideoStarted);
                player.VideoStopped += new EventHandler(player_VideoStopped);
                player.VideoDecodeStopped += new EventHandler(player_VideoDecodeStopped);
                player.VideoEnded += new EventHandler(player_VideoEnded);
                player.VideoOpened += new EventHandler<Soft.VideoBase.VideoOpenedEventArgs>(player_VideoOpened);
                player.VideoPaused += new EventHandler<Soft.VideoBase.VideoPausedEventArgs>(player_VideoPaused);
                player.VideoPositionChanged +=new EventHandler<Soft.VideoBase.VideoPositionChangedEventArgs>(player_VideoPositionChanged);
                player.VideoRefDone += new EventHandler(player_VideoRefDone);
                player.VideoFeaturesChanged += new EventHandler<Soft.VideoBase.VideoFeaturesChangedEventArgs>(player_VideoFeaturesChanged);
                player.VideoResumed += new EventHandler<Soft.VideoBase.VideoResumedEventArgs>(player_VideoResumed);
                this.basePlayers.Add(player);
            }
        }

        /// <summary>
        /// Looks up the window at the player's list position; a player not in the list gives
        /// IndexOf -1, which is not a valid window index.
        /// </summary>
        protected MediaDisplayWindow GetPlayWindow(Soft.VideoBase.IVideoPlayer player)
        {
            int index = basePlayers.IndexOf(player);
            return mediaPlayer.WindowContainer.MediaDisplayWindows[index];
        }

        /// <summary>
        /// Affects only players that exist now; players allocated later are not changed by this
        /// call.
        /// </summary>
        protected internal void SetIsEnablePipShow(bool flag)
        {
            foreach (Soft.VideoBase.IVideoPlayer player in basePlayers)
            {
                player.PipEnabled = flag;
            }
        }

        /// <summary>
        /// Empty hook subscribed for every player; subclasses override it and the hooks below.
        /// </summary>
        protected internal virtual void player_VideoOpened(object sender, Soft.VideoBase.VideoOpenedEventArgs e)
        {

        }

        protected internal virtual void player_VideoStarted(object sender, EventArgs e)
        {

        }
        protected internal virtual void player_VideoRefDone(object sender, EventArgs e)
        {

        }
        protected internal virtual void player_VideoFeaturesChanged(object sender, Soft.VideoBase.VideoFeaturesChangedEventArgs e)
        {

        }
        protected internal virtual void player_VideoPaused(object sender, Soft.VideoBase.VideoPausedEventArgs e)
        {

        }
        protected internal virtual void player_VideoResumed(object sender, Soft.VideoBase.VideoResumedEventArgs e)
        {

        }
        protected internal virtual void player_VideoStopped(object sender, EventArgs e)
        {

        }
        protected internal virtual void player_VideoDecodeStopped(object sender, EventArgs e)
        {
        }
        protected internal virtual void player_VideoEnded(object sender, EventArgs e)
        {

        }
        protected internal virtual void player_VideoPositionChanged(object sender, Soft.VideoBase.VideoPositionChangedEventArgs e)
        {

        }

        protected internal virtual void Renderer_FrameFeedback(object sender, Soft.VideoBase.FrameFeedbackEventArgs e)
        {

        }

        /// <summary>
        /// Reaches the player by casting the sender to MemoryRenderer. The window update goes
        /// through mediaPlayer.Invoke as a MethodInvoker that captures the window and the event's
        /// AspectRatio.
        /// </summary>
        protected internal virtual void Renderer_FrameAspectRatioChanged(object sender, Soft.VideoBase.FrameAspectRatioChangedEventArgs e)
        {
            Soft.VideoBase.IVideoPlayer player = ((Soft.VideoBase.MemoryRenderer)sender).Player;
            MediaDisplayWindow window = GetPlayWindow(player);
            mediaPlayer.Invoke(new MethodInvoker(() => window.SetDisplayAspectRatio(e.AspectRatio)));
        }

        /// <summary>
        /// Copies the decoded frame into a 24-bit RGB bitmap, converting by chroma type, then
        /// paints it on the player's display control through DrawingView, scaled to the control's
        /// width and height. Any exception is caught and dropped, so the frame is not shown and the
        /// error does not reach the renderer.
        /// </summary>
        protected internal virtual void Renderer_FrameRendering(object sender, Soft.VideoBase.FrameFeedbackEventArgs e)
        {
            Soft.VideoBase.IVideoPlayer player = ((Soft.VideoBase.MemoryRenderer)sender).Player;
            MediaDisplayWindow window = GetPlayWindow(player);
            try
            {
                using (Bitmap bitmap = new Bitmap(e.Data.Width, e.Data.Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb))
                {
                    System.Drawing.Imaging.BitmapData location = bitmap.LockBits(new Rectangle(0, 0, bitmap.Width, bitmap.Height), System.Drawing.Imaging.ImageLockMode.ReadWrite, bitmap.PixelFormat);
                    switch (e.Data.ChromaType)
                    {
                        case VideoBase.ChromaType._YV12:
                            break;
                        case VideoBase.ChromaType._NV12:
                            break;
                        case VideoBase.ChromaType._RGB32:
                            Utils.YuvUtil_V2.Rgb32ToRgb24(e.Data.Buffer, (IntPtr)location.Scan0, bitmap.Width, bitmap.Height);
                            break;
                        case VideoBase.ChromaType.YV12:
                            Utils.YuvUtil_V2.Yv12ToRgb24Downward(e.Data.Buffer, (IntPtr)location.Scan0, bitmap.Width, bitmap.Height);
                            break;
                        case VideoBase.ChromaType.RGB32:
                            Utils.YuvUtil_V2.Rgb32ToRgb24(e.Data.Buffer, (IntPtr)location.Scan0, bitmap.Width, bitmap.Height);
                            break;
                        case VideoBase.ChromaType.RGB24:
                            // Copies row by row because the bitmap's Stride is padded to a
                            // multiple of 4 bytes while source rows are packed at Width*3; at
                            // width 101 a source row is 303 bytes but bitmap rows start 304 bytes
                            // apart.
                            for (int y = 0; y < bitmap.Height; y++)
                                Win32API.CopyMemory(location.Scan0 + y * location.Stride, e.Data.Buffer + y * bitmap.Width * 3, (uint)(bitmap.Width * 3));
                            break;
                        case VideoBase.ChromaType.I420:
                            SDK.YuvUtil_FFmpeg.Yv12UVToRgb24(e.Data.Buffer, (IntPtr)location.Scan0, bitmap.Width, bitmap.Height);
                            break;
                        case VideoBase.ChromaType.NV12:
                            Utils.YuvUtil_V2.Nv12ToRgb24Downward(e.Data.Buffer, (IntPtr)location.Scan0, bitmap.Width, bitmap.Height);
                            break;
                        case VideoBase.ChromaType.GRAY8:
                            break;
                        case VideoBase.ChromaType.YUV444:
                            break;
                        case VideoBase.ChromaType.YUV411:
                            break;
                        case VideoBase.ChromaType.UNKNOWN:
                            break;
                    }

                    // GDI+ cannot draw a bitmap while its bits are locked, so the unlock comes
                    // before drawing.
                    bitmap.UnlockBits(location);

                    if (!(window.IsDisposed && window.DisplayControl.IsDisposed && window.Disposing) || !window.DisplayControl.Disposing)
                    {
                        using (var graphics = window.DisplayControl.CreateGraphics())
                        {
                            try
                            {
                                DrawingView.OnDrawingView(graphics, bitmap, window.DisplayControl.Width, window.DisplayControl.Height);
                            }
                            catch (Exception ex) { }
                        }
                    }
                    bitmap.Dispose();
                }
            }
            catch (Exception ex) { }
        }

        protected internal virtual void Renderer_FrameRendered(object sender, Soft.VideoBase.FrameFeedbackEventArgs e)
        {

        }

        /// <summary>
        /// True only when player is the same object as the entry at the owner's SelectedIndex; a
        /// SelectedIndex beyond the allocated players makes the indexer throw.
        /// </summary>
        protected bool EnsureSelectedPlayer(Soft.VideoBase.IVideoPlayer player)
        {
            return ((Soft.VideoBase.IVideoPlayer)((object)player) == this.basePlayers[this.mediaPlayer.SelectedIndex]);
        }

        /// <summary>
        /// An explicit implementation, so it runs only through an IDisposable reference; it
        /// disposes each player but leaves the list itself unchanged.
        /// </summary>
        void System.IDisposable.Dispose()
        {
            foreach (Soft.VideoBase.IVideoPlayer item in this.basePlayers)
            {
                ((IDisposable)item).Dispose();
            }
        }

        /// <summary>
        /// Enumerates the list directly, so allocating players during a foreach over this object
        /// throws InvalidOperationException.
        /// </summary>
        public IEnumerator<Soft.VideoBase.IVideoPlayer> GetEnumerator()
        {
            return ((IEnumerable<Soft.VideoBase.IVideoPlayer>)this.basePlayers).GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }
}
