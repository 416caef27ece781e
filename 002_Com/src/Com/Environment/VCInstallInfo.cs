/*
 * Holds the settings VCInstallProcess uses: a display version string, the full path of the
 * installer executable it launches, and a confirmation flag. All three are plain get/set values
 * that stay null, null and false until set. VCInstallProcess.InstallInfo fills them in according
 * to whether the operating system is 32-bit or 64-bit.
 */
using System;

namespace Com.Environment
{
    public class VCInstallInfo
    {
        #region 私有字段

        private string _verson;
        private string _installFileName;
        private bool _confirm;

        #endregion

        #region 构造

        public VCInstallInfo()
        {
        }
        #endregion

        #region 公共属性

        /// <summary>
        /// 版本
        /// </summary>
        public string Verson
        {
            get { return _verson; }
            set { _verson = value; }
        }
        /// <summary>
        /// 安装文件名称
        /// </summary>
        public string InstallFileName
        {
            get { return _installFileName; }
            set { _installFileName = value; }
        }
        /// <summary>
        /// 确认安装
        /// </summary>
        public bool ShowConfirm
        {
            get { return _confirm; }
            set { _confirm = value; }
        }
        #endregion
    }
}
