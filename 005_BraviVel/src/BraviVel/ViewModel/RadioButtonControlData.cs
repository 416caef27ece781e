/*
 * Radio button control data: the constructor tags DataType as RADIOBUTTON, GroupName holds the
 * group, and DefaultChecked starts false.
 */
namespace BraviVel.ViewModel
{
    /// <summary>
    /// 单选框种类
    /// </summary>
    public class RadioButtonControlData : ControlData
    {
        /// <summary>
        /// 单选框分组
        /// </summary>
        public string GroupName
        {
            get { return _groupName; }
            // Raises change notification on every assignment, even when the new name equals the
            // old one.
            set
            {
                _groupName = value;
                NotifyChange();
            }
        }

        /// <summary>
        /// 默认是否选中
        /// </summary>
        public bool DefaultChecked = false;

        /// <summary>
        /// 单选框分组
        /// </summary>
        private string _groupName;

        public RadioButtonControlData()
        {
            DataType = controlDataType.RADIOBUTTON;
        }
    }
}
