/*
 * Sixteen UI items numbered 0 to 15 with no gaps, so a value can index an array of length 16.
 */
namespace ScreenCaptureLib
{
    public enum ScreenCaptureItemType
    {
        ButtonClose = 0,
        ButtonMin = 1,
        ButtonSettingWnd = 2,
        ButtonRecord = 3,
        ButtonPauseRecord = 4,
        ButtonStopRecord = 5,
        ButtonSetFolder = 6,
        ButtonOpenFolder = 7,
        CheckboxHardwareAcceleration = 8,
        /// <summary>
        /// Each LabelError to LabelPath entry sits exactly 3 above its ToolStripLabel counterpart;
        /// for example, 12 versus 9.
        /// </summary>
        ToolStripLabelError = 9,
        ToolStripLabelStatus = 10,
        ToolStripLabelPath = 11,
        LabelError = 12,
        LabelStatus = 13,
        LabelPath = 14,
        CheckBoxShowHint = 15
    }
}
