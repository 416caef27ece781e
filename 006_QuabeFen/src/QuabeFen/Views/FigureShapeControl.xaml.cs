/*
 * Lets the user change a figure's text font by right-clicking the Text element, reading and
 * writing the font through the bound FigureShapeViewModel. Each DataContext change caches that
 * view model, so the right-click handler uses whichever model is current. The handler seeds a
 * WinForms FontDialog with the model's font. On OK it stores the chosen name and size, runs
 * ShapeCmd with Text and checks Text.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using VideoEditCommon;
using FontDialog = System.Windows.Forms.FontDialog;
using DialogResult = System.Windows.Forms.DialogResult;

namespace QuabeFen.Views
{
    /// <summary>
    /// FigureShapeControl.xaml 的交互逻辑
    /// </summary>
    public partial class FigureShapeControl : UserControl
    {
        /// <summary>
        /// Null whenever DataContext is not a FigureShapeViewModel; the dialog then still opens,
        /// but nothing is read from or written to a model.
        /// </summary>
        private FigureShapeViewModel shapeModel = null;
        public FigureShapeControl()
        {
            InitializeComponent();
            Text.MouseRightButtonUp += Text_MouseRightButtonUp;
            this.DataContextChanged += FigureShapeControl_DataContextChanged;
        }

        void FigureShapeControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            FigureShapeControl figureShapeControl = sender as FigureShapeControl;
            if (figureShapeControl != null)
            {
                shapeModel = figureShapeControl.DataContext as FigureShapeViewModel;
            }
        }

        /// <summary>
        /// 右击弹出字体对话框
        /// </summary>        
        void Text_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            FontDialog fontDialog = new FontDialog();
            if (shapeModel != null)
            {
                fontDialog.Font = new System.Drawing.Font(shapeModel.FontName, shapeModel.FontSize);
            }
            if (fontDialog.ShowDialog() == DialogResult.OK)
            {
                if (shapeModel != null)
                {
                    shapeModel.FontName = fontDialog.Font.Name;
                    shapeModel.FontSize = fontDialog.Font.Size;
                }
                // The Font's name and size have already been copied into the model, so the GDI+
                // font object is no longer needed.
                fontDialog.Font.Dispose();

                // 选中当前文字控件                                           
                if (shapeModel != null) shapeModel.ShapeCmd.Execute(Text);
                // Set even when there is no model, so Text ends up checked after any confirmed
                // choice.
                Text.IsChecked = true;
            }
        }
    }
}
