/*
 * Builds, once per process, a catalog of string lists for vehicle, object and person attributes,
 * each list produced from one enum type through EnumOperate.ConvertEnumToList. DictionaryList
 * fills all its lists in its constructor. DictionaryFactory owns the single instance and exposes
 * it through the static field All, which its static initializer sets by calling Load. Load creates
 * the factory under a double-checked lock, so every reader of All gets the same DictionaryList and
 * the same list objects.
 */
using System.Collections.Generic;
using NPWinFormControl;

namespace StructuredDataLib
{
    /// <summary>
    /// Holds one string list per attribute category; code outside this assembly can read each list
    /// but cannot replace it, since every setter is internal.
    /// </summary>
    public class DictionaryList
    {
        public List<string> CarBodyList { get; internal set; }
        public List<string> CarBoxList { get; internal set; }
        public List<string> CarBrandList { get; internal set; }
        public List<string> CarIrradiatedSiteList { get; internal set; }
        public List<string> CarModelList { get; internal set; }
        public List<string> CarPlateColorList { get; internal set; }
        public List<string> CarPlateStateList { get; internal set; }
        public List<string> CarPlateStyleList { get; internal set; }

        public List<string> ObjectColorList { get; internal set; }
        public List<string> ObjectSourcePlaceList { get; internal set; }
        public List<string> ThingEvidenceStyleList { get; internal set; }
        public List<string> ThingQualityList { get; internal set; }
        public List<string> ThingStyleList { get; internal set; }

        public List<string> ManBehaviorList { get; internal set; }
        public List<string> ManBodyFormList { get; internal set; }
        public List<string> ManCoatLengthList { get; internal set; }
        public List<string> ManCoatStyleList { get; internal set; }
        public List<string> ManCollarList { get; internal set; }
        public List<string> ManDressStyleList { get; internal set; }
        public List<string> ManEyebrowShapeList { get; internal set; }
        public List<string> ManEyeShapeList { get; internal set; }
        public List<string> ManFaceShapeList { get; internal set; }
        public List<string> ManGenderList { get; internal set; }
        public List<string> ManGlassesStyleList { get; internal set; }
        public List<string> ManHairColorList { get; internal set; }
        public List<string> ManHairStyleList { get; internal set; }
        public List<string> ManHatStyleList { get; internal set; }
        public List<string> ManIrradiatedSiteList { get; internal set; }
        public List<string> ManMouthShapeList { get; internal set; }
        public List<string> ManNoseShapeList { get; internal set; }
        public List<string> ManPackageStyleList { get; internal set; }
        public List<string> ManPantsLengthList { get; internal set; }
        public List<string> ManPantsStyleList { get; internal set; }
        public List<string> ManPhysiologicalFeatureList { get; internal set; }
        public List<string> ManShoesStyleList { get; internal set; }
        public List<string> ManSkinColorList { get; internal set; }
        public List<string> ManVehicleList { get; internal set; }

        /// <summary>
        /// Internal, so outside code reaches an instance only through DictionaryFactory.All; the
        /// constructor fills every list, one enum type per property.
        /// </summary>
        internal DictionaryList()
        {
            // Property and enum names do not always match (CarBodyList comes from CarBodyLayout),
            // so check the typeof argument, not the property name, when changing a list.
            this.CarModelList = EnumOperate.ConvertEnumToList(typeof(CarModel));//车辆类型              
            this.CarBodyList = EnumOperate.ConvertEnumToList(typeof(CarBodyLayout));//车身结构
            this.CarBoxList = EnumOperate.ConvertEnumToList(typeof(CarBox));//车箱结构
            this.CarBrandList = EnumOperate.ConvertEnumToList(typeof(CarBrand));//车辆品牌
            this.CarPlateColorList = EnumOperate.ConvertEnumToList(typeof(CarPlateColor));//号牌颜色
            this.CarPlateStateList = EnumOperate.ConvertEnumToList(typeof(CarPlateState));//号牌种类
            this.CarPlateStyleList = EnumOperate.ConvertEnumToList(typeof(CarPlateStyle));//号牌样式
            this.CarIrradiatedSiteList = EnumOperate.ConvertEnumToList(typeof(CarIrradiatedSite));//车身区域

            this.ObjectColorList = EnumOperate.ConvertEnumToList(typeof(ObjectColor));//物品颜色
            this.ObjectSourcePlaceList = EnumOperate.ConvertEnumToList(typeof(ObjectSourcePlace));//物品来源地
            this.ThingEvidenceStyleList = EnumOperate.ConvertEnumToList(typeof(ThingEvidenceStyle));//物品凭证类型
            this.ThingQualityList = EnumOperate.ConvertEnumToList(typeof(ThingQuality));//物品鉴定等级               
            this.ThingStyleList = EnumOperate.ConvertEnumToList(typeof(ThingStyle));//物品类型

            this.ManBehaviorList = EnumOperate.ConvertEnumToList(typeof(ManBehavior));//行为动态
            this.ManBodyFormList = EnumOperate.ConvertEnumToList(typeof(ManBodyForm));//身材
            this.ManCoatLengthList = EnumOperate.ConvertEnumToList(typeof(ManCoatLength));//上衣长度
            this.ManCoatStyleList = EnumOperate.ConvertEnumToList(typeof(ManCoatStyle));//上衣样式
            this.ManCollarList = EnumOperate.ConvertEnumToList(typeof(ManCollar));//衣领
            this.ManDressStyleList = EnumOperate.ConvertEnumToList(typeof(ManDressStyle));//连衣裙样式
            this.ManEyebrowShapeList = EnumOperate.ConvertEnumToList(typeof(ManEyebrowShape));//眉型
            this.ManEyeShapeList = EnumOperate.ConvertEnumToList(typeof(ManEyeShape));//眼型
            this.ManFaceShapeList = EnumOperate.ConvertEnumToList(typeof(ManFaceShape));//脸型
            this.ManGenderList = EnumOperate.ConvertEnumToList(typeof(ManGender));//性别
            this.ManGlassesStyleList = EnumOperate.ConvertEnumToList(typeof(ManGlassesStyle));//眼镜样式
            this.ManHairColorList = EnumOperate.ConvertEnumToList(typeof(ManHairColor));//发色
            this.ManHairStyleList = EnumOperate.ConvertEnumToList(typeof(ManHairStyle));//头发样式
            this.ManHatStyleList = EnumOperate.ConvertEnumToList(typeof(ManHatStyle));//帽子样式
            this.ManIrradiatedSiteList = EnumOperate.ConvertEnumToList(typeof(ManIrradiatedSite));//穿戴部位
            this.ManMouthShapeList = EnumOperate.ConvertEnumToList(typeof(ManMouthShape));//嘴型
            this.ManNoseShapeList = EnumOperate.ConvertEnumToList(typeof(ManNoseShape));//鼻型
            this.ManPackageStyleList = EnumOperate.ConvertEnumToList(typeof(ManPackageStyle));//箱包样式
            this.ManPantsLengthList = EnumOperate.ConvertEnumToList(typeof(ManPantsLength));//裤子长度
            this.ManPantsStyleList = EnumOperate.ConvertEnumToList(typeof(ManPantsStyle));//裤子样式
            this.ManPhysiologicalFeatureList = EnumOperate.ConvertEnumToList(typeof(ManPhysiologicalFeature));//生理特征
            this.ManShoesStyleList = EnumOperate.ConvertEnumToList(typeof(ManShoesStyle));//鞋类样式
            this.ManSkinColorList = EnumOperate.ConvertEnumToList(typeof(ManSkinColor));//肤色
            this.ManVehicleList = EnumOperate.ConvertEnumToList(typeof(ManVehicle));//交通工具
        }
    }

    public class DictionaryFactory
    {
        /// <summary>
        /// Private, so Load is the only place a factory, and with it the DictionaryList, is
        /// created.
        /// </summary>
        private DictionaryFactory()
        {
            this._dicList = new DictionaryList();
        }

        private readonly DictionaryList _dicList;
        /// <summary>
        /// Volatile so the unlocked first read in Load sees the reference written by another thread
        /// inside the lock.
        /// </summary>
        private static volatile DictionaryFactory _dicFactory;
        /// <summary>
        /// Must stay above All: static initializers run in textual order, so SyncLock is already
        /// set when All's initializer calls Load; declared below it, lock would receive null and
        /// throw.
        /// </summary>
        private static readonly object SyncLock = new object();

        /// <summary>
        /// Set during static initialization of DictionaryFactory, so the lists are built the first
        /// time the type is used; all callers share the same list objects, and a change to one list
        /// is seen by every reader.
        /// </summary>
        public static DictionaryList All = Load();

        private static DictionaryList Load()
        {
            // Double-Check Lock
            if (_dicFactory == null)
            {
                lock (SyncLock)
                {
                    // Rechecked inside the lock because a second thread that was waiting on
                    // SyncLock would otherwise build another DictionaryList after the first one
                    // finished.
                    if (_dicFactory == null)
                        _dicFactory = new DictionaryFactory();
                }
            }

            // Returns the lists of the single factory, never a new copy.
            return _dicFactory._dicList;
        }
    }
}
