/*
 * Extends the basic sample view model with vehicle fields stored in SampleObj.Carobj: a plate
 * number, remarks, and several integer selections such as model, colour, plate style and brand.
 * Setters write into Carobj and then call NotifyChange with the property name. Option lists for
 * those selections are read from DictionaryFactory.All on every get and raise no change
 * notification.
 */
using System;
using System.Collections.Generic;
using StructuredDataLib;

namespace TalvaFen
{
    public class CarInfoOperator : BasicInfoOperator
    {
        /// <summary>
        /// Set to the same sample the base class keeps; the base field is private and cannot be
        /// seen here.
        /// </summary>
        private readonly SampleInfoOperator _sampleInfoOperator;

        /// <summary>
        /// base(sample) already assigns SampleObj, and the body assigns the same
        /// sample.SampleObject again, so both levels share one object.
        /// </summary>
        public CarInfoOperator(SampleInfoOperator sample)
            : base(sample)
        {
            _sampleInfoOperator = sample;
            SampleObj = sample.SampleObject;
        }

        /// <summary>
        /// 车牌  2017年8月30日 15:32:45
        /// </summary>
        public String CarNum
        {
            // Every vehicle property dereferences SampleObj.Carobj, so a null Carobj throws
            // NullReferenceException on get or set.
            get { return SampleObj.Carobj.CarNum; }
            set
            {
                SampleObj.Carobj.CarNum = value;
                NotifyChange("CarNum");
            }
        }

        /// <summary>
        /// 车辆型号
        /// </summary>
        public int CarModelIndex
        {
            // The int is stored as given, with no check against the length of CarModelList, so
            // negative or out-of-range values pass through. The same holds for the other index
            // properties.
            get { return SampleObj.Carobj.CarModelIndex; }
            set
            {
                SampleObj.Carobj.CarModelIndex = value;
                NotifyChange("CarModelIndex");
            }
        }

        /// <summary>
        /// 车辆颜色  2017年8月30日 16:20:26
        /// </summary>
        public int CarColorIndex
        {
            get { return SampleObj.Carobj.CarColorIndex; }
            set
            {
                SampleObj.Carobj.CarColorIndex = value;
                NotifyChange("CarColorIndex");
            }
        }

        /// <summary>
        /// 车牌样式  2017年8月30日 16:20:26
        /// </summary>
        public int CarPlateStyleIndex
        {
            get { return SampleObj.Carobj.CarPlateStyleIndex; }
            set
            {
                SampleObj.Carobj.CarPlateStyleIndex = value;
                NotifyChange("CarPlateStyleIndex");
            }
        }

        /// <summary>
        /// 车牌颜色索引  2017年8月30日 16:20:26
        /// </summary>
        public int CarPlateColorIndex
        {
            get { return SampleObj.Carobj.CarPlateColorIndex; }
            set
            {
                SampleObj.Carobj.CarPlateColorIndex = value;
                NotifyChange("CarPlateColorIndex");
            }
        }

        /// <summary>
        /// 车辆号牌籍属
        /// </summary> 
        public int CarPlateStateIndex
        {
            get { return SampleObj.Carobj.CarPlateStateIndex; }
            set
            {
                SampleObj.Carobj.CarPlateStateIndex = value;
                NotifyChange("CarPlateStateIndex");
            }
        }

        /// <summary>
        /// 被照射部位
        /// </summary>
        public int RayingPostionIndex
        {
            // Maps onto Carobj.CarIrradiatedSiteIndex but notifies under RayingPostionIndex. Its
            // options come from CarIrradiatedSiteList.
            get { return SampleObj.Carobj.CarIrradiatedSiteIndex; }
            set
            {
                SampleObj.Carobj.CarIrradiatedSiteIndex = value;
                NotifyChange("RayingPostionIndex");
            }
        }

        /// <summary>
        /// 车辆品牌  2017年8月30日 15:32:45
        /// </summary>
        public int CarBrandIndex
        {
            get { return SampleObj.Carobj.CarBrandIndex; }
            set
            {
                SampleObj.Carobj.CarBrandIndex = value;
                NotifyChange("CarBrandIndex");
            }
        }

        /// <summary>
        /// 车辆备注  2017年8月30日 15:32:45
        /// </summary>
        public String CarRemarks
        {
            get { return SampleObj.Carobj.CarRemarks; }
            set
            {
                SampleObj.Carobj.CarRemarks = value;
                NotifyChange("CarRemarks");
            }
        }

        public List<String> CarModelList
        {
            // Returns whatever list DictionaryFactory.All holds at the moment of the get. No
            // notification fires if that list changes.
            get { return DictionaryFactory.All.CarModelList; }
        }

        public List<String> CarColorList
        {
            // Vehicle colours use the shared ObjectColorList rather than a car-specific list.
            get { return DictionaryFactory.All.ObjectColorList; }
        }

        public List<String> CarPlateStyleList
        {
            get { return DictionaryFactory.All.CarPlateStyleList; }
        }

        public List<String> CarPlateColorList
        {
            get { return DictionaryFactory.All.CarPlateColorList; }
        }

        public List<String> CarPlateStateList
        {
            get { return DictionaryFactory.All.CarPlateStateList; }
        }

        public List<String> CarIrradiatedSiteList
        {
            get { return DictionaryFactory.All.CarIrradiatedSiteList; }
        }

        public List<String> CarBrandList
        {
            // Options for CarBrandIndex.
            get { return DictionaryFactory.All.CarBrandList; }
        }
    }
}
