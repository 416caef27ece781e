/*
 * Loads one sample's structured data from a file beside the given path and builds the four
 * operators that edit it. InitData replaces the extension of url with .iis to get the data file
 * path. If that file exists, it unpacks the file and casts the result to SampleObject. If the file
 * is missing, or loading throws any exception, it starts from a new empty SampleObject. Only after
 * SampleObject is set does it construct the basic, car, thing and person operators, each given
 * this instance.
 */
using Soft.Core;
using StructuredDataLib;
using System.IO;

namespace TalvaFen
{
    public class SampleInfoOperator
    {
        private BasicInfoOperator _BasicInfoOperator;
        public BasicInfoOperator BasicInfoOperator
        {
            get
            {
                return _BasicInfoOperator;
            }
            set
            {
               _BasicInfoOperator=value;
            }
        }
        private CarInfoOperator _CarInfoOperator;
        public CarInfoOperator CarInfoOperator
        {
            get
            {
                return _CarInfoOperator;
            }
            set
            {
               _CarInfoOperator=value;
            }
        }
        private ThingInfoOperator _ThingInfoOperator;
        public ThingInfoOperator ThingInfoOperator
        {
            get
            {
                return _ThingInfoOperator;
            }
            set
            {
               _ThingInfoOperator=value;
            }
        }

        private ManInfoOperator _ManInfoOperator;
        public ManInfoOperator ManInfoOperator
        {
            get
            {
                return _ManInfoOperator;
            }
            set
            {
                _ManInfoOperator = value;
            }
        }


        #region 结构化数据对象

        /// <summary>
        /// 结构化数据对象
        /// </summary>
        private SampleObject _sampleObject;
        public SampleObject SampleObject
        {
            get
            {
                return _sampleObject;
            }
            set
            {
                _sampleObject = value;
            }
        }
        #endregion

        #region 构造函数

        public SampleInfoOperator(string url)
        {
            InitData(url);
        }

        /// <summary>
        /// Passes null, so InitData finds no file and starts with a new SampleObject.
        /// </summary>
        public SampleInfoOperator():this(null)
        {
           
        }
        #endregion

        #region 私有方法

        private void InitData(string url)
        {
            // Example: url "scans/a.jpg" gives "scans/a.iis". A null url gives null, and
            // File.Exists(null) returns false, so the else branch runs.
            string jsonfilePath = Path.ChangeExtension(url, ".iis");

            if (File.Exists(jsonfilePath))
            {
                try
                {
                    this.SampleObject = (SampleObject)Serializer.UnpackFullPathFile(jsonfilePath, typeof(SampleObject));
                    // SourceFileName records the url as passed, not the .iis path that was read.
                    this.SampleObject.SourceFileName = url;
                }
                catch
                {
                    // Any failure, including a cast to SampleObject that does not fit, discards
                    // the partial load; the new object is not given SourceFileName.
                    this._sampleObject = new SampleObject();
                }
            }
            else
            {
                this._sampleObject = new SampleObject();
            }

            // The operators are built after the sample object exists because ManInfoOperator reads
            // SampleObject in its constructor.
            this.BasicInfoOperator = new BasicInfoOperator(this);

            this.CarInfoOperator = new CarInfoOperator(this);

            this.ThingInfoOperator = new ThingInfoOperator(this);

            this.ManInfoOperator = new ManInfoOperator(this);
        }
        #endregion
    }
}
