namespace NPWinFormControl
{
    // The option enums of the missing NPWinFormControl library that DictionaryList turns into its lists
    // (each member's [Description] is one option). No file of the repo names a member of them, so they
    // are declared without members and every list is empty; no option text is made up.
    public enum CarModel { } // 车辆类型
    public enum CarBodyLayout { } // 车身结构
    public enum CarBox { } // 车箱结构
    public enum CarBrand { } // 车辆品牌
    public enum CarPlateColor { } // 号牌颜色
    public enum CarPlateState { } // 号牌种类
    public enum CarPlateStyle { } // 号牌样式
    public enum CarIrradiatedSite { } // 车身区域
    public enum ObjectColor { } // 物品颜色
    public enum ObjectSourcePlace { } // 物品来源地
    public enum ThingEvidenceStyle { } // 物品凭证类型
    public enum ThingQuality { } // 物品鉴定等级
    public enum ThingStyle { } // 物品类型
    public enum ManBehavior { } // 行为动态
    public enum ManBodyForm { } // 身材
    public enum ManCoatLength { } // 上衣长度
    public enum ManCoatStyle { } // 上衣样式
    public enum ManCollar { } // 衣领
    public enum ManDressStyle { } // 连衣裙样式
    public enum ManEyebrowShape { } // 眉型
    public enum ManEyeShape { } // 眼型
    public enum ManFaceShape { } // 脸型
    public enum ManGender { } // 性别
    public enum ManGlassesStyle { } // 眼镜样式
    public enum ManHairColor { } // 发色
    public enum ManHairStyle { } // 头发样式
    public enum ManHatStyle { } // 帽子样式
    public enum ManIrradiatedSite { } // 穿戴部位
    public enum ManMouthShape { } // 嘴型
    public enum ManNoseShape { } // 鼻型
    public enum ManPackageStyle { } // 箱包样式
    public enum ManPantsLength { } // 裤子长度
    public enum ManPantsStyle { } // 裤子样式
    public enum ManPhysiologicalFeature { } // 生理特征
    public enum ManShoesStyle { } // 鞋类样式
    public enum ManSkinColor { } // 肤色
    public enum ManVehicle { } // 交通工具
}
