/*
 * Exposes the person part of a sample's structured data as properties: a fixed option list for
 * each attribute and the chosen value for each. The constructor takes the SampleInfoOperator that
 * owns the data, hands it to the base class and points SampleObj at that sample's SampleObject.
 * The list getters read their option sets from StructuredDataLib.DictionaryFactory.All on every
 * access, and nothing is held in a field here. Each selection property reads and writes the
 * matching member of SampleObj.Manobj. After a write it calls NotifyChange with its own name.
 * SampleObj must be set before any selection property is used, and the constructor sets it.
 */
using System.Collections.Generic;

namespace TalvaFen
{
    /// <summary>
    /// 结构化人员数据操作
    /// </summary>
    public class ManInfoOperator : BasicInfoOperator
    {
        /// <summary>
        /// Owning sample operator, kept from the constructor; the same instance is also passed to
        /// the base constructor.
        /// </summary>
        private readonly SampleInfoOperator _sampleInfoOperator;

        #region 初始化区

        /// <summary>
        /// Expects sample.SampleObject to be ready. SampleInfoOperator creates this operator only
        /// after it has loaded or created its SampleObject. A null sample makes the SampleObject
        /// read below throw, unless the base constructor throws first.
        /// </summary>
        public ManInfoOperator(SampleInfoOperator sample)
            : base(sample)
        {
            _sampleInfoOperator = sample;
            // Sets the object that every selection property below reads and writes through
            // SampleObj.Manobj; without it each getter and setter would dereference whatever
            // SampleObj held before.
            this.SampleObj = sample.SampleObject;
        }

        #endregion

        #region 通用

        #region 选择列表
        /// <summary>
        /// 性别
        /// </summary>
        public List<string> GenderList
        {
            // Read afresh from DictionaryFactory.All on each access rather than stored in this
            // operator.
            get
            {
                return StructuredDataLib.DictionaryFactory.All.ManGenderList;
            }
        }

        /// <summary>
        /// 体型
        /// </summary>
        public List<string> BodyFormList
        {
            get
            {
                return StructuredDataLib.DictionaryFactory.All.ManBodyFormList;
            }
        }

        /// <summary>
        /// 头型
        /// </summary>
        public List<string> HairStyleList
        {
            get
            {
                return StructuredDataLib.DictionaryFactory.All.ManHairStyleList;
            }
        }

        /// <summary>
        /// 发色
        /// </summary>
        public List<string> HairColorList
        {
            get
            {
                return StructuredDataLib.DictionaryFactory.All.ManHairColorList;
            }
        }

        /// <summary>
        /// 肤色
        /// </summary>
        public List<string> SkinColorList
        {
            get
            {
                return StructuredDataLib.DictionaryFactory.All.ManSkinColorList;
            }
        }

        /// <summary>
        /// 上衣款式
        /// </summary>
        public List<string> CoatStyleList
        {
            get
            {
                return StructuredDataLib.DictionaryFactory.All.ManCoatStyleList;
            }
        }

        /// <summary>
        /// 上衣颜色
        /// </summary>
        public List<string> CoatColorList
        {
            get
            {
                // Coat colours use the general ObjectColorList, the same source returned for pants
                // and shoe colours, so the three colour pickers share one set of options.
                return StructuredDataLib.DictionaryFactory.All.ObjectColorList;
            }
        }

        /// <summary>
        /// 领口
        /// </summary>
        public List<string> CollarList
        {
            get
            {
                return StructuredDataLib.DictionaryFactory.All.ManCollarList;
            }
        }

        /// <summary>
        /// 衣服长度
        /// </summary>
        public List<string> CoatLengthList
        {
            get
            {
                return StructuredDataLib.DictionaryFactory.All.ManCoatLengthList;
            }
        }

        /// <summary>
        /// 裤子款式
        /// </summary>
        public List<string> PantsStyleList
        {
            get
            {
                // Pants styles are read from ManDressStyleList, not from a list named for pants.
                return StructuredDataLib.DictionaryFactory.All.ManDressStyleList;
            }
        }

        /// <summary>
        /// 裤子颜色
        /// </summary>
        public List<string> PantsColorList
        {
            get
            {
                // Same ObjectColorList as the coat and shoe colour lists.
                return StructuredDataLib.DictionaryFactory.All.ObjectColorList;
            }
        }

        /// <summary>
        /// 裤子的长度
        /// </summary>
        public List<string> PantslengthList
        {
            get
            {
                // Spelled PantslengthList; the matching selection property below is
                // PantsLengthIndex.
                return StructuredDataLib.DictionaryFactory.All.ManPantsLengthList;
            }
        }

        /// <summary>
        /// 鞋子款式
        /// </summary>
        public List<string> ShoesStyleList
        {
            get
            {
                return StructuredDataLib.DictionaryFactory.All.ManShoesStyleList;
            }
        }

        /// <summary>
        /// 鞋子颜色
        /// </summary>
        public List<string> ShoesColorList
        {
            get
            {
                // Same ObjectColorList as the coat and pants colour lists.
                return StructuredDataLib.DictionaryFactory.All.ObjectColorList;
            }
        }

        /// <summary>
        /// 包
        /// </summary>
        public List<string> PackageStyleList
        {
            get
            {
                return StructuredDataLib.DictionaryFactory.All.ManPackageStyleList;
            }
        }

        /// <summary>
        /// 受辐射站点
        /// </summary>
        public List<string> IrradiatedSiteList
        {
            get
            {
                // Read straight from the factory like the other option lists; this operator adds
                // no filtering or ordering.
                return StructuredDataLib.DictionaryFactory.All.ManIrradiatedSiteList;
            }
        }

        /// <summary>
        /// 交通工具
        /// </summary>
        public List<string> VehicleList
        {
            get
            {
                return StructuredDataLib.DictionaryFactory.All.ManVehicleList;
            }
        }

        /// <summary>
        /// 行为
        /// </summary>
        public List<string> BehaviorList
        {
            get
            {
                return StructuredDataLib.DictionaryFactory.All.ManBehaviorList;
            }
        }
        #endregion

        #region 选中项
        /// <summary>
        /// Each getter returns the stored value from SampleObj.Manobj. Each setter stores the value
        /// first and then calls NotifyChange, so anything acting on the notice already sees the new
        /// value. Values are not checked against the length of their option lists here, so an index
        /// such as -1 or one past the end is stored as given.
        /// </summary>
        public int GenderIndex
        {
            get
            {
                return this.SampleObj.Manobj.GenderIndex;
            }
            // Writes straight through to Manobj, so the value lives in the shared SampleObject
            // rather than in this operator, and other operators built from the same sample read it
            // from there.
            set
            {
                this.SampleObj.Manobj.GenderIndex = value;
                // The string equals the property name; when renaming the property, keep the two in
                // step, or the notice will name a property that no longer exists.
                this.NotifyChange("GenderIndex");
            }
        }

        public int BodyFormIndex
        {
            get
            {
                return this.SampleObj.Manobj.BodyFormIndex;
            }
            set
            {
                this.SampleObj.Manobj.BodyFormIndex = value;
                this.NotifyChange("BodyFormIndex");
            }
        }

        /// <summary>
        /// The height bounds are two independent values. A HeightMin above HeightMax is neither
        /// rejected nor reordered here; for example, 180 and 170 are stored as given.
        /// </summary>
        public int HeightMin
        {
            get
            {
                return this.SampleObj.Manobj.HeightMin;
            }
            set
            {
                this.SampleObj.Manobj.HeightMin = value;
                this.NotifyChange("HeightMin");
            }
        }

        public int HeightMax
        {
            get
            {
                return this.SampleObj.Manobj.HeightMax;
            }
            set
            {
                this.SampleObj.Manobj.HeightMax = value;
                this.NotifyChange("HeightMax");
            }
        }

        /// <summary>
        /// Age bounds behave like the height bounds: AgeMin and AgeMax are set separately, with no
        /// comparison between them.
        /// </summary>
        public int AgeMin
        {
            get
            {
                return this.SampleObj.Manobj.AgeMin;
            }
            set
            {
                this.SampleObj.Manobj.AgeMin = value;
                this.NotifyChange("AgeMin");
            }
        }

        public int AgeMax
        {
            get
            {
                return this.SampleObj.Manobj.AgeMax;
            }
            set
            {
                this.SampleObj.Manobj.AgeMax = value;
                this.NotifyChange("AgeMax");
            }
        }

        public int HairStyleIndex
        {
            get
            {
                return this.SampleObj.Manobj.HairStyleIndex;
            }
            set
            {
                this.SampleObj.Manobj.HairStyleIndex = value;
                this.NotifyChange("HairStyleIndex");
            }
        }

        public int HairColorIndex
        {
            get
            {
                return this.SampleObj.Manobj.HairColorIndex;
            }
            set
            {
                this.SampleObj.Manobj.HairColorIndex = value;
                this.NotifyChange("HairColorIndex");
            }
        }

        public int SkinColorIndex
        {
            get
            {
                return this.SampleObj.Manobj.SkinColorIndex;
            }
            set
            {
                this.SampleObj.Manobj.SkinColorIndex = value;
                this.NotifyChange("SkinColorIndex");
            }
        }

        /// <summary>
        /// The hat, scarf and glasses flags follow the same pattern. A setter stores the value
        /// unchanged and raises the notice even when it equals the previous value, as every setter
        /// in this class does.
        /// </summary>
        public bool IsHat
        {
            get
            {
                return this.SampleObj.Manobj.IsHat;
            }
            set
            {
                this.SampleObj.Manobj.IsHat = value;
                this.NotifyChange("IsHat");
            }
        }

        public bool IsScarf
        {
            get
            {
                return this.SampleObj.Manobj.IsScarf;
            }
            set
            {
                this.SampleObj.Manobj.IsScarf = value;
                this.NotifyChange("IsScarf");
            }
        }

        public bool IsWearGlasses
        {
            get
            {
                return this.SampleObj.Manobj.IsWearGlasses;
            }
            set
            {
                this.SampleObj.Manobj.IsWearGlasses = value;
                this.NotifyChange("IsWearGlasses");
            }
        }

        public int CoatStyleIndex
        {
            get
            {
                return this.SampleObj.Manobj.CoatStyleIndex;
            }
            set
            {
                this.SampleObj.Manobj.CoatStyleIndex = value;
                this.NotifyChange("CoatStyleIndex");
            }
        }

        /// <summary>
        /// Coat, pants and shoe colour indexes are stored separately, even though their option
        /// lists come from one source.
        /// </summary>
        public int CoatColorIndex
        {
            get
            {
                return this.SampleObj.Manobj.CoatColorIndex;
            }
            set
            {
                this.SampleObj.Manobj.CoatColorIndex = value;
                this.NotifyChange("CoatColorIndex");
            }
        }

        public int CollarIndex
        {
            get
            {
                return this.SampleObj.Manobj.CollarIndex;
            }
            set
            {
                this.SampleObj.Manobj.CollarIndex = value;
                this.NotifyChange("CollarIndex");
            }
        }

        public int CoatLengthIndex
        {
            get
            {
                return this.SampleObj.Manobj.CoatLengthIndex;
            }
            set
            {
                this.SampleObj.Manobj.CoatLengthIndex = value;
                this.NotifyChange("CoatLengthIndex");
            }
        }

        public int PantsStyleIndex
        {
            get
            {
                return this.SampleObj.Manobj.PantsStyleIndex;
            }
            set
            {
                this.SampleObj.Manobj.PantsStyleIndex = value;
                this.NotifyChange("PantsStyleIndex");
            }
        }

        /// <summary>
        /// Stored and notified under PantsLengthIndex, with a capital L, unlike the list name
        /// above.
        /// </summary>
        public int PantsLengthIndex
        {
            get
            {
                return this.SampleObj.Manobj.PantsLengthIndex;
            }
            set
            {
                this.SampleObj.Manobj.PantsLengthIndex = value;
                this.NotifyChange("PantsLengthIndex");
            }
        }

        public int PantsColorIndex
        {
            get
            {
                return this.SampleObj.Manobj.PantsColorIndex;
            }
            set
            {
                this.SampleObj.Manobj.PantsColorIndex = value;
                this.NotifyChange("PantsColorIndex");
            }
        }

        public int ShoesStyleIndex
        {
            get
            {
                return this.SampleObj.Manobj.ShoesStyleIndex;
            }
            set
            {
                this.SampleObj.Manobj.ShoesStyleIndex = value;
                this.NotifyChange("ShoesStyleIndex");
            }
        }

        public int ShoesColorIndex
        {
            get
            {
                return this.SampleObj.Manobj.ShoesColorIndex;
            }
            set
            {
                this.SampleObj.Manobj.ShoesColorIndex = value;
                this.NotifyChange("ShoesColorIndex");
            }
        }

        /// <summary>
        /// Package style is a single stored index, so only one choice is held at a time.
        /// </summary>
        public int PackageStyleIndex
        {
            get
            {
                return this.SampleObj.Manobj.PackageStyleIndex;
            }
            set
            {
                this.SampleObj.Manobj.PackageStyleIndex = value;
                this.NotifyChange("PackageStyleIndex");
            }
        }

        public int IrradiatedSiteIndex
        {
            get
            {
                return this.SampleObj.Manobj.IrradiatedSiteIndex;
            }
            set
            {
                this.SampleObj.Manobj.IrradiatedSiteIndex = value;
                this.NotifyChange("IrradiatedSiteIndex");
            }
        }

        public int VehicleIndex
        {
            get
            {
                return this.SampleObj.Manobj.VehicleIndex;
            }
            set
            {
                this.SampleObj.Manobj.VehicleIndex = value;
                this.NotifyChange("VehicleIndex");
            }
        }

        /// <summary>
        /// Named BehaviorListIndex, unlike the other Index properties, and the notice uses that
        /// same name.
        /// </summary>
        public int BehaviorListIndex
        {
            get
            {
                return this.SampleObj.Manobj.BehaviorListIndex;
            }
            set
            {
                this.SampleObj.Manobj.BehaviorListIndex = value;
                this.NotifyChange("BehaviorListIndex");
            }
        }
        /// <summary>
        /// 备注
        /// </summary>
        public string ManRemarks
        {
            // Free text with no list behind it; null or empty strings are stored as given and
            // still raise the notice.
            get
            {
                return this.SampleObj.Manobj.ManRemarks;
            }
            set
            {
                this.SampleObj.Manobj.ManRemarks = value;
                this.NotifyChange("ManRemarks");
            }
        }
        #endregion

        #endregion

    }
}
