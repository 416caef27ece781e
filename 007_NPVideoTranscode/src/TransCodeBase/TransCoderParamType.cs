/*
 * Carries the settings for one job into TransCoderAbstract.Create: source and destination paths,
 * initial state, coder type, support flag, frame size, quality preset, rate or quantizer value,
 * and the public Angle field. Values are stored as given, with no checks.
 */
using Soft.VideoBase;

namespace TransCodeBase
{
    public class TransCoderParamType
    {
        private string _oldUrl;

        private string _newUrl;

        private TransCoderState _state;

        private TranscoderType _coderType;

        private bool _isSupport;

        private int _width;

        private int _height;

        /// <summary>
        /// 0：高质量低速度(比较耗时)；1：中等质量中等速度；2：低质量高速度(文件会比较大)；
        /// </summary>
        private int _encodeQualityType;

        private int _bitRateOrQuantificatio;

        public int Angle;

        /// <summary>
        /// SrcUrl is stored in _oldUrl and DstUrl in _newUrl.
        /// </summary>
        public string SrcUrl
        {
            get { return _oldUrl; }
            set { _oldUrl = value; }
        }

        public string DstUrl
        {
            get { return _newUrl; }
            set { _newUrl = value; }
        }

        public TransCoderState State
        {
            get { return _state; }
            set { _state = value; }
        }

        public TranscoderType CoderType
        {
            get { return _coderType; }
            set{ _coderType=value; }
        }

        /// <summary>
        /// 通序列认支持返回true
        /// </summary>
        public bool IsSupport
        {
            get { return _isSupport; }
            set { _isSupport= value; }
        }

        public int Width
        {
            get { return _width; }
            set{ _width = value; }
        }

        public int Height
        {
            get { return _height; }
            set { _height= value; }
        }
        /// <summary>
        /// 编码质量类型
        /// 0：高质量低速度(比较耗时)；
        /// 1:中等质量中等速度；
        /// 2:低质量高速度(文件大)
        /// </summary>
        public int EncodeQualityType
        {
            get { return _encodeQualityType; }
            set{ _encodeQualityType = value;}
        }
        /// <summary>
        /// 码率或者量化值
        /// </summary>
        public int BitRateOrQuantificatio
        {
            get { return _bitRateOrQuantificatio; }
            set{ _bitRateOrQuantificatio= value;}
        }
    }
}
