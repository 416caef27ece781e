/*
 * Two nested InnerPlayerListBase subclasses turn each player's events into play bar updates and
 * this control's public events. Both forward to the play bar only when
 * EnsureSelectedPlayer(player) returns true, yet raise the control's events for every player. Both
 * jump back to the segment start when a looping player reaches its AB end. The basePlayers.IndexOf
 * result serves as the window index for the AB arrays and event arguments. InnnerPlayerList sends
 * plain VideoStatus values and draws frames itself; OVInnnerPlayerList keeps a MediaItem per index
 * in mediaItems and sends OVMediaStatusChangedEventArgs built from it.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

using Soft.Core;
using Soft.Logging;
using Soft.Utils;
using Soft.VideoBase;

namespace Soft.Video.Windows
{
    public partial class MediaPlayerBase : UserControl
    {

        #region Nested types

        /// <summary>
        /// Converts each rendered frame to a 24-bit bitmap and draws it onto the player's display
        /// control.
        /// </summary>
        internal class InnnerPlayerList : InnerPlayerListBase
        {
            internal InnnerPlayerList(MediaPlayerBase mediaPlayer)
                : base(mediaPlayer)
            {
            }

            #region IInnerPlayerList 成员

            protected internal override void player_VideoOpened(object sender, VideoOpenedEventArgs e)
            {
                IVideoPlayer player = (IVideoPlayer)sender;

                // The play bar hears Opened only for a successful open of the selected player, but
                // MediaOpened is raised with the same arguments in every case.
                if (EnsureSelectedPlayer(player))
                {
                    //系统驱动更新菜单栏时 e.OpenSuccess已经置为true。
                    if (e.OpenSuccess)
                    {
                        mediaPlayer.MediaPlayBar.OnMediaStatusChanged(VideoStatus.Opened);
                    }
                }
                mediaPlayer.OnMediaOpened(e);
            }

            protected internal override void player_VideoStarted(object sender, EventArgs e)
            {
                IVideoPlayer player = (IVideoPlayer)sender;

                int index = basePlayers.IndexOf(player);

                //检查是否当前选择中的窗口。
                if (EnsureSelectedPlayer(player))
                {
                    mediaPlayer.MediaPlayBar.OnMediaStatusChanged(VideoStatus.Started);
                }
                mediaPlayer.OnMediaStarted(new VideoStartedEventArgs(player, index));
            }

            /// <summary>
            /// 视频来源类型改变（通过该状态可获取判断到被播放界面是否为多机位视频）。
            /// 备注注：视频机文件源有三种类型
            /// VirtualTelevision_UNK,              //未知
            ///VirtualTelevision_Common,           //普通多媒体文件
            ///VirtualTelevision_Encoder,          //镜像产品发出的多机位文件
            ///VirtualTelevision_EncoderDecoder    //解码端自行解码的多机位 
            /// </summary>
            /// <param name="sender"></param>
            /// <param name="e"></param>
            protected internal override void player_VideoRefDone(object sender, EventArgs e)
            {
                IVideoPlayer player = (IVideoPlayer)sender;

                if (EnsureSelectedPlayer(player))
                {
                    // A selected player that reports no frames leaves the play bar as it was, so
                    // its length and rate are not set to zero.
                    if (player.FrameCount > 0)
                    {
                        mediaPlayer.MediaPlayBar.OnMediaRefDone(player.FrameCount, player.ActualRate);
                    }
                }
            }

            protected internal override void player_VideoFeaturesChanged(object sender, VideoFeaturesChangedEventArgs e)
            {
                IVideoPlayer player = (IVideoPlayer)sender;
                int index = basePlayers.IndexOf(player);
                // Feature changes reach the play bar for every player, not only the selected one,
                // together with that player's index.
                mediaPlayer.MediaPlayBar.OnMediaFeaturesChanged(index, e.Features);
            }

            protected internal override void player_VideoPaused(object sender, VideoPausedEventArgs e)
            {
                IVideoPlayer player = (IVideoPlayer)sender;
                if (EnsureSelectedPlayer(player))
                {
                    mediaPlayer.MediaPlayBar.OnMediaStatusChanged(VideoStatus.Paused);
                }
                MediaDisplayWindow wnd = GetPlayWindow(player);
                mediaPlayer.OnMediaPaused(e);
            }

            protected internal override void player_VideoResumed(object sender, VideoResumedEventArgs e)
            {
                IVideoPlayer player = (IVideoPlayer)sender;
                int index = basePlayers.IndexOf(player);

                if (EnsureSelectedPlayer(player))
                {
                    mediaPlayer.MediaPlayBar.OnMediaStatusChanged(VideoStatus.Started);
                }
                mediaPlayer.OnMediaResumed(new MediaPlayerEventArgs(player, index));
            }

            protected internal override void player_VideoStopped(object sender, EventArgs e)
            {
                IVideoPlayer player = (IVideoPlayer)sender;

                int index = basePlayers.IndexOf(player);

                if (EnsureSelectedPlayer(player))
                {
                    mediaPlayer.MediaPlayBar.OnMediaStatusChanged(VideoStatus.Stoped);
                }
                MediaDisplayWindow wnd = GetPlayWindow(player);
                // The refresh here runs directly on the calling thread, whereas the ended handler
                // marshals its refresh onto the UI thread with Invoke.
                wnd.Refresh();
                 mediaPlayer.OnMediaStoped(new MediaPlayerEventArgs(player, index));
            }

            protected internal override void player_VideoDecodeStopped(object sender, EventArgs e)
            {
                IVideoPlayer player = (IVideoPlayer)sender;
                int index = basePlayers.IndexOf(player);
                if (EnsureSelectedPlayer(player))
                {
                    mediaPlayer.MediaPlayBar.OnMediaStatusChanged(VideoStatus.DecodeStoped);
                }
                mediaPlayer.OnMediaDecodeStoped(new MediaPlayerEventArgs(player, index));
            }

            /// <summary>
            /// 播放到结尾了正常播放器结束播放(到达默认设置次数则停止播放,否则重新开始周而复始播放)\停止播放镜像多机位片段播放\VVD磁盘阵列播放 4种情况
            /// </summary>
            /// <param name="sender"></param>
            /// <param name="e"></param>
            protected internal override void player_VideoEnded(object sender, EventArgs e)
            {
                IVideoPlayer player = (IVideoPlayer)sender;
                int index = basePlayers.IndexOf(player);
                if (EnsureSelectedPlayer(player))
                {
                    mediaPlayer.MediaPlayBar.OnMediaStatusChanged(VideoStatus.Stoped);
                }
                // Invoke blocks until the UI thread has refreshed the window. MediaEnded is raised
                // afterwards on the thread that raised VideoEnded.
                mediaPlayer.Invoke(new MethodInvoker(() =>
                {
                    MediaDisplayWindow wnd = GetPlayWindow(player);
                    wnd.Refresh();
                }));
                mediaPlayer.OnMediaEnded(new MediaPlayerEventArgs(player, index));
            }

            protected internal override void player_VideoPositionChanged(object sender, VideoPositionChangedEventArgs e)
            {
                IVideoPlayer player = (IVideoPlayer)sender;
                if (EnsureSelectedPlayer(player))
                {
                    // For the selected player, a zero rate or frame count returns early and also
                    // skips the AB loop check below. Other players never take this early return.
                    if (player.ActualRate <= 0 || player.FrameCount <= 0)
                    {
                        return;
                    }
                    mediaPlayer.MediaPlayBar.OnMediaPositionChanged(e.Position, player.ActualRate);
                }
                int wndIndex = basePlayers.IndexOf(player);

                MediaAbLoopPosition pos = mediaPlayer.AbLoopPositions[wndIndex];
                // Looping is checked for every player. With a segment of 100–200, reaching
                // position 200 or beyond jumps back to 100.
                if (mediaPlayer.AbLoopFlags[wndIndex])
                {
                    if (pos.EndPosition <= e.Position)
                    {
                        player.Position = pos.StartPosition;
                    }
                }
            }

            protected internal override void Renderer_FrameFeedback(object sender, FrameFeedbackEventArgs e)
            {
            }
            protected internal override void Renderer_FrameRendered(object sender, FrameFeedbackEventArgs e)
            {
                IVideoPlayer player = ((MemoryRenderer)sender).Player;
                MediaDisplayWindow window = GetPlayWindow(player);
            }
            protected internal override void Renderer_FrameAspectRatioChanged(object sender, FrameAspectRatioChangedEventArgs e)
            {
                IVideoPlayer player = ((MemoryRenderer)sender).Player;
                MediaDisplayWindow window = GetPlayWindow(player);

                // The aspect ratio is applied on the UI thread, and this thread waits until it has
                // been applied.
                mediaPlayer.Invoke(new MethodInvoker(
                                       () => window.SetDisplayAspectRatio(e.AspectRatio)));
            }

            protected internal override void Renderer_FrameRendering(object sender, FrameFeedbackEventArgs e)
            {
                IVideoPlayer player = ((MemoryRenderer)sender).Player;
                MediaDisplayWindow window = GetPlayWindow(player);
                FrameDataEventArgs frame = (FrameDataEventArgs)e;
                // A new bitmap is created and disposed for each frame. Chroma types with no
                // conversion below leave it unfilled and draw it as allocated.
                using (Bitmap bitmap = new Bitmap(frame.Data.Width, frame.Data.Height, PixelFormat.Format24bppRgb))
                {
                    BitmapData bitmapData = bitmap.LockBits(new Rectangle(0, 0, bitmap.Width, bitmap.Height), ImageLockMode.ReadWrite, bitmap.PixelFormat);
                    // 必须要做的工作个，把图像数据流转化为需要渲染的格式
                    //填充bitmapdata
                    switch (frame.Data.ChromaType)
                    {
                        case ChromaType.NONE:
                            break;
                        case ChromaType.RV8:
                            break;
                        case ChromaType.UNKNOWN:
                            // Copies frame.Data.Size bytes in one block, so the source must
                            // already use the bitmap's row stride and must not be larger than the
                            // bitmap's buffer.
                            Win32API.CopyMemory(bitmapData.Scan0, frame.Data.Buffer, (uint)frame.Data.Size);
                            break;
                        case ChromaType.RV16:
                            break;
                        case ChromaType.RV24:
                            // Copied one row at a time because GDI+ pads each bitmap row to a
                            // multiple of 4 bytes, while source rows are packed at width × 3. For
                            // example, a width of 101 gives 303-byte source rows and a stride of
                            // 304.
                            for (int y = 0; y < bitmap.Height; y++)
                            {
                                Win32API.CopyMemory(new IntPtr(bitmapData.Scan0.ToInt64() + (long)y * bitmapData.Stride), new IntPtr(frame.Data.Buffer.ToInt64() + (long)y * bitmap.Width * 3), (uint)(bitmap.Width * 3));
                            }
                            break;
                        case ChromaType.RGB32:
                            YuvUtil_V2.Rgb32ToRgb24(frame.Data.Buffer, bitmapData.Scan0, bitmap.Width, bitmap.Height);
                            break;
                        case ChromaType.ARGB:
                            YuvUtil_V2.Yv12UVToRgb24Downward(frame.Data.Buffer, bitmapData.Scan0, bitmap.Width, bitmap.Height);
                            break;
                        case ChromaType.I420://平面视频正片
                            YuvUtil.Yv12UVToRgb24Downward(frame.Data.Buffer, bitmapData.Scan0, bitmap.Width, bitmap.Height);
                            break;
                        case ChromaType.YV12://平面视频反片
                            break;
                        case ChromaType.RGBP:
                            break;
                        case ChromaType.RGB565:
                            break;
                        case ChromaType.YUY2:
                            break;
                    }
                    // Must be unlocked before DrawImage, because a bitmap that is still locked
                    // cannot be drawn.
                    bitmap.UnlockBits(bitmapData);
                    // Drawn straight onto the control rather than in Paint, so the image is not
                    // kept. A repaint of the control can overwrite it until the next frame
                    // arrives.
                    // A frame that arrives while the player is closed (MediaPlayer stops its players only once
                    // its windows are disposed) is dropped, as the base class drops it.
                    try
                    {
                        using (System.Drawing.Graphics graphic2 = window.DisplayControl.CreateGraphics())
                        {
                            graphic2.DrawImage(bitmap, window.DisplayControl.ClientRectangle);
                        }
                    }
                    catch (ObjectDisposedException) { }
                }
            }
            #endregion
        }

        /// <summary>
        /// Records each window's media state in a MediaItem and reports every change to the play
        /// bar as an OVMediaStatusChangedEventArgs carrying that item.
        /// </summary>
        internal class OVInnnerPlayerList : InnerPlayerListBase
        {
            public OVInnnerPlayerList(MediaPlayerBase mediaPlayer) : base(mediaPlayer)
            {
            }

            public OVInnnerPlayerList(MediaPlayerBase mediaPlayer, Boolean singleFrameRenderOnPause) : base(mediaPlayer, singleFrameRenderOnPause)
            {
            }

            #region IInnerPlayerList 成员

            protected internal override void player_VideoOpened(object sender, VideoOpenedEventArgs e)
            {
                IVideoPlayer player = (IVideoPlayer)sender;
                int index = basePlayers.IndexOf(player);
                // Handlers of MediaOpened receive the window index inside the arguments.
                e.Index = index; //YF2多路磁盘阵列API接口打开总线顺序不定问题,现在进行添加

                // Each open replaces the window's item, clearing the frame count, rate, features,
                // position and segment flag recorded for earlier media. The other handlers create
                // an item only if none exists.
                mediaItems[index] = new MediaItem(player.Url);
                if (EnsureSelectedPlayer(player))
                {
                    //系统驱动更新菜单栏时 e.OpenSuccess已经置为true。
                    if (e.OpenSuccess)
                    {
                        OVMediaStatusChangedEventArgs args = new OVMediaStatusChangedEventArgs(player, mediaItems[index], index, MediaPlayState.VideoOpened);
                        mediaPlayer.MediaPlayBar.OnMediaStatusChanged(args);
                    }
                }
                mediaPlayer.OnMediaOpened(e);
            }

            protected internal override void player_VideoStarted(object sender, EventArgs e)
            {
                IVideoPlayer player = (IVideoPlayer)sender;
                int index = basePlayers.IndexOf(player);

                if (mediaItems[index] == null)
                {
                    mediaItems[index] = new MediaItem(player.Url);
                }
                MediaItem item = mediaItems[index];
                //检查是否当前选择中的窗口。
                if (EnsureSelectedPlayer(player))
                {
                    OVMediaStatusChangedEventArgs args = new OVMediaStatusChangedEventArgs(player, item, index, MediaPlayState.VideoStarted);
                    mediaPlayer.MediaPlayBar.OnMediaStatusChanged(args);
                }
                // Arguments sent by the player are passed on unchanged when they are already
                // VideoStartedEventArgs; otherwise new ones are built with the window index.
                VideoStartedEventArgs videoStartedEventArgs = e as VideoStartedEventArgs;
                if (videoStartedEventArgs == null)
                    videoStartedEventArgs = new VideoStartedEventArgs(player, index);
                mediaPlayer.OnMediaStarted(videoStartedEventArgs);
            }

            /// <summary>
            /// 视频来源类型改变（通过该状态可获取判断到被播放界面是否为多机位视频）。
            /// 备注注：视频机文件源有三种类型
            /// VirtualTelevision_UNK,              //未知
            ///VirtualTelevision_Common,           //普通多媒体文件
            ///VirtualTelevision_Encoder,          //镜像产品发出的多机位文件
            ///VirtualTelevision_EncoderDecoder    //解码端自行解码的多机位 
            /// </summary>
            /// <param name="sender"></param>
            /// <param name="e"></param>
            protected internal override void player_VideoRefDone(object sender, EventArgs e)
            {
                IVideoPlayer player = (IVideoPlayer)sender;
                int index = basePlayers.IndexOf(player);
                if (mediaItems[index] == null)
                {
                    mediaItems[index] = new MediaItem(player.Url);
                }
                MediaItem item = mediaItems[index];

                // The segment flag changes only when the player sends
                // VideoIsSegementPlayEventArgs; any other arguments keep the previous value.
                VideoIsSegementPlayEventArgs evt = e as VideoIsSegementPlayEventArgs;
                if (evt != null)
                {
                    item.IsSegementPlay = evt.Segement;
                }

                // Frame count and rate are stored for every player. The play bar hears of them
                // only for the selected player with frames, but MediaRefDone is raised in every
                // case.
                item.FrameCount = player.FrameCount;
                item.FrameRate = player.ActualRate;
                if (EnsureSelectedPlayer(player))
                {
                    if (player.FrameCount > 0)
                    {
                        OVMediaStatusChangedEventArgs args = new OVMediaStatusChangedEventArgs(player, item, index, MediaPlayState.VideoRefDone);
                        mediaPlayer.MediaPlayBar.OnMediaStatusChanged(args);
                    }
                }
                mediaPlayer.OnMediaRefDone(new MediaPlayerEventArgs(player, index));
            }

            protected internal override void player_VideoFeaturesChanged(object sender, VideoFeaturesChangedEventArgs e)
            {
                IVideoPlayer player = (IVideoPlayer)sender;
                int index = basePlayers.IndexOf(player);
                if (mediaItems[index] == null)
                {
                    mediaItems[index] = new MediaItem(player.Url);
                }
                MediaItem item = mediaItems[index];
                item.Features = e.Features;
                OVMediaStatusChangedEventArgs args = new OVMediaStatusChangedEventArgs(player, item, index, MediaPlayState.VideoFeatures);
                // Like the plain list, this reaches the play bar for every player, not only the
                // selected one.
                mediaPlayer.MediaPlayBar.OnMediaStatusChanged(args);
            }

            protected internal override void player_VideoPaused(object sender, VideoPausedEventArgs e)
            {
                IVideoPlayer player = (IVideoPlayer)sender;
                int index = basePlayers.IndexOf(player);
                if (mediaItems[index] == null)
                {
                    mediaItems[index] = new MediaItem(player.Url);
                }
                MediaItem item = mediaItems[index];
                if (EnsureSelectedPlayer(player))
                {
                    // Only a forward pause counts as VideoPaused. A reverse pause, or any status
                    // other than Paused, is reported as VideoRWPaused.
                    MediaPlayState state = e.Status == VideoStatus.Paused && !e.IsReverse ? MediaPlayState.VideoPaused : MediaPlayState.VideoRWPaused;
                    OVMediaStatusChangedEventArgs args = new OVMediaStatusChangedEventArgs(player, item, index, state);
                    mediaPlayer.MediaPlayBar.OnMediaStatusChanged(args);
                }
                MediaDisplayWindow wnd = GetPlayWindow(player);
                mediaPlayer.OnMediaPaused(e);
            }

            protected internal override void player_VideoResumed(object sender, VideoResumedEventArgs e)
            {
                IVideoPlayer player = (IVideoPlayer)sender;
                int index = basePlayers.IndexOf(player);
                if (mediaItems[index] == null)
                {
                    mediaItems[index] = new MediaItem(player.Url);
                }
                MediaItem item = mediaItems[index];
                if (EnsureSelectedPlayer(player))
                {
                    // Only forward playback with status Started counts as VideoPlaying; every
                    // other combination is reported as VideoRWPlaying.
                    MediaPlayState state = e.Status == VideoStatus.Started && !e.IsReverse ? MediaPlayState.VideoPlaying : MediaPlayState.VideoRWPlaying;
                    OVMediaStatusChangedEventArgs args = new OVMediaStatusChangedEventArgs(player, item, index, state);
                    mediaPlayer.MediaPlayBar.OnMediaStatusChanged(args);
                }

                MediaDisplayWindow wnd = GetPlayWindow(player);
                mediaPlayer.OnMediaResumed(new MediaPlayerEventArgs(player, index));
            }

            protected internal override void player_VideoStopped(object sender, EventArgs e)
            {
                IVideoPlayer player = (IVideoPlayer)sender;

                int index = basePlayers.IndexOf(player);
                if (mediaItems[index] == null)
                {
                    mediaItems[index] = new MediaItem(player.Url);
                }
                MediaItem item = mediaItems[index];
                // Stopping clears the segment flag, and it stays cleared until a later ref-done
                // callback sets it from VideoIsSegementPlayEventArgs.
                mediaItems[index].IsSegementPlay = false;
                if (EnsureSelectedPlayer(player))
                {
                    OVMediaStatusChangedEventArgs args = new OVMediaStatusChangedEventArgs(player, item, index, MediaPlayState.VideoStopped);
                    mediaPlayer.MediaPlayBar.OnMediaStatusChanged(args);
                }
                MediaDisplayWindow wnd = GetPlayWindow(player);
                wnd.Refresh();

                mediaPlayer.OnMediaStoped(new MediaPlayerEventArgs(player, index));
            }

            protected internal override void player_VideoDecodeStopped(object sender, EventArgs e)
            {
                IVideoPlayer player = (IVideoPlayer)sender;
                int index = basePlayers.IndexOf(player);
                if (mediaItems[index] == null)
                {
                    mediaItems[index] = new MediaItem(player.Url);
                }
                MediaItem item = mediaItems[index];
                if (EnsureSelectedPlayer(player))
                {
                    OVMediaStatusChangedEventArgs args = new OVMediaStatusChangedEventArgs(player, item, index, MediaPlayState.VideoDecodeStop);
                    mediaPlayer.MediaPlayBar.OnMediaStatusChanged(args);
                }
                mediaPlayer.OnMediaDecodeStoped(new MediaPlayerEventArgs(player, index));
            }

            /// <summary>
            /// 播放到结尾了正常播放器结束播放(到达默认设置次数则停止播放,否则重新开始周而复始播放)\停止播放镜像多机位片段播放\VVD磁盘阵列播放 4种情况
            /// </summary>
            /// <param name="sender"></param>
            /// <param name="e"></param>
            protected internal override void player_VideoEnded(object sender, EventArgs e)
            {
                IVideoPlayer player = (IVideoPlayer)sender;
                int index = basePlayers.IndexOf(player);
                if (mediaItems[index] == null)
                {
                    mediaItems[index] = new MediaItem(player.Url);
                }
                MediaItem item = mediaItems[index];
                if (EnsureSelectedPlayer(player))
                {
                    OVMediaStatusChangedEventArgs args = new OVMediaStatusChangedEventArgs(player, item, index, MediaPlayState.VideoEnded);
                    mediaPlayer.MediaPlayBar.OnMediaStatusChanged(args);
                }
                // Unlike the plain list, a missing window is skipped and errors are logged inside
                // the UI-thread call, so they do not propagate out of Invoke into the player's
                // thread.
                mediaPlayer.Invoke(new MethodInvoker(() =>
                {
                    try
                    {
                        MediaDisplayWindow wnd = GetPlayWindow(player);
                        if (wnd != null)
                            wnd.Refresh();
                    }
                    catch (Exception ex)
                    {
                        SoftLogger.Logger.Error(ex.ToString());
                    }
                }));
                mediaPlayer.OnMediaEnded(new MediaPlayerEventArgs(player, index));
            }

            protected internal override void player_VideoPositionChanged(object sender, VideoPositionChangedEventArgs e)
            {
                IVideoPlayer player = (IVideoPlayer)sender;
                int index = basePlayers.IndexOf(player);
                if (mediaItems[index] == null)
                {
                    mediaItems[index] = new MediaItem(player.Url);
                }
                MediaItem item = mediaItems[index];
                // The position is recorded before the early return, so the item stays current even
                // when the play bar is not told.
                item.Postion = e.Position;
                if (EnsureSelectedPlayer(player))
                {
                    if (player.ActualRate <= 0 || player.FrameCount <= 0)
                    {
                        return;
                    }
                    OVMediaStatusChangedEventArgs args = new OVMediaStatusChangedEventArgs(player, item, index, MediaPlayState.VideoPostionChanged);
                    mediaPlayer.MediaPlayBar.OnMediaStatusChanged(args);
                }
                MediaAbLoopPosition pos = mediaPlayer.AbLoopPositions[index];
                // The same looping rule as in the plain list: at or past the segment end, the
                // player returns to the segment start.
                if (mediaPlayer.AbLoopFlags[index])
                {
                    if (pos.EndPosition <= e.Position)
                    {
                        player.Position = pos.StartPosition;
                    }
                }
            }
            #endregion
        }
        #endregion
    }
}
