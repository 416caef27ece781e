/*
 * Serializable record pairing a source image URL with one car, person and thing attribute object.
 * The constructor creates each of the three empty, so none starts out null.
 */
using System;
using System.Windows;

namespace StructuredDataLib
{
    /// <summary>
    /// 样例结构体
    /// </summary>
    [Serializable]
    public class SampleObject : DataBase
    {
        /// <summary>
        /// 构型数据结构体
        /// </summary>
        private CarData _carobj;
        /// <summary>
        /// 构型数据结构体
        /// </summary>
        private ManData _manobj;
        /// <summary>
        /// 构型数据结构体
        /// </summary>
        private ThingData _thingobj;

        /// <summary>
        /// 原图名称
        /// </summary>
        private String _sourceUrl;

        private object _tag;

        /// <summary>
        /// Chains with a null URL, so SourceUrl starts null but the three sub-objects are still
        /// created.
        /// </summary>
        public SampleObject()
            : this(null)
        {

        }

        public SampleObject(String url)
        {
            _sourceUrl = url;
            // The setters below can later replace these instances, including with null.
            _carobj = new CarData();
            _manobj = new ManData();
            _thingobj = new ThingData();
        }

        /// <summary>
        /// 构型数据结构体
        /// </summary>
        public CarData Carobj { get => _carobj; set => _carobj = value; }
        /// <summary>
        /// 构型数据结构体
        /// </summary>
        public ManData Manobj { get => _manobj; set => _manobj = value; }
        /// <summary>
        /// 构型数据结构体
        /// </summary>
        public ThingData Thingobj { get => _thingobj; set => _thingobj = value; }

        public string SourceUrl { get => _sourceUrl; set => _sourceUrl = value; }

        private object Tag { get => _tag; set => _tag = value; }

        public override DataBase Clone()
        {
            throw new NotSupportedException();
        }
    }

}
