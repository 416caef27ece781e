/*
 * Separator entry; its constructor leaves DataType at whatever ControlData sets.
 */
namespace BraviVel.ViewModel
{
    /// <summary>
    /// 分割线
    /// </summary>
    public class SeparatorControlData : ControlData
    {
        public SeparatorControlData()
        {
        }
    }
}
