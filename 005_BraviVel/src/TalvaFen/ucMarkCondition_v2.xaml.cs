/*
 * Code-behind for a panel that chooses how markings are drawn: one shape tool, one of three line
 * widths and one of four colours. Each choice group is a set of ImageButtons that acts as a radio
 * group: every PressedFlag in the group is cleared, then the clicked button is pressed. The choice
 * is then passed to a SetMarkCondition model, which is also the DataContext. On Loaded the model
 * is created first and the button images are assigned next; that step also selects the ellipse
 * through the same click handler.
 */
namespace TalvaFen {
    using System.Windows;
    using System.Windows.Controls;
    using TalvaFen.Model;
	using System.Windows.Input;

	public partial class ucMarkCondition_v2 : UserControl {
		/// <summary>
		/// Widths handed to SetLineWidth by the three width buttons, rising in steps of three: 3, 6
		/// and 9.
		/// </summary>
		private const int OneWidth = 3;	//线宽1
		private const int TwoWidth = 6;	//线宽2
		private const int ThreeWidth = 9;	//线宽3
		/// <summary>
		/// Created only in UserControl_Loaded; every click handler calls into it, so the handlers
		/// depend on Loaded having run first.
		/// </summary>
		private SetMarkCondition _setMarkCondition;

		public ucMarkCondition_v2() {
			InitializeComponent();
		}

		private void UserControl_Loaded(object sender, RoutedEventArgs e) {
			// A new model is built on every Loaded event, replacing any earlier one and the
			// selections it held.
			_setMarkCondition = new SetMarkCondition();
			// Set as DataContext so the XAML bindings read the same object that the click handlers
			// update.
			DataContext = _setMarkCondition;
			// Must come after the model is created, because SetButtonImage selects the ellipse by
			// calling btnGeometry_MouseUp, which calls SetImageType on the model.
			SetButtonImage();
		}

		/// <summary>
		/// 设置图形按钮图片
		/// </summary>
		private void SetButtonImage() {
			//椭圆
			btnEllipse.ImageNormal = FindResource("ellipse_normal") as System.Windows.Media.Imaging.BitmapImage;
			// FindResource throws if a key is missing, while the as cast gives null when the
			// resource exists but is not a BitmapImage; each button gets normal, hover, down and
			// disabled images.
			btnEllipse.ImageHover = FindResource("ellipse_move") as System.Windows.Media.Imaging.BitmapImage;
			btnEllipse.ImageDown = FindResource("ellipse_down") as System.Windows.Media.Imaging.BitmapImage;
			btnEllipse.ImageDisable = FindResource("ellipse_disable") as System.Windows.Media.Imaging.BitmapImage;
			//make select
			btnGeometry_MouseUp(btnEllipse, null);
			
			//箭头
			btnArrowLine.ImageNormal = FindResource("arrow_normal") as System.Windows.Media.Imaging.BitmapImage;
			// The ellipse was selected before the remaining buttons got their images; this order
			// is harmless because selection only touches PressedFlag values and the model.
			btnArrowLine.ImageHover = FindResource("arrow_move") as System.Windows.Media.Imaging.BitmapImage;
			btnArrowLine.ImageDown = FindResource("arrow_down") as System.Windows.Media.Imaging.BitmapImage;
			btnArrowLine.ImageDisable = FindResource("arrow_disable") as System.Windows.Media.Imaging.BitmapImage;
			//画笔
			btnBrush.ImageNormal = FindResource("brush_normal") as System.Windows.Media.Imaging.BitmapImage;
			btnBrush.ImageHover = FindResource("brush_move") as System.Windows.Media.Imaging.BitmapImage;
			btnBrush.ImageDown = FindResource("brush_down") as System.Windows.Media.Imaging.BitmapImage;
			btnBrush.ImageDisable = FindResource("brush_disable") as System.Windows.Media.Imaging.BitmapImage;
			//线段
			btnLine.ImageNormal = FindResource("line_normal") as System.Windows.Media.Imaging.BitmapImage;
			btnLine.ImageHover = FindResource("line_move") as System.Windows.Media.Imaging.BitmapImage;
			btnLine.ImageDown = FindResource("line_down") as System.Windows.Media.Imaging.BitmapImage;
			btnLine.ImageDisable = FindResource("line_disable") as System.Windows.Media.Imaging.BitmapImage;
			//矩形
			btnRectangle.ImageNormal = FindResource("rectangle_normal") as System.Windows.Media.Imaging.BitmapImage;
			btnRectangle.ImageHover = FindResource("rectangle_move") as System.Windows.Media.Imaging.BitmapImage;
			btnRectangle.ImageDown = FindResource("rectangle_down") as System.Windows.Media.Imaging.BitmapImage;
			btnRectangle.ImageDisable = FindResource("rectangle_disable") as System.Windows.Media.Imaging.BitmapImage;
			//马赛克
			btnMosaic.ImageNormal = FindResource("mosaic_normal") as System.Windows.Media.Imaging.BitmapImage;
			btnMosaic.ImageHover = FindResource("mosaic_move") as System.Windows.Media.Imaging.BitmapImage;
			btnMosaic.ImageDown = FindResource("mosaic_down") as System.Windows.Media.Imaging.BitmapImage;
			btnMosaic.ImageDisable = FindResource("mosaic_disable") as System.Windows.Media.Imaging.BitmapImage;

			//文字
			btnText.ImageNormal = FindResource("text_normal") as System.Windows.Media.Imaging.BitmapImage;
			btnText.ImageHover = FindResource("text_move") as System.Windows.Media.Imaging.BitmapImage;
			btnText.ImageDown = FindResource("text_down") as System.Windows.Media.Imaging.BitmapImage;
			btnText.ImageDisable = FindResource("text_disable") as System.Windows.Media.Imaging.BitmapImage;

			//线宽1
			btnLineWidthOne.ImageNormal = FindResource("lineWidthOne_normal") as System.Windows.Media.Imaging.BitmapImage;
			btnLineWidthOne.ImageHover = FindResource("lineWidthOne_hover") as System.Windows.Media.Imaging.BitmapImage;
			btnLineWidthOne.ImageDown = FindResource("lineWidthOne_down") as System.Windows.Media.Imaging.BitmapImage;
			btnLineWidthOne.ImageDisable = FindResource("lineWidthOne_disable") as System.Windows.Media.Imaging.BitmapImage;
			// Only the pressed look is set here. SetLineWidth is not called, so the model keeps
			// whatever width SetMarkCondition starts with until a width button is clicked.
			btnLineWidthOne.PressedFlag = true;	//默认选中为线宽1
			//线宽3
			btnLineWidthThree.ImageNormal = FindResource("lineWidthThree_normal") as System.Windows.Media.Imaging.BitmapImage;
			btnLineWidthThree.ImageHover = FindResource("lineWidthThree_hover") as System.Windows.Media.Imaging.BitmapImage;
			btnLineWidthThree.ImageDown = FindResource("lineWidthThree_down") as System.Windows.Media.Imaging.BitmapImage;
			btnLineWidthThree.ImageDisable = FindResource("lineWidthThree_disable") as System.Windows.Media.Imaging.BitmapImage;
			//线宽2
			btnLineWidthTwo.ImageNormal = FindResource("lineWidthTwo_normal") as System.Windows.Media.Imaging.BitmapImage;
			btnLineWidthTwo.ImageHover = FindResource("lineWidthTwo_hover") as System.Windows.Media.Imaging.BitmapImage;
			btnLineWidthTwo.ImageDown = FindResource("lineWidthTwo_down") as System.Windows.Media.Imaging.BitmapImage;
			btnLineWidthTwo.ImageDisable = FindResource("lineWidthTwo_disable") as System.Windows.Media.Imaging.BitmapImage;

			//红色
			btnff2727.ImageNormal = FindResource("ff2727_normal") as System.Windows.Media.Imaging.BitmapImage;
			btnff2727.ImageHover = FindResource("ff2727_hover") as System.Windows.Media.Imaging.BitmapImage;
			btnff2727.ImageDown = FindResource("ff2727_down") as System.Windows.Media.Imaging.BitmapImage;
			btnff2727.ImageDisable = FindResource("ff2727_disable") as System.Windows.Media.Imaging.BitmapImage;
			// As with the width, only this colour button's pressed state is set; SetImageTypeColor
			// is not called at load.
			btnff2727.PressedFlag = true;
			//蓝色
			btn16dddd.ImageNormal = FindResource("16dddd_normal") as System.Windows.Media.Imaging.BitmapImage;
			btn16dddd.ImageHover = FindResource("16dddd_hover") as System.Windows.Media.Imaging.BitmapImage;
			btn16dddd.ImageDown = FindResource("16dddd_down") as System.Windows.Media.Imaging.BitmapImage;
			btn16dddd.ImageDisable = FindResource("16dddd_disable") as System.Windows.Media.Imaging.BitmapImage;
			//紫色
			btnff3aff.ImageNormal = FindResource("ff3aff_normal") as System.Windows.Media.Imaging.BitmapImage;
			btnff3aff.ImageHover = FindResource("ff3aff_hover") as System.Windows.Media.Imaging.BitmapImage;
			btnff3aff.ImageDown = FindResource("ff3aff_down") as System.Windows.Media.Imaging.BitmapImage;
			btnff3aff.ImageDisable = FindResource("ff3aff_disable") as System.Windows.Media.Imaging.BitmapImage;
			//黄色
			btnffff3a.ImageNormal = FindResource("ffff3a_normal") as System.Windows.Media.Imaging.BitmapImage;
			btnffff3a.ImageHover = FindResource("ffff3a_hover") as System.Windows.Media.Imaging.BitmapImage;
			btnffff3a.ImageDown = FindResource("ffff3a_down") as System.Windows.Media.Imaging.BitmapImage;
			btnffff3a.ImageDisable = FindResource("ffff3a_disable") as System.Windows.Media.Imaging.BitmapImage;
		}

		/// <summary>
		/// 重置图形按钮状态
		/// </summary>
		/// <param name="btn"></param>
		private void ResetGeometryButton(ImageButton btn) {
			// All seven shape buttons are cleared before btn is pressed, so after a click on any
			// of them exactly one shows as pressed.
			btnEllipse.PressedFlag = false;
			btnArrowLine.PressedFlag = false;
			btnBrush.PressedFlag = false;
			btnLine.PressedFlag = false;
			btnRectangle.PressedFlag = false;
			btnText.PressedFlag = false;
			btnMosaic.PressedFlag = false;
			// Set last so the clicked button ends up pressed even though it was cleared just
			// above.
			btn.PressedFlag = true;
        }

		/// <summary>
		/// 按钮按下 修改当前图形
		/// </summary>
		private void btnGeometry_MouseUp(object sender, MouseButtonEventArgs e) {
			// The event args are never read, which lets SetButtonImage call this handler with
			// null; a sender that is not an ImageButton is ignored.
			ImageButton btn = sender as ImageButton;
			if (btn == null) return;

			// The visual state is updated before the model. The model receives the button itself,
			// so the mapping from button to shape lives inside SetMarkCondition.
			ResetGeometryButton(btn);
			_setMarkCondition.SetImageType(btn);
        }

		/// <summary>
		/// 重置线条按钮按钮状态
		/// </summary>
		/// <param name="btn"></param>
		private void ResetLineWidthButton(ImageButton btn) {
			// Same radio pattern as the shapes, over the three width buttons.
			btnLineWidthOne.PressedFlag = false;
			btnLineWidthTwo.PressedFlag = false;
			btnLineWidthThree.PressedFlag = false;
			btn.PressedFlag = true;
		}

		/// <summary>
		/// 鼠标松开时，修改线宽
		/// </summary>
		private void btnLineWidth_MouseUp(object sender, MouseButtonEventArgs e) {
			ImageButton btn = sender as ImageButton;
			if (btn == null) return;

			ResetLineWidthButton(btn);
			// The width is chosen by the button's Name string; for example, a click on
			// btnLineWidthTwo calls SetLineWidth(6). A button whose name matches no case still
			// shows as pressed but leaves the width unchanged, so a rename in XAML must be
			// mirrored here.
			switch (btn.Name) {
				case "btnLineWidthOne":
					_setMarkCondition.SetLineWidth(OneWidth);
					break;
				case "btnLineWidthTwo":
					_setMarkCondition.SetLineWidth(TwoWidth);
					break;
				case "btnLineWidthThree":
					_setMarkCondition.SetLineWidth(ThreeWidth);
					break;
			}
		}

		/// <summary>
		/// 重置颜色按钮按钮状态
		/// </summary>
		/// <param name="btn"></param>
		private void ResetColorButton(ImageButton btn) {
			// Same radio pattern, over the four colour buttons.
			btnff2727.PressedFlag = false;
			btnffff3a.PressedFlag = false;
			btnff3aff.PressedFlag = false;
			btn16dddd.PressedFlag = false;
			btn.PressedFlag = true;
		}

		/// <summary>
		/// 鼠标松开时，修改颜色
		/// </summary>
		private void btnColor_MouseUp(object sender, MouseButtonEventArgs e) {
			ImageButton btn = sender as ImageButton;
			if (btn == null) return;

			ResetColorButton(btn);
			// As with shapes, the button itself is passed and SetMarkCondition decides which
			// colour it stands for.
			_setMarkCondition.SetImageTypeColor(btn);

		}


	}
}
