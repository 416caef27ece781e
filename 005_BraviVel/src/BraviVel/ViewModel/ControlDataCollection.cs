namespace BraviVel.ViewModel
{
    /// <summary>
    /// 控件数据 
    /// </summary>
    public class ControlDataCollection : System.Collections.ObjectModel.ObservableCollection<ControlData>
    {
    }



}
