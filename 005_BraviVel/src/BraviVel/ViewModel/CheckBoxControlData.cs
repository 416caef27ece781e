/*
 * Check box control data: the constructor tags its DataType as CHECKBOX, and DefaultChecked starts
 * false.
 */
namespace BraviVel.ViewModel
{
    /// <summary>
    /// CheckBox种类
    /// </summary>
    public class CheckBoxControlData : ControlData
    {
        public bool DefaultChecked = false;
        public CheckBoxControlData()
        {
            DataType = controlDataType.CHECKBOX;
        }
    }
}
