using System;

namespace Soft.VideoBase
{
    /// <summary>
    /// 渲染参数：图像增强等滤镜的开关（RenderFilters）与各滤镜的参数，MemoryRenderer 按它处理每一帧
    /// </summary>
    [Serializable]
    public class RenderParams
    {
        private RenderFilters _filters;

        public RenderParams()
        {
            Blur = 3;
            // The enhancement dialog's defaults (its sliders start at contrast 1 and colour balance 100).
            Contrast = 10;
            ColorBalance = 140;
            SharpSize = 3;
            SharpSigma = 1.0;
            RatioX = 0.5;
            RatioY = 0.5;
        }

        /// <summary>打开或关闭一个滤镜</summary>
        public void SetFilter(RenderFilters filter, bool enabled)
        {
            if (enabled)
                _filters |= filter;
            else
                _filters &= ~filter;
        }

        private bool Get(RenderFilters filter)
        {
            return (_filters & filter) == filter;
        }

        /// <summary>是否有任何滤镜或旋转</summary>
        public bool HasFilter
        {
            get { return _filters != 0 || RotateAngle % 360 != 0; }
        }

        public bool IsUseEnhance { get { return Get(RenderFilters.EnableEnhance); } set { SetFilter(RenderFilters.EnableEnhance, value); } }
        public bool IsUseClearFuzzy { get { return Get(RenderFilters.IgnoreFuzzy); } set { SetFilter(RenderFilters.IgnoreFuzzy, value); } }
        public bool IsUseBlur { get { return Get(RenderFilters.SupportsBlur); } set { SetFilter(RenderFilters.SupportsBlur, value); } }
        public bool IsUseBlockDegree { get { return Get(RenderFilters.IgnoreBlock); } set { SetFilter(RenderFilters.IgnoreBlock, value); } }
        public bool IsUseColorBalance { get { return Get(RenderFilters.EnableColorBalance); } set { SetFilter(RenderFilters.EnableColorBalance, value); } }
        public bool IsUseNoiseDegree { get { return Get(RenderFilters.IgnoreNoise); } set { SetFilter(RenderFilters.IgnoreNoise, value); } }
        public bool IsUseFogDegree { get { return Get(RenderFilters.IgnoreFog); } set { SetFilter(RenderFilters.IgnoreFog, value); } }
        public bool IsUseCorrect { get { return Get(RenderFilters.EnableUndistor); } set { SetFilter(RenderFilters.EnableUndistor, value); } }
        public bool IsUseInverseColor { get { return Get(RenderFilters.InverseColor); } set { SetFilter(RenderFilters.InverseColor, value); } }
        public bool IsUseSharp { get { return Get(RenderFilters.EnableSharp); } set { SetFilter(RenderFilters.EnableSharp, value); } }
        public bool IsUseAdvanceSharp { get { return Get(RenderFilters.EnableAdvanceSharp); } set { SetFilter(RenderFilters.EnableAdvanceSharp, value); } }

        /// <summary>亮度</summary>
        public int Light { get; set; }
        /// <summary>对比度</summary>
        public int Contrast { get; set; }
        /// <summary>饱和度</summary>
        public int Saturation { get; set; }
        /// <summary>色调</summary>
        public int Hue { get; set; }
        /// <summary>灰度（非 0 时转灰度图）</summary>
        public int Gray { get; set; }
        /// <summary>高斯模糊核大小（奇数）</summary>
        public int Blur { get; set; }
        /// <summary>锐化核大小</summary>
        public int SharpSize { get; set; }
        public double SharpSigma { get; set; }
        /// <summary>去噪程度</summary>
        public int IgnoreNoiseDegree { get; set; }
        /// <summary>去块程度</summary>
        public int BlockDegree { get; set; }
        /// <summary>去雾程度</summary>
        public int IgnoreFogDegree { get; set; }
        /// <summary>颜色平衡</summary>
        public int ColorBalance { get; set; }
        /// <summary>去畸变参数</summary>
        public double K1 { get; set; }
        public double K2 { get; set; }
        public double P1 { get; set; }
        public double P2 { get; set; }
        /// <summary>畸变中心（相对宽、高）</summary>
        public double RatioX { get; set; }
        public double RatioY { get; set; }
        /// <summary>旋转角度（顺时针，90 的倍数）</summary>
        public double RotateAngle { get; set; }
    }
}
