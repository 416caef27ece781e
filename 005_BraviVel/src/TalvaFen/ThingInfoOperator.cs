/*
 * Wraps the item part of a sample record. Each read/write property reads or writes one field of
 * SampleObj.Thingobj, then calls NotifyChange with the property's own name. Four read-only
 * properties return option lists from DictionaryFactory.All. The constructor passes the
 * SampleInfoOperator to the base class and takes SampleObj from its SampleObject. Every property
 * therefore works on that sample's live object, and no value is held in this class.
 */
using System.Collections.Generic;
using StructuredDataLib;

namespace TalvaFen
{
    ////样本物品信息
    public class ThingInfoOperator : BasicInfoOperator
    {
        private readonly SampleInfoOperator _sampleInfoOperator;

        public ThingInfoOperator(SampleInfoOperator sample)
            : base(sample)
        {
            _sampleInfoOperator = sample;
            // SampleObj has to be set here before any property is used, since every getter and
            // setter dereferences SampleObj.Thingobj.
            SampleObj = sample.SampleObject;
        }

        ////样本物品信息_类型
        public int ThingTypeIndex
        {
            // The type index is stored in ThingStyleIndex, a different field from the ThingStyle
            // string exposed below, so the two properties do not affect each other.
            get { return SampleObj.Thingobj.ThingStyleIndex; }
            set
            {
                SampleObj.Thingobj.ThingStyleIndex = value;
                // The notice follows the store on every assignment, with no check for an unchanged
                // value, so assigning the same number still notifies.
                NotifyChange("ThingTypeIndex");
            }
        }

        ////样本物品信息_颜色
        public int ThingColorIndex
        {
            get { return SampleObj.Thingobj.ThingColorIndex; }
            set
            {
                SampleObj.Thingobj.ThingColorIndex = value;
                NotifyChange("ThingColorIndex");
            }
        }

        ////样本物品信息_品牌
        public string ThingBrand
        {
            get { return SampleObj.Thingobj.ThingBrand; }
            set
            {
                SampleObj.Thingobj.ThingBrand = value;
                NotifyChange("ThingBrand");
            }
        }

        ////样本物品信息_品质
        public int ThingQualityIndex
        {
            get { return SampleObj.Thingobj.ThingQualityIndex; }
            set
            {
                SampleObj.Thingobj.ThingQualityIndex = value;
                NotifyChange("ThingQualityIndex");
            }
        }

        ////样本物品信息_产地
        public int ThingPlaceIndex
        {
            // The notice carries the property name ThingPlaceIndex, not the stored field's name
            // ThingSourcePlaceIndex, so listeners have to match on the property name.
            get { return SampleObj.Thingobj.ThingSourcePlaceIndex; }
            set
            {
                SampleObj.Thingobj.ThingSourcePlaceIndex = value;
                NotifyChange("ThingPlaceIndex");
            }
        }

        ////样本物品信息_样式
        public string ThingStyle
        {
            get { return SampleObj.Thingobj.ThingStyle; }
            set
            {
                SampleObj.Thingobj.ThingStyle = value;
                NotifyChange("ThingStyle");
            }
        }

        ////样本物品信息_价格(人民币)
        public int ThingPrice
        {
            get { return SampleObj.Thingobj.ThingPrice; }
            set
            {
                SampleObj.Thingobj.ThingPrice = value;
                NotifyChange("ThingPrice");
            }
        }

        ////样本物品信息_数量
        public int ThingCount
        {
            get { return SampleObj.Thingobj.ThingCount; }
            set
            {
                SampleObj.Thingobj.ThingCount = value;
                NotifyChange("ThingCount");
            }
        }

        ////样本物品信息_备注
        public string ThingRemarks
        {
            get { return SampleObj.Thingobj.ThingRemarks; }
            set
            {
                SampleObj.Thingobj.ThingRemarks = value;
                NotifyChange("ThingRemarks");
            }
        }

        ////样本物品信息_原产地_列表
        public List<string> ThingPlaceList
        {
            // Each list getter reads DictionaryFactory.All again on every access instead of
            // keeping a field of its own.
            get { return DictionaryFactory.All.ObjectSourcePlaceList; }
        }

        ////样本物品信息_类型_列表
        public List<string> ThingTypeList
        {
            get { return DictionaryFactory.All.ThingStyleList; }
        }

        ////样本物品信息_颜色_列表
        public List<string> ThingColorList
        {
            get { return DictionaryFactory.All.ObjectColorList; }
        }

        ////样本物品信息_品质_列表
        public List<string> ThingQualityList
        {
            get { return DictionaryFactory.All.ThingQualityList; }
        }
    }
}
