/*
 * Dialog for naming and creating a case. Assigning LocalArchivesOper asks the operator to generate
 * a case name and binds the dialog to it. Confirm copies the text box into that operator's
 * CaseName, then calls CreateArchives on the operator held by LocalConfig, and closes only when
 * that returns true. Close and Cancel both dismiss the dialog without creating anything.
 */
using System.Windows;
using Soft.Utils;

namespace CaseAssistant
{
    /// <summary>
    /// CreateCase.xaml 的交互逻辑
    /// </summary>
    public partial class CreateCase : Window
    {
        private LocalArchivesOperator _localArchivesOper;

        public LocalArchivesOperator LocalArchivesOper
        {
            get { return _localArchivesOper; }
            set
            {
                // A null value is stored but skips naming and binding, so the previous DataContext
                // stays in place.
                _localArchivesOper = value;
                if (_localArchivesOper != null)
                {
                    _localArchivesOper.CreateCaseName();
                    this.DataContext = _localArchivesOper;
                }
            }
        }

        public CreateCase()
        {
            InitializeComponent();
            Owner = Application.Current.MainWindow;
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void btnCancle_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void btnConfirm_Click(object sender, RoutedEventArgs e)
        {
            if (_localArchivesOper != null)
            {
                _localArchivesOper.CaseName = txtCase.Text.ToString();
            }
            if (LocalConfig.LocalArchive.CreateArchives(null))
            {
                this.Close();
            }
        }
    }
}
