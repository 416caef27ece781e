namespace Soft.Video.Windows
{
    /// <summary>
    /// The A-B segment of a window's repeat play: first and last frame. Compared by value.
    /// </summary>
    public struct MediaAbLoopPosition
    {
        public MediaAbLoopPosition(int startPosition, int endPosition)
        {
            StartPosition = startPosition;
            EndPosition = endPosition;
        }

        public int StartPosition { get; private set; }

        public int EndPosition { get; private set; }

        public static bool operator ==(MediaAbLoopPosition a, MediaAbLoopPosition b)
        {
            return a.StartPosition == b.StartPosition && a.EndPosition == b.EndPosition;
        }

        public static bool operator !=(MediaAbLoopPosition a, MediaAbLoopPosition b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            return obj is MediaAbLoopPosition && this == (MediaAbLoopPosition)obj;
        }

        public override int GetHashCode()
        {
            return StartPosition * 397 ^ EndPosition;
        }
    }
}
