/*
 * Holds eight float values as plain get/set properties with no logic: increases for x, y, width
 * and height, and start and end increases for x and y. No constructor assigns the fields, so each
 * one reads 0 until it is set.
 */
namespace VideoEditCommon
{
    class ObjectFeature
    {
        private float _xIncrease, _yIncrease;
        private float _wIncrease, _hIncrease;
        /// <summary>
        /// The start and end pairs are stored apart from the x/y pair above, and this class does
        /// nothing to keep them consistent with each other.
        /// </summary>
        private float _xStartIncrease, _yStartIncrease;
        private float _xEndIncrease, _yEndIncrease;
       
        public float XIncrease
        {
            set { _xIncrease = value; }
            get { return _xIncrease; }
        }
        public float YIncrease
        {
            set { _yIncrease = value; }
            get { return _yIncrease; }
        }
        public float WIncrease
        {
            set { _wIncrease = value; }
            get { return _wIncrease; }
        }
        public float HIncrease
        {
            set { _hIncrease = value; }
            get { return _hIncrease; }
        }
        public float XStartIncrease
        {
            set { _xStartIncrease = value; }
            get { return _xStartIncrease; }
       
        }
         public float YStartIncrease
        {
            set { _yStartIncrease = value; }
            get { return _yStartIncrease; }
         }
        public float XEndIncrease
        {
            set { _xEndIncrease = value; }
            get { return _xEndIncrease; }
        }
        public float YEndIncrease
        {
            set { _yEndIncrease = value; }
            get { return _yEndIncrease; }
        }
    }
}
