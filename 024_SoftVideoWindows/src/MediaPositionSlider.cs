/*
 * Forwards play-bar actions to a MediaPlayer and maps speed indexes to frame-rate and speed
 * settings on its Provider. Play, pause, stop and frame stepping go through the MediaPlayer, so
 * they follow its global or single-player mode. Open, seek, speed and reverse act on Provider
 * directly. SetPlaySpeed turns a SpeedType into a PlaybackRate and PlaybackSpeed pair, and
 * GetPlaySpeed reads that pair back into a SpeedType.
 */
namespace Soft.Video.Windows
{
    public class MediaPositionSlider : MediaPlayControlBase {
        /// <summary>
        /// Leaves _mediaPlayer null, so Provider and every member that uses the player throw a
        /// NullReferenceException on an instance built this way.
        /// </summary>
        public MediaPositionSlider() {
        }
        private MediaPlayer _mediaPlayer;
        protected MediaPlayer MediaPlayer
        {
            get { return _mediaPlayer; }
        }

        protected MediaPositionSlider(MediaPlayer player)
        {
            _mediaPlayer = player;
        }

        protected Soft.VideoBase.IVideoPlayer Provider
        {
            get
            {
                return _mediaPlayer.Provider;
            }
        }
        protected bool _isPress = false;
        public virtual void OnOpen(string videoPath)
        {
            // Opens on Provider only, whatever the MediaPlayer's global mode.
            Provider.Open(videoPath);
        }

        public virtual void OnPlay()
        {
            _mediaPlayer.Play();
        }

        public virtual void OnPause()
        {
            _mediaPlayer.Pause();
        }

        public virtual void OnStop()
        {
            _mediaPlayer.Stop();
        }

        public virtual void OnSetToolTip()
        {
        }

        /// <summary>
        /// First resets the speed to X and reports that through OnMediaSpeedChanged, then reverses
        /// Provider only. MediaPlayer.ReversePlay, by contrast, reverses every playing player in
        /// global mode.
        /// </summary>
        public virtual void OnReversePlay()
        {
            OnSetPlaySpeed((int)SpeedType.X);
            OnMediaSpeedChanged((int)SpeedType.X);
            Provider.ReversePlay(); //快退/快进播放
        }

        public virtual void OnNextFrame()
        {
            _mediaPlayer.NextFrame();
        }

        public virtual void OnPrevFrame()
        {
            _mediaPlayer.PrevFrame();
        }

        public void OnSetPosition(int position) {
            Provider.Position = position;
        }
        /// <summary>设置媒体倍速</summary>
        public void OnSetPlaySpeed(int speedIndex) {
            SpeedType index = SpeedType.X;
            // Indexes 0 to 10 are cast straight to SpeedType; anything else, such as -1 or 11,
            // falls back to X.
            if (speedIndex >= 0 && speedIndex <= 10)
            {
                index = (SpeedType)speedIndex; 
            }
            SetPlaySpeed(index); 
        }

        private void SetPlaySpeed(SpeedType type)
        {
            switch (type)
            {
                case SpeedType.XS16:
                    // Slow speeds lower the frame rate, keep PlaybackSpeed at 1 and never go below
                    // 1. With ActualRate 32, XS4 gives 32 / 4 = 8. With ActualRate 8, XS16 gives
                    // less than 1, so the rate is raised to 1.
                    Provider.PlaybackRate = Provider.ActualRate / 16 >= 1 ? Provider.ActualRate / 16 : 1;//至少播放1FPS
                    Provider.PlaybackSpeed = 1;
                    break;
                case SpeedType.XS8:
                    Provider.PlaybackRate = Provider.ActualRate / 8 >= 1 ? Provider.ActualRate / 8 : 1;//至少播放1FPS
                    Provider.PlaybackSpeed = 1;
                    break;
                case SpeedType.XS4:
                    Provider.PlaybackRate = Provider.ActualRate / 4 >= 1 ? Provider.ActualRate / 4 : 1;//至少播放1FPS
                    Provider.PlaybackSpeed = 1;
                    break;
                case SpeedType.XS2:
                    Provider.PlaybackRate = Provider.ActualRate / 2 >= 1 ? Provider.ActualRate / 2 : 1;//至少播放1FPS
                    Provider.PlaybackSpeed = 1; 
                    break;
                case SpeedType.X:
                    Provider.PlaybackRate = Provider.ActualRate;
                    Provider.PlaybackSpeed = 1; 
                    break;
                case SpeedType.XF2:
                    // Fast speeds work differently. XF2 doubles the frame rate, XF4 doubles it and
                    // also sets PlaybackSpeed 2, and XF8 and above keep the actual rate and put
                    // the whole factor into PlaybackSpeed.
                    Provider.PlaybackRate = Provider.ActualRate * 2;
                    Provider.PlaybackSpeed = 1; 
                    break;
                case SpeedType.XF4:
                    Provider.PlaybackRate = Provider.ActualRate * 2;
                    Provider.PlaybackSpeed = 2; 
                    break;
                case SpeedType.XF8:
                    Provider.PlaybackRate = Provider.ActualRate;
                    Provider.PlaybackSpeed = 8;
                    break;
                case SpeedType.XF16:
                    Provider.PlaybackRate = Provider.ActualRate;
                    Provider.PlaybackSpeed = 16; 
                    break;
                case SpeedType.XF32:
                    Provider.PlaybackRate = Provider.ActualRate;
                    Provider.PlaybackSpeed = 32;
                    break;
                case SpeedType.XF64:
                    Provider.PlaybackRate = Provider.ActualRate;
                    Provider.PlaybackSpeed = 64;
                    break;
            }

        }

        /// <summary>获取媒体倍速对应下标</summary>
        protected int GetPlaySpeed()
        {
            SpeedType rate = SpeedType.X;

            // Order matters. PlaybackSpeed values 64 down to 8 are recognized first, and speed 2
            // is tested before the doubled-rate check: XF4 and XF2 both set PlaybackRate to
            // ActualRate * 2, and only PlaybackSpeed tells them apart.
            if (Provider.PlaybackSpeed == 64)
            {
                rate = SpeedType.XF64;
            }
            else if (Provider.PlaybackSpeed == 32)
            {
                rate = SpeedType.XF32;
            }
            else if (Provider.PlaybackSpeed == 16)
            {
                rate = SpeedType.XF16;
            }
            else if (Provider.PlaybackSpeed == 8)
            {
                rate = SpeedType.XF8;
            }
            else if (Provider.PlaybackRate == 0)
            {
                rate = SpeedType.X;
            }
            else if (Provider.PlaybackSpeed == 2)
            {
                rate = SpeedType.XF4;
            }
            else if (Provider.PlaybackRate == Provider.ActualRate * 2)
            {
                rate = SpeedType.XF2;
            }
            else if (Provider.PlaybackRate == Provider.ActualRate / 2)
            {
                rate = SpeedType.XS2;
            }
            else if (Provider.PlaybackRate == Provider.ActualRate / 4)
            {
                rate = SpeedType.XS4;
            }
            else if (Provider.PlaybackRate == Provider.ActualRate / 8)
            {
                rate = SpeedType.XS8;
            }
            else if (Provider.PlaybackRate == Provider.ActualRate / 16)
            {
                rate = SpeedType.XS16;
            }
            // If no branch matches, rate keeps its X default.
            return (int)rate;
        }
    }
}
