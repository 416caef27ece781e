/*
 * Provides the view-model plumbing for a WPF drawing toolbar: a base class that raises
 * property-change notifications, a command type that wraps delegates, and a view model that turns
 * toolbar clicks into pen settings on a display image. Each toolbar command receives the clicked
 * XRadioButton as its parameter and reads its Name or Tag to update one private field. It then
 * rebuilds a FigurePaintInfo from all the fields and hands it to the display control's image. The
 * display control is fixed at construction and must be non-null, because every rebuild
 * dereferences it.
 */
using System;
using System.Windows.Input;
using System.ComponentModel;
using Soft.Drawings;

namespace QuabeFen
{
    /// <summary>
    /// Base for view models. The three NotifyChange overloads differ only in the property name and
    /// sender they report, and each does nothing when no handler is attached.
    /// </summary>
    public class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// A null property name tells WPF bindings that every property on the object changed, so
        /// all bound values are read again.
        /// </summary>
        public virtual void NotifyChange()
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(null));
            }
        }

        public virtual void NotifyChange(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Lets a caller report a change on behalf of another object, which becomes the event's
        /// sender.
        /// </summary>
        public virtual void NotifyChange(object sender, string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(sender, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    public class FigureShapeViewModel : ViewModelBase, IFigureControl
    {
        #region 

        /// <summary>
        /// These defaults reach the display through the constructor's first UpdateFigureInfo call,
        /// before any toolbar button is pressed.
        /// </summary>
        private Soft.Drawings.FigureEnum _figureShape = Soft.Drawings.FigureEnum.None;
        private System.Drawing.Color _drawColor = System.Drawing.Color.FromArgb(255, 39, 39);
        private int _drawlineWidth = 3;
        private string _fontName = "黑体";
        private float _fontSize = 20;
        private bool _isOverFlow = false;

        private IDisplayControl _displayControl;

        #endregion

        #region 

        public FigureShapeViewModel(IDisplayControl displayControl)
        {
            if (displayControl == null)
            {
                throw new System.Data.NoNullAllowedException("参数不能为空");
            }

            // The commands must exist before the view binds to them, and UpdateFigureInfo needs
            // _displayControl set, so it runs last.
            _displayControl = displayControl;
            InitCommand();
            UpdateFigureInfo();
        }

        private void InitCommand()
        {
            _shapeCmd = new DelegateCommand(SelectShape);
            _colorCmd = new DelegateCommand(SelectColor);
            _lineCmd = new DelegateCommand(SelectLineWidth);
            _revokeCmd = new DelegateCommand(RevokeCommand);
            _restoreCmd = new DelegateCommand(RestoreCommand);
        }

        #endregion

        #region IFigure ...

        /// <summary>
        /// The setters in this region only store the field. A new value reaches the display image
        /// at the next UpdateFigureInfo, which only the constructor and the Select handlers call.
        /// </summary>
        public Soft.Drawings.FigureEnum FigureShape
        {
            get { return _figureShape; }
            set { _figureShape = value; }
        }

        public System.Drawing.Color DrawColor
        {
            get { return _drawColor; }
            set { _drawColor = value; }
        }

        public int DrawLineWidth
        {
            get { return _drawlineWidth; }
            set { _drawlineWidth = value; }
        }

        public string FontName
        {
            get { return _fontName; }
            set { _fontName = value; }
        }

        public float FontSize
        {
            get { return _fontSize; }
            set { _fontSize = value; }
        }

        public bool IsOverFlow
        {
            get { return _isOverFlow; }
            set { _isOverFlow = value; }
        }

        #endregion

        #region ICommand ...
        private ICommand _shapeCmd = null;
        public ICommand ShapeCmd { get { return _shapeCmd; } }

        private ICommand _lineCmd = null;
        public ICommand LineCmd { get { return _lineCmd; } }

        private ICommand _colorCmd = null;
        public ICommand ColorCmd { get { return _colorCmd; } }

        private ICommand _revokeCmd = null;
        public ICommand RevokeCmd { get { return _revokeCmd; } }

        private ICommand _restoreCmd = null;
        public ICommand RestoreCmd { get { return _restoreCmd; } }
        #endregion

        #region ...     

        private void SelectShape(object sender)
        {
            BraviVel.Ui.Controls.XRadioButton obj = sender as BraviVel.Ui.Controls.XRadioButton;
            if (obj == null)
            {
                return;
            }

            string name = obj.Name;
            // The button's Name must spell a FigureEnum member exactly, because Enum.Parse here is
            // case-sensitive and throws ArgumentException for any other name.
            Soft.Drawings.FigureEnum shape = (Soft.Drawings.FigureEnum)Enum.Parse(typeof(Soft.Drawings.FigureEnum), name);

            _figureShape = shape;
            UpdateFigureInfo();
        }

        private void SelectColor(object sender)
        {
            BraviVel.Ui.Controls.XRadioButton obj = sender as BraviVel.Ui.Controls.XRadioButton;
            if (obj == null)
            {
                return;
            }

            // Btn1 to Btn4 each map to one fixed RGB color, and Btn1 matches the field's default.
            // Any other name leaves the color unchanged but still republishes the paint info.
            if (obj.Name == "Btn1")
            {
                _drawColor = System.Drawing.Color.FromArgb(255, 39, 39);
            }
            if (obj.Name == "Btn2")
            {
                _drawColor = System.Drawing.Color.FromArgb(22, 221, 221);
            }
            if (obj.Name == "Btn3")
            {
                _drawColor = System.Drawing.Color.FromArgb(255, 58, 255);
            }
            if (obj.Name == "Btn4")
            {
                _drawColor = System.Drawing.Color.FromArgb(255, 255, 39);
            }

            UpdateFigureInfo();
        }

        private void SelectLineWidth(object sender)
        {
            BraviVel.Ui.Controls.XRadioButton obj = sender as BraviVel.Ui.Controls.XRadioButton;
            if (obj == null)
            {
                return;
            }

            // The width comes from the button's Tag as text, so a Tag of 5 gives a line width of
            // 5. Tag must be non-null, since ToString is called on it.
            int tag = 3;
            int.TryParse(obj.Tag.ToString(), out tag);
            _drawlineWidth = tag;
            UpdateFigureInfo();
        }

        private void RevokeCommand(object sender)
        {
            Undo();
        }       

        private void RestoreCommand(object sender)
        {
            Redo();
        }

        #endregion

        #region IFigure

        public void Undo()
        {
        }

        /// <summary>
        /// Bound through RestoreCommand to RestoreCmd. It clears the figures on the display
        /// control's image via FigureClear.
        /// </summary>
        public void Redo()
        {
            if (_displayControl != null)
            {
                _displayControl.Image.FigureClear();
            }
        }

        #endregion

        #region Private

        /// <summary>
        /// Builds a fresh FigurePaintInfo from the current fields each time, so the display always
        /// receives a complete set of shape, pen and font settings rather than one changed value.
        /// </summary>
        private void UpdateFigureInfo()
        {
            Soft.Drawings.FigurePaintInfo paintInfo = new Soft.Drawings.FigurePaintInfo();
            paintInfo.StyleOfFigure = _figureShape;
            paintInfo.SetDrawPen(_drawColor, _drawlineWidth);
            paintInfo.SetTextFont(_fontName, _fontSize);
            paintInfo.IfPaintOverflow = false;

            _displayControl.Image.SetCurrentFigureStruct(paintInfo);
        }
        #endregion
    }
      
    /// <summary>
    /// ICommand that forwards Execute to a delegate and CanExecute to an optional predicate.
    /// </summary>
    public class DelegateCommand : ICommand
    {
        private readonly Action<object> _execute = null;
        private readonly Predicate<object> _canExecute = null;

        public DelegateCommand(Action<object> execute)
            : this(execute, null)
        {

        }

        public DelegateCommand(Action<object> execute, Predicate<object> canExecute)
        {
            if (execute == null)
            {
                throw new ArgumentNullException("execute");
            }

            this._execute = execute;
            this._canExecute = canExecute;
        }

        [System.Diagnostics.DebuggerStepThrough]
        public bool CanExecute(object parameter)
        {
            // With no predicate the command is always enabled.
            return this._canExecute == null || this._canExecute(parameter);
        }

        /// <summary>
        /// WPF's CommandManager raises RequerySuggested on input and focus changes, and
        /// CommandManager.InvalidateRequerySuggested forces it. The command cannot raise this event
        /// on its own.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public void Execute(object parameter)
        {
            // Does not consult CanExecute. WPF controls check it before calling, but direct
            // callers must check it themselves.
            this._execute(parameter);
        }
    }
}
