/*
 * User control that, once loaded, creates the archive operator, publishes it through LocalConfig
 * and binds to it; the New button hands that same instance to a modal CreateCase dialog.
 */
using System.Windows;
using BraviVel.Model;

namespace CaseAssistant
{
    /// <summary>
    /// LocalArchives.xaml 的交互逻辑
    /// </summary>
    public partial class LocalArchives : System.Windows.Controls.UserControl
    {
        public LocalArchivesOperator LocalArchive;

        public LocalArchives()
        {
            InitializeComponent();
        }

        private void LocalArchives_OnLoaded(object sender, RoutedEventArgs e)
        {
            // This runs on every Loaded event, so a reload replaces the operator both here and in
            // LocalConfig.
            LocalArchive = new LocalArchivesOperator();
            LocalConfig.LocalArchive = LocalArchive;
            this.DataContext = LocalArchive;
        }

        private void btnNew_Click(object sender, RoutedEventArgs e)
        {
            CreateCase case_ = new CreateCase();
            case_.LocalArchivesOper = LocalArchive;
            case_.ShowDialog();
        }
    }
}
