/*
 * Holds the settings for figures drawn over a displayed image (shape, pen color, line width and
 * text font) and sends them to the display as one paint-info object. Commands bound to radio
 * buttons each change one setting and then call UpdateFigureInfo. UpdateFigureInfo rebuilds a
 * FigurePaintInfo from all the fields and hands it to the display's image. The view model also
 * handles the image's size changes by resetting the size of each figure the image returns, and it
 * passes undo and redo straight to the image.
 */
using Soft.Drawings;
using Soft.Logging;
using System;
using System.Data;
using System.Drawing;
using Soft.Controls.Wpf;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows;


// ReSharper disable once CheckNamespace
namespace VideoEditCommon
{
    public class FigureShapeViewModel : ViewModelBase, IFigureControl
    {
        private FigureEnum _figureShape;
        private Color _drawColor;
        private int _drawlineWidth;
        private string _fontName;
        private float _fontSize;
        private bool _isOverFlow;
        /// <summary>
        /// Required display whose Image receives the paint settings, the size-change subscription
        /// and the undo and redo calls. It is set once in the constructor.
        /// </summary>
        private readonly IDisplayControl _displayControl;
        private ICommand _shapeCmd;
        private ICommand _lineCmd;
        private ICommand _colorCmd;
        private ICommand _revokeCmd;
        private ICommand _restoreCmd;
        
        /// <summary>
        /// The defaults (pointer shape, red pen of width 3, font size 20) are assigned before the
        /// null check. The event subscription and the first UpdateFigureInfo come last because both
        /// use _displayControl, so a null control throws before anything is subscribed.
        /// </summary>
        public FigureShapeViewModel(IDisplayControl displayControl)
        {
            
            _figureShape = FigureEnum.Pointer;
            _drawColor = Color.FromArgb(255, 39, 39);
            _drawlineWidth = 3;
            _fontSize = 20;
            if (displayControl == null)
                throw new NoNullAllowedException(@"控件没有实现接口IDisplayControl");
            // Falls back to the literal font name when the language lookup returns null.
            _fontName = NpLanguage.GetText(@"微软雅黑") ?? @"微软雅黑";
            _displayControl = displayControl;
            _displayControl.Image.SizeChanged += Image_SizeChanged;
            InitCommand();
            UpdateFigureInfo();
            
        }

        /// <summary>
        /// Runs after the image is resized; passing each figure structure to ResetFigureSize makes
        /// the figures already drawn follow the new image size.
        /// </summary>
        void Image_SizeChanged(object sender, EventArgs e)
        {
            foreach (var file in _displayControl.Image.GetFigureStruct())
            {
                _displayControl.Image.GetFigureObject().ResetFigureSize(file);
            }
        }

        private void InitCommand()
        {
            _shapeCmd = new DelegateCommand(SelectShape);
            _colorCmd = new DelegateCommand(SelectColor);
            _lineCmd = new DelegateCommand(SelectLineWidth);
            _revokeCmd = new DelegateCommand(RevokeCommand);
            _restoreCmd = new DelegateCommand(RestoreCommand);
        }
        /// <summary>
        /// These setters only store the value. The display sees a change only when UpdateFigureInfo
        /// next runs, for example from one of the Select command handlers.
        /// </summary>
        public FigureEnum FigureShape
        {
            get { return _figureShape; }
            set { _figureShape = value; }
        }

        public Color DrawColor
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

        public ICommand ShapeCmd
        {
            get { return _shapeCmd; }
        }

        public ICommand LineCmd
        {
            get { return _lineCmd; }
        }

        public ICommand ColorCmd
        {
            get { return _colorCmd; }
        }

        public ICommand RevokeCmd
        {
            get { return _revokeCmd; }
        }

        public ICommand RestoreCmd
        {
            get { return _restoreCmd; }
        }        
        
        /// <summary>
        /// The button's Name must match a FigureEnum member exactly, since Enum.Parse here is
        /// case-sensitive and throws ArgumentException for any other name. A sender that is not an
        /// XRadioButton is ignored.
        /// </summary>
        private void SelectShape(object sender)
        {
            var radioButton = sender as XRadioButton;
            if (radioButton == null)
                return;
            var strName = radioButton.Name;
            FigureEnum selectedShape = (FigureEnum)Enum.Parse(typeof(FigureEnum), strName);
            _figureShape = selectedShape;

            UpdateFigureInfo();
        }

        /// <summary>
        /// This handler accepts any RadioButton. A name other than the five listed keeps the
        /// previous color, but the settings are still sent to the display again.
        /// </summary>
        private void SelectColor(object sender)
        {
            var radioButton = sender as RadioButton;
            if (radioButton == null)
                return;
            if (radioButton.Name == @"red")
            {
                _drawColor = Color.FromArgb(255, 39, 39);
            }
            if (radioButton.Name == @"blue")
            {
                _drawColor = Color.FromArgb(22, 221, 221);
            }
            if (radioButton.Name == @"violet")
            {
                _drawColor = Color.FromArgb(255, 58, 255);
            }
            if (radioButton.Name == @"yellow")
            {
                _drawColor = Color.FromArgb(255, 255, 39);
            }
            if (radioButton.Name == @"green")
            {
                _drawColor = Color.FromArgb(0,128,0);
            }
            UpdateFigureInfo();
        }

        /// <summary>
        /// The width comes from the button's Tag text, so a Tag of 5 gives a pen of width 5.
        /// </summary>
        private void SelectLineWidth(object sender)
        {
            var radioButton = sender as XRadioButton;
            if (radioButton == null)
                return;
            int lineWidth = 3;
            // When the Tag text is not an integer, int.TryParse sets lineWidth to 0, which
            // replaces the 3 assigned above.
            int.TryParse(radioButton.Tag.ToString(), out lineWidth);

            
            _drawlineWidth = lineWidth;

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
        
        /// <summary>
        /// Undo and Redo are public so they can be called directly as well as through RevokeCmd and
        /// RestoreCmd. Each is a single call on the display's image.
        /// </summary>
        public void Undo()
        {
            _displayControl.Image.RestoreFigure();
        }

        public void Redo()
        {
           _displayControl.Image.FigureClear();
        }

        /// <summary>
        /// A new FigurePaintInfo is built on every call, so all current settings are sent together
        /// rather than only the one that changed. Overflow painting is switched off on every call.
        /// </summary>
        private void UpdateFigureInfo()
        {
            FigurePaintInfo figureInfo = new FigurePaintInfo();
            figureInfo.StyleOfFigure = _figureShape;
            figureInfo.SetDrawPen(_drawColor, _drawlineWidth);
            figureInfo.SetTextFont(_fontName, _fontSize);
            figureInfo.IfPaintOverflow = false;
            _displayControl.Image.SetCurrentFigureStruct(figureInfo);
        }
        
    }
    
}
