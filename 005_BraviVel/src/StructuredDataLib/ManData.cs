using System;

namespace StructuredDataLib
{
    /// <summary>
    /// 人员属性结构体
    /// </summary>
    [Serializable]
    public class ManData : DataBase
    {
        /// <summary>
        /// Cloning a person record is not supported and always throws.
        /// </summary>
        public override DataBase Clone()
        {
            throw new NotSupportedException();
        }
        /// <summary>
        /// Every code starts at 0 and every flag at false. Callers must treat 0 as either unset or
        /// a valid code by their own rule.
        /// </summary>
        public ManData()
        {
        }

        /// <summary>
        /// 性别编码
        /// </summary>
        private int _genderIndex;
        /// <summary>
        /// 体形编码
        /// </summary>
        private int _bodyFormIndex;
        /// <summary>
        /// 身高下限
        /// </summary>
        private int _heightMin;
        /// <summary>
        /// 身高上限
        /// </summary>
        private int _heightMax;
        /// <summary>
        /// 年龄下限
        /// </summary>
        private int _ageMin;
        /// <summary>
        /// 年龄上限
        /// </summary>
        private int _ageMax;
        /// <summary>
        /// 发型编码
        /// </summary>
        private int _hairStyleIndex;
        /// <summary>
        /// 发色
        /// </summary>
        private int _hairColorIndex;
        /// <summary>
        /// 肤色
        /// </summary>
        private int _skinColorIndex;
        /// <summary>
        /// 帽子
        /// </summary>
        private bool _isHat;
        /// <summary>
        /// 口罩
        /// </summary>
        private bool _isScarf;
        /// <summary>
        /// 眼镜
        /// </summary>
        private bool _isWearGlasses;

        /// <summary>
        /// 上衣款式
        /// </summary>
        private int _coatStyleIndex;
        /// <summary>
        /// 上衣颜色
        /// </summary>
        private int _coatColorIndex;
        /// <summary>
        ///成人上衣领子编码
        /// </summary>
        private int _collarIndex;
        /// <summary>
        /// 成人上衣长短编码
        /// </summary>
        private int _coatLengthIndex;


        /// <summary>
        /// 裤子款式编码
        /// </summary>
        private int _pantsStyleIndex;
        /// <summary>
        /// 裤子长短编码
        /// </summary>
        private int _pantsLengthIndex;
        /// <summary>
        /// 鞋子编码
        /// </summary>
        private int _shoesStyleIndex;
        /// <summary>
        /// 鞋子颜色编码
        /// </summary>
        private int _shoesColorIndex;
        /// <summary>
        /// 裤子颜色编码
        /// </summary>
        private int _pantsColorIndex;

        /// <summary>
        /// 成人包款式编码
        /// </summary>
        private int _packageStyleIndex;
        /// <summary>
        /// 被辐照部位编码
        /// </summary>
        private int _irradiatedSiteIndex;
        /// <summary>
        /// 交通工具编码
        /// </summary>
        private int _vehicleIndex;
        /// <summary>
        /// 行为特征列表编码
        /// </summary>
        private int _behaviorListIndex;
        /// <summary>
        /// 备注
        /// </summary>
        private string _manRemarks;

        /// <summary>
        /// 性别编码
        /// </summary>
        public int GenderIndex { get => _genderIndex; set => _genderIndex = value; }
        /// <summary>
        /// 体形编码
        /// </summary>
        public int BodyFormIndex { get => _bodyFormIndex; set => _bodyFormIndex = value; }
        /// <summary>
        /// 身高下限
        /// </summary>
        public int HeightMin { get => _heightMin; set => _heightMin = value; }
        /// <summary>
        /// 身高上限
        /// </summary>
        public int HeightMax { get => _heightMax; set => _heightMax = value; }
        /// <summary>
        /// 年龄下限
        /// </summary>
        public int AgeMin { get => _ageMin; set => _ageMin = value; }
        /// <summary>
        /// 年龄上限
        /// </summary>
        public int AgeMax { get => _ageMax; set => _ageMax = value; }
        /// <summary>
        /// 发型编码
        /// </summary>
        public int HairStyleIndex { get => _hairStyleIndex; set => _hairStyleIndex = value; }
        /// <summary>
        /// 发色
        /// </summary>
        public int HairColorIndex { get => _hairColorIndex; set => _hairColorIndex = value; }
        /// <summary>
        /// 肤色
        /// </summary>
        public int SkinColorIndex { get => _skinColorIndex; set => _skinColorIndex = value; }
        /// <summary>
        /// 帽子
        /// </summary>
        public bool IsHat { get => _isHat; set => _isHat = value; }
        /// <summary>
        /// 口罩
        /// </summary>
        public bool IsScarf { get => _isScarf; set => _isScarf = value; }
        /// <summary>
        /// 眼镜
        /// </summary>
        public bool IsWearGlasses { get => _isWearGlasses; set => _isWearGlasses = value; }

        /// <summary>
        /// 上衣款式
        /// </summary>
        public int CoatStyleIndex { get => _coatStyleIndex; set => _coatStyleIndex = value; }
        /// <summary>
        /// 上衣颜色
        /// </summary>
        public int CoatColorIndex { get => _coatColorIndex; set => _coatColorIndex = value; }
        /// <summary>
        ///成人上衣领子编码
        /// </summary>
        public int CollarIndex { get => _collarIndex; set => _collarIndex = value; }
        /// <summary>
        /// 成人上衣长短编码
        /// </summary>
        public int CoatLengthIndex { get => _coatLengthIndex; set => _coatLengthIndex = value; }


        /// <summary>
        /// 裤子款式编码
        /// </summary>
        public int PantsStyleIndex { get => _pantsStyleIndex; set => _pantsStyleIndex = value; }
        /// <summary>
        /// 裤子颜色编码
        /// </summary>
        public int PantsColorIndex { get => _pantsColorIndex; set => _pantsColorIndex = value; }
        /// <summary>
        /// 裤子长短编码
        /// </summary>
        public int PantsLengthIndex { get => _pantsLengthIndex; set => _pantsLengthIndex = value; }
        /// <summary>
        /// 鞋子编码
        /// </summary>
        public int ShoesStyleIndex { get => _shoesStyleIndex; set => _shoesStyleIndex = value; }
        /// <summary>
        /// 鞋子颜色编码
        /// </summary>
        public int ShoesColorIndex { get => _shoesColorIndex; set => _shoesColorIndex = value; }

        /// <summary>
        /// 成人包款式编码
        /// </summary>
        public int PackageStyleIndex { get => _packageStyleIndex; set => _packageStyleIndex = value; }
        /// <summary>
        /// 被辐照部位编码
        /// </summary>
        public int IrradiatedSiteIndex { get => _irradiatedSiteIndex; set => _irradiatedSiteIndex = value; }
        /// <summary>
        /// 交通工具编码
        /// </summary>
        public int VehicleIndex { get => _vehicleIndex; set => _vehicleIndex = value; }
        /// <summary>
        /// 行为特征列表编码
        /// </summary>
        public int BehaviorListIndex { get => _behaviorListIndex; set => _behaviorListIndex = value; }
        /// <summary>
        /// 备注
        /// </summary>
        public string ManRemarks { get => _manRemarks; set => _manRemarks = value; }

    }
}
