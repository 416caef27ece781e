/*
 * Exposes a SampleObject's general fields (target name, occurrence time, longitude, latitude and
 * features) as string properties for binding. Each setter writes straight into SampleObj and then
 * calls NotifyChange with the property's own name. When built from a SampleInfoOperator, edits
 * land in that operator's SampleObject, because both hold the same reference.
 */
using System;
using System.Windows;
using StructuredDataLib;

namespace TalvaFen
{
    public class BasicInfoOperator : BaseOperator
    {
        private readonly SampleInfoOperator _sampleInfoOperator;

        /// <summary>
        /// Leaves SampleObj as the empty object made by the base constructor, so edits reach no
        /// SampleInfoOperator.
        /// </summary>
        public BasicInfoOperator()
        {

        }

        public BasicInfoOperator(SampleInfoOperator sample)
        {
            _sampleInfoOperator = sample;
            // A null sample throws here. A null sample.SampleObject is later replaced by the base
            // getter with a new object that is not linked to sample.
            SampleObj = sample.SampleObject;
        }

        /// <summary>
        /// 目标名称   2017年8月30日 15:30:07 
        /// </summary>
        public String TargetName
        {
            get { return SampleObj.TargetName; }
            set
            {
                SampleObj.TargetName = value;
                NotifyChange("TargetName");
            }
        }

        /// <summary>
        /// 发生时间   2017年8月30日 15:30:07
        /// </summary>
        public String OccurTime
        {
            get { return SampleObj.OccurTime; }
            set
            {
                SampleObj.OccurTime = value;
                NotifyChange("OccurTime");
            }
        }

        /// <summary>
        /// 经度   2017年8月30日 15:30:07
        /// </summary>
        public String Longitude
        {
            get { return SampleObj.Longitude; }
            set
            {
                SampleObj.Longitude = value;
                NotifyChange("Longitude");
            }
        }

        /// <summary>
        /// 纬度  2017年8月30日 15:30:07
        /// </summary>
        public String Latitude
        {
            get { return SampleObj.Latitude; }
            set
            {
                SampleObj.Latitude = value;
                NotifyChange("Latitude");
            }
        }

        /// <summary>
        /// 重要特征  2017年8月30日 15:30:07
        /// </summary>
        public String ImportantFeature
        {
            get { return SampleObj.Features; }
            set
            {
                SampleObj.Features = value;
                // The name passed is the property name ImportantFeature, not the model's Features.
                NotifyChange("ImportantFeature");
            }
        }
    }
}
