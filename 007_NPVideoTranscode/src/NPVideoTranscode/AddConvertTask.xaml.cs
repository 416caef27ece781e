/*
 * Code-behind for the dialog that lists files to convert. It gets its AddConvertTaskOperator
 * through AddTaskOper, which also becomes the DataContext, so the bindings reach the operator's
 * file collection and commands. Removing the selected row edits that collection directly. When
 * Wizard.IsWizard is set, loading the window moves the wizard forward, and closing runs the
 * wizard's import step before the window closes and the main window is activated again.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Soft.Controls.Wpf;
using TransCodeBase;

namespace NPVideoTranscode
{
	/// <summary>
	/// AddConvertTask.xaml 的交互逻辑
	/// </summary>
	public partial class AddConvertTask : Window
	{
		private AddConvertTaskOperator _addTaskOper;
		public AddConvertTask()
		{
			this.InitializeComponent();
			// Making the main window the owner keeps this dialog above it;
			// Application.Current.MainWindow must already exist when the window is constructed.
			this.Owner = Application.Current.MainWindow;
		}

		public AddConvertTaskOperator AddTaskOper
		{
			get { return _addTaskOper; }
			set
			{
				_addTaskOper = value;
				// The setter also replaces DataContext, so the bindings only see an operator once
				// it has been assigned through this property.
				this.DataContext = value;
			}
		}

		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			Wizard.ChildElement = this;
			if (Wizard.IsWizard)
			{
				Wizard.RunImport_Completed();
				Wizard.RunStartClick();
			}
		}

		private void btnDelet_Click(object sender, RoutedEventArgs e)
		{
			// When nothing is selected, a warning is shown and nothing is removed.
			if (this.lstAddTask.SelectedItem == null) {
				CMessageBox.Show(true, false, NpLanguage.GetText("ID_NP_Message_0003"), NpLanguage.GetText("ID_NPPlayer_5_View_MessageBoxCaptionInfo"), "", CMessageBoxButton.Ok, CMessageBoxImage.Warning);
				return;
			}
			// The as-cast with a null check means a selected item that is not an AddFileTask is
			// ignored rather than throwing.
			AddFileTask task = this.lstAddTask.SelectedItem as AddFileTask;
			if (task != null) {
				_addTaskOper.AddFileTaskCollection.Remove(task);
			}
		}

		private void btnCancel_Click(object sender, RoutedEventArgs e)
		{
			this.Close();
			Application.Current.MainWindow.Activate();
		}

		private void Window_MouseDown(object sender, MouseButtonEventArgs e)
		{
			if (e.LeftButton == MouseButtonState.Pressed) {
				this.DragMove();
			}
		}

		private void btnClose_Click(object sender, RoutedEventArgs e)
		{
			if (Wizard.IsWizard)
			{
				Wizard.RunImportFiles();
			}
			// The cancel handler is reused with null arguments, which it never reads.
			this.btnCancel_Click(null, null);
		}

		public void SetWizardCanvasHide()
		{
			this.WizardCanvasChild.Visibility = Visibility.Hidden;
		}
	}
}
