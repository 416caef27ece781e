using System.Linq;


namespace BraviVel.ViewModel
{
    /// <summary>
    /// 控件种类
    /// </summary>
    public enum controlDataType
    {
        NORMAL,
        CHECKBOX,
        RADIOBUTTON
    }

    /// <summary>
    /// An item of a bound list (a play-history entry, a menu entry), found by its HandleString and owned by its ParentObject.
    /// </summary>
    public class ControlData : ViewModelBase
    {
        private bool _isSelected;

        public controlDataType DataType { get; set; }

        public string HandleString { get; set; }

        public ObjectControl ParentObject { get; set; }

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                _isSelected = value;
                NotifyChange("IsSelected");
            }
        }
    }

    /// <summary>
    /// An item that holds a list of items (ObjectControlS), the selected ones and the current one.
    /// </summary>
    public class ObjectControl : ControlData
    {
        protected ControlDataCollection _objectControlS = new ControlDataCollection();

        protected ControlData _currentObject;

        private readonly ControlDataCollection _selectedObjectControlS = new ControlDataCollection();

        public ControlDataCollection ObjectControlS
        {
            get { return _objectControlS; }
        }

        public ControlDataCollection SelectedObjectControlS
        {
            get { return _selectedObjectControlS; }
        }

        public ControlData CurrentObject
        {
            get { return _currentObject; }
            set
            {
                _currentObject = value;
                NotifyChange("CurrentObject");
            }
        }

        public ControlData GetObjectControl(string handleString)
        {
            return _objectControlS.FirstOrDefault(c => c.HandleString == handleString);
        }

        /// <summary>
        /// Forgets an item that is being removed: it is no longer current or selected.
        /// </summary>
        protected void SetCurrentSimpleDel(ControlData data)
        {
            if (_currentObject == data) CurrentObject = null;
            _selectedObjectControlS.Remove(data);
        }

        protected virtual void InitData()
        {
        }
    }
}
