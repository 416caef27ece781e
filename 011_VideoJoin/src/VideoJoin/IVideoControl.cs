/*
 * Lets hot-key handling drive any player; IsPlaying can be set as well as read.
 */
namespace VideoJoin
{
    /// <summary>
    /// 快捷键控制的播放操作
    /// </summary>
    public interface IVideoControl
    {
        bool IsPlaying { get; set; }

        void PlayOrPause(bool flag);

        void PrevFrame();

        void NextFrame();

        void Slow();

        void Speed();
    }
}
