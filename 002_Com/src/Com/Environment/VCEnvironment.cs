using System;

namespace Com.Environment
{
    /// <summary>
    /// Names follow the Arch_Year_Variant pattern of VCInstallProcess's map keys, but only
    /// X86_2008_SP1_ATL and X64_2008_SP1_ATL have entries there. Declaration order fixes the
    /// values, X86_2005 = 0 through Other = 18, so inserting members shifts them.
    /// </summary>
    enum VCEnvironment
    {
        /// <summary>
        /// X86环境vc2005
        /// </summary>
        X86_2005,
        /// <summary>
        /// X86环境vc2005SP1
        /// </summary>
        X86_2005_SP1,
        /// <summary>
        /// X86环境vc2005SP1_ATL
        /// </summary>
        X86_2005_SP1_ATL,
        /// <summary>
        /// X86环境vc2008
        /// </summary>
        X86_2008,
        /// <summary>
        /// X86环境vc2008SP1
        /// </summary>
        X86_2008_SP1 ,
        /// <summary>
        /// X86环境vc2008SP1_ATL
        /// </summary>
        X86_2008_SP1_ATL,
        /// <summary>
        /// X64环境vc2005
        /// </summary>
        X64_2005,
        /// <summary>
        /// X64环境vc2005SP1
        /// </summary>
        X64_2005_SP1,
        /// <summary>
        /// X64环境vc2005SP1_ATL
        /// </summary>
        X64_2005_SP1_ATL,
        /// <summary>
        /// X64环境vc2008
        /// </summary>
        X64_2008,
        /// <summary>
        /// X64环境vc2008SP1
        /// </summary>
        X64_2008_SP1,
        /// <summary>
        /// X64环境vc2008SP1_ATL
        /// </summary>
        X64_2008_SP1_ATL,
        /// <summary>
        /// IA64环境vc2005
        /// </summary>
        IA64_2005,
        /// <summary>
        /// IA64环境vc2005SP1
        /// </summary>
        IA64_2005_SP1,
        /// <summary>
        /// IA64环境vc2005SP1_ATL
        /// </summary>
        IA64_2005_SP1_ATL,
        /// <summary>
        /// IA64环境vc2008
        /// </summary>
        IA64_2008,
        /// <summary>
        /// IA64环境vc2008SP1
        /// </summary>
        IA64_2008_SP1,
        /// <summary>
        /// IA64环境vc2008SP1_ATL
        /// </summary>
        IA64_2008_SP1_ATL,
        /// <summary>
        /// 未知环境
        /// </summary>
        Other
    }
}
