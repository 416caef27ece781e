/*
 * Holds the annotation drawing settings (figure shape, pen color, line width, text font) for a
 * picture box, exposes WPF commands that change them, and pushes the current set into the display
 * control. Each selection command reads the chosen value from the sending radio button and stores
 * it. It writes the value into the shared configuration object, saves that object, and then calls
 * UpdateFigureInfo, which builds a fresh FigurePaintInfo and hands it to the picture box. The
 * constructor restores the last saved choices from the configuration before wiring the commands,
 * so the picture box starts with them. The undo and redo commands forward straight to the picture
 * box.
 */
using BraviVel.Model.Data;
using Soft.Drawings;
using Soft.Language;
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Input;

namespace TalvaFen
{
    /// <summary>
    /// 图片标注操作命令对象
    /// </summary>
    internal class ShapeCommandViewModel : ViewModelBase
    {
        /// <summary>
        /// Configuration object fetched once in the constructor and reused; the selection handlers
        /// change its fields and save it back after each change.
        /// </summary>
        private TalvaFenConfig _config;
        public ShapeCommandViewModel(IDisplayControl displayControl, MainWindowViewModel windowViewModel)
        {
            _config = Soft.Core.ConfigObjectManager.GetConfig<TalvaFenConfig>();
            // The saved values go through the property setters, so assigning DrawColorDes also
            // derives _drawColor; this happens before the null check below.
            SelectedFigureShape = _config.SelectedFigure;
            DrawColorDes = _config.SelectedDrawColor;
            DrawLineWidth = _config.SelectedDrawlineWidth;
            if (displayControl == null)
            {
                throw new ArgumentNullException("displayControl");
            }
            // Overrides the Tahoma field default with the text returned for the SystemDefault key.
            _fontName = StructuredDataLib.NpLanguage.GetText("SystemDefault");
            _windowViewModel = windowViewModel;
            _displayCtl = displayControl;
            // Videos added to the display are forwarded to the main window's file list.
            _displayCtl.VideoAdded += DisplayControl_VideoAdded;
            InitCommand();
            // Must run after _displayCtl is assigned, since UpdateFigureInfo writes to its picture
            // box; it pushes the restored settings into the display.
            UpdateFigureInfo();
        }

        /// <summary>
        /// The whole list is passed, with its first video as the second argument; the list needs at
        /// least one element, because ElementAt(0) throws otherwise.
        /// </summary>
        void DisplayControl_VideoAdded(object sender, VideoAddedEventArgs e)
        {
            //绑定文件列表
            if (_windowViewModel != null)
                _windowViewModel.AddFiles(e.VideoList.ToArray(), e.VideoList.ElementAt(0));
        }

        /// <summary>
        /// Each handler receives the command parameter and returns at once unless it is an
        /// XRadioButton.
        /// </summary>
        private void InitCommand()
        {
            _shapeCmd = new DelegateCommand(SelectShape);
            _colorCmd = new DelegateCommand(SelectColor);
            _lineCmd = new DelegateCommand(SelectLineWidth);
            _revokeCmd = new DelegateCommand(RevokeCommand);
            _restoreCmd = new DelegateCommand(RestoreCommand);
        }
        /// <summary>
        /// 标注图形
        /// </summary>
        private FigureEnum _figureShape = FigureEnum.Pen_;//默认桔子画笔
        /// <summary>
        /// 画线颜色
        /// </summary>
        private Color _drawColor = Color.FromArgb(255, 39, 39);//默认红色
        /// <summary>
        /// 画线宽度
        /// </summary>
        private int _drawlineWidth = 3;//默认3
        private readonly IDisplayControl _displayCtl;
        private readonly MainWindowViewModel _windowViewModel;
        public FigureEnum SelectedFigureShape
        {
            get { return _figureShape; }
            set
            {
                _figureShape = value;
                NotifyChange("SelectedFigureShape");
            }
        }

        /// <summary>
        /// 当前画笔颜色
        /// </summary>
        public Color DrawColor
        {
            get { return _drawColor; }
        }

        /// <summary>
        /// 画笔颜色
        /// </summary>
        private string _drawColorDes;
        public string DrawColorDes
        {
            get {
                return _drawColorDes;
            }
            set {
                _drawColorDes = value;
                // Keeps the Color in step with its name, so a name outside the four known ones
                // yields the red default.
                _drawColor = GetColorByName(_drawColorDes);
                NotifyChange("DrawColorDes");
            }
        }
        /// <summary>
        /// 当前画笔大小
        /// </summary>
        public int DrawLineWidth
        {
            get { return _drawlineWidth; }
            set
            {
                _drawlineWidth = value;
                NotifyChange("DrawLineWidth");
            }
        }

        /// <summary>
        /// 文本标注字体
        /// </summary>
        private string _fontName = "Tahoma";
        public string FontName
        {
            get { return _fontName; }
            set { _fontName = value; }
        }

        /// <summary>
        /// 文本标注字体大小
        /// </summary>
        private float _fontSize = 20F;
        public float FontSize
        {
            get { return _fontSize; }
            set { _fontSize = value; }
        }

        #region ICommand
        private ICommand _shapeCmd;
        public ICommand ShapeCmd
        {
            get { return _shapeCmd; }
        }

        private ICommand _lineCmd;
        public ICommand LineCmd
        {
            get { return _lineCmd; }
        }

        private ICommand _colorCmd;
        public ICommand ColorCmd
        {
            get { return _colorCmd; }
        }

        private ICommand _revokeCmd;
        public ICommand RevokeCmd
        {
            get { return _revokeCmd; }
        }

        private ICommand _restoreCmd;
        public ICommand RestoreCmd
        {
            get { return _restoreCmd; }
        }
        #endregion
        /// <summary>
        /// 选择标注方式
        /// </summary>
        /// <param name="sender"></param>
        private void SelectShape(object sender)
        {
            var rbLeft = sender as Soft.Controls.Wpf.XRadioButton;
            if (rbLeft == null) return;
            // The radio button's Name must match a FigureEnum member exactly, otherwise Enum.Parse
            // throws.
            var shape = (FigureEnum)Enum.Parse(typeof(FigureEnum), rbLeft.Name);
            SelectedFigureShape = shape;
            //保存配置
            _config.SelectedFigure = shape;
            // The config field is set before saving, so the saved file holds the new shape.
            Soft.Core.ConfigObjectManager.SaveConfig<TalvaFenConfig>(_config);
            UpdateFigureInfo();
        }

        /// <summary>
        /// 设置字体
        /// </summary>
        /// <param name="ft"></param>
        public void SetFont(System.Drawing.Font ft)
        {
            _fontName = ft.Name;
            _fontSize = ft.Size;
            UpdateFigureInfo();
        }

        /// <summary>
        /// 选择画笔颜色
        /// </summary>
        /// <param name="sender"></param>
        private void SelectColor(object sender)
        {
            var colorRb = sender as Soft.Controls.Wpf.XRadioButton;
            if (colorRb == null) return;
            // Both the name and the derived Color are updated, because UpdateFigureInfo reads only
            // _drawColor.
            _drawColorDes = colorRb.Name;
            _drawColor = GetColorByName(_drawColorDes);
            //保存配置
            _config.SelectedDrawColor = colorRb.Name;
            Soft.Core.ConfigObjectManager.SaveConfig<TalvaFenConfig>(_config);
            UpdateFigureInfo();
        }
        /// <summary>
        /// 根据名称获取颜色对象
        /// </summary>
        /// <param name="color"></param>
        /// <returns></returns>
        private System.Drawing.Color GetColorByName(string color)
        {
            // Case-sensitive match on four names: "Blue" gives (22,221,221), while "blue" or any
            // other string falls through to the red default (255,39,39).
            if (color == "Red")
            {
                return Color.FromArgb(255, 39, 39);
            }
            else if (color == "Blue")
            {
                return Color.FromArgb(22, 221, 221);
            }
            else if (color == "Pink")
            {
                return Color.FromArgb(255, 58, 255);
            }
            else if (color == "Yellow")
            {
                return Color.FromArgb(255, 255, 39);
            }
            return Color.FromArgb(255, 39, 39);
        }

        /// <summary>
        /// 选择画笔宽度
        /// </summary>
        /// <param name="sender"></param>
        private void SelectLineWidth(object sender)
        {
            var lineRb = sender as Soft.Controls.Wpf.XRadioButton;
            if (lineRb == null) return;
            int width = 3;
            // The button's Tag holds the width as text; TryParse always overwrites the preset 3,
            // so Tag "5" gives 5 but an unparsable Tag gives 0.
            int.TryParse(lineRb.Tag.ToString(), out width);
            _drawlineWidth = width;
            //保存配置
            _config.SelectedDrawlineWidth = width;
            Soft.Core.ConfigObjectManager.SaveConfig<TalvaFenConfig>(_config);
            UpdateFigureInfo();
        }

        //撤消命令
        private void RevokeCommand(object sender)
        {
            // The command parameter is ignored; the action goes through the public Undo.
            Undo();
        }

        //恢复命令
        private void RestoreCommand(object sender)
        {
            // The command parameter is ignored; the action goes through the public Redo.
            Redo();
        }

        /// <summary>
        /// 撤销
        /// </summary>
        public void Undo()
        {
            _displayCtl.PictureBox.RestoreFigure();
        }

        /// <summary>
        /// 恢复
        /// </summary>
        public void Redo()
        {
            _displayCtl.PictureBox.FigureClear();
        }

        /// <summary>
        /// 更新标注参数
        /// </summary>
        private void UpdateFigureInfo()
        {
            // A new paint-info object is built on every change and replaces the picture box's
            // current one, carrying the shape, pen, font and IfPaintOverflow set to false.
            var figureInfo = new FigurePaintInfo()
            {
                StyleOfFigure = _figureShape,
            };
            figureInfo.SetDrawPen(_drawColor, _drawlineWidth);
            figureInfo.SetTextFont(_fontName, _fontSize);
            figureInfo.IfPaintOverflow = false;

            _displayCtl.PictureBox.SetCurrentFigureStruct(figureInfo);
        }
    }
}
