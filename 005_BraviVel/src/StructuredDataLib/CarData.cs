using System;

namespace StructuredDataLib
{
    /// <summary>
    /// 车辆属性结构体: the car fields that CarInfoOperator edits. The Index fields are positions in the
    /// DictionaryFactory lists of the same theme.
    /// </summary>
    [Serializable]
    public class CarData : DataBase
    {
        /// <summary>
        /// Cloning a car record is not supported, as for a person record.
        /// </summary>
        public override DataBase Clone()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// 车牌
        /// </summary>
        public string CarNum { get; set; }
        /// <summary>
        /// 车辆型号编码
        /// </summary>
        public int CarModelIndex { get; set; }
        /// <summary>
        /// 车辆颜色编码
        /// </summary>
        public int CarColorIndex { get; set; }
        /// <summary>
        /// 车牌样式编码
        /// </summary>
        public int CarPlateStyleIndex { get; set; }
        /// <summary>
        /// 车牌颜色编码
        /// </summary>
        public int CarPlateColorIndex { get; set; }
        /// <summary>
        /// 车辆号牌籍属编码
        /// </summary>
        public int CarPlateStateIndex { get; set; }
        /// <summary>
        /// 被照射部位编码
        /// </summary>
        public int CarIrradiatedSiteIndex { get; set; }
        /// <summary>
        /// 车辆品牌编码
        /// </summary>
        public int CarBrandIndex { get; set; }
        /// <summary>
        /// 车辆备注
        /// </summary>
        public string CarRemarks { get; set; }
    }
}
