namespace StructuredDataLib
{
    /// <summary>
    /// 物品属性结构体
    /// </summary>
    [System.Serializable]
    public class ThingData : DataBase
    {
        /// <summary>
        /// 物品款式编码
        /// 款式编码：0201
        /// </summary>
        private int _thingStyleIndex;
        /// <summary>
        /// 物品颜色编码
        /// 颜色编码：02
        /// </summary>
        private int _thingColorIndex;
        /// <summary>
        /// 物品品牌
        ///品牌编码：02
        /// </summary>
        private string _thingBrand;
        /// <summary>
        /// 品相编码
        /// 品相编码：02
        /// </summary>
        private int _thingQualityIndex;
        /// <summary>
        /// 制造产地编码
        /// </summary>
        private int _thingSourcePlaceIndex;
        /// <summary>
        /// 设定款式
        /// </summary>
        private string _thingStyle;
        /// <summary>
        /// 物品价格 单位 分
        /// </summary>
        private int _thingPrice;
        /// <summary>
        /// 数量
        /// </summary>
        private int _thingCount;
        /// <summary>
        /// 描述信息
        /// </summary>
        private string _thingRemarks;


        public ThingData()
        {
        }
        /// <summary>
        /// 描述信息
        /// </summary>
        public string ThingRemarks { get => _thingRemarks; set => _thingRemarks = value; }
        /// <summary>
        /// 数量
        /// </summary>
        public int ThingCount { get => _thingCount; set => _thingCount = value; }
        /// <summary>
        /// 物品价格 单位 分
        /// </summary>
        public int ThingPrice { get => _thingPrice; set => _thingPrice = value; }
        /// <summary>
        /// 物品颜色编码
        /// 颜色编码：02
        /// </summary>
        public int ThingColorIndex { get => _thingColorIndex; set => _thingColorIndex = value; }
        /// <summary>
        /// 物品品牌
        ///品牌编码：02
        /// </summary>
        public string ThingBrand { get => _thingBrand; set => _thingBrand = value; }
        /// <summary>
        /// 品相编码
        /// 品相编码：02
        /// </summary>
        public int ThingQualityIndex { get => _thingQualityIndex; set => _thingQualityIndex = value; }
        /// <summary>
        /// 制造产地编码
        /// </summary>
        public int ThingSourcePlaceIndex { get => _thingSourcePlaceIndex; set => _thingSourcePlaceIndex = value; }
        /// <summary>
        /// 物品款式编码
        /// 款式编码：0201
        /// </summary>
        public int ThingStyleIndex { get => _thingStyleIndex; set => _thingStyleIndex = value; }
        /// <summary>
        /// 设定款式
        /// </summary>
        public string ThingStyle { get => _thingStyle; set => _thingStyle = value; }
        /// <summary>
        /// The copy holds only the base location, time, name and feature fields. The thing codes,
        /// brand, price, count, remarks and SourceFileName all come back as defaults.
        /// </summary>
        public override DataBase Clone()
        {
            return new ThingData()
            {
                Latitude = this.Latitude,
                Longitude = this.Longitude,
                Features = this.Features,
                TargetName = this.TargetName,
                OccurTime = this.OccurTime
            };
        }
    }
}
