/*
 * Modal dialog that files an image into a chosen case. On load it lists the names of top-level
 * archive entries (ParentID 0). On Confirm it looks up the case by the combo box text and moves
 * the image at FileName, along with its .jpg companion, into the case's folder. It then records a
 * new archive entry for the image and saves. The caller must set FileName before Confirm.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using BraviVel.Model.Common;
using Soft.Controls.Wpf;
using Soft.Language;
using Soft.Logging;
using Soft.Utils;

namespace CaseAssistant
{
    /// <summary>
    /// SelectCase.xaml 的交互逻辑
    /// </summary>
    public partial class SelectCase : Window
    {
        public string CaseName
        {
            get
            {
                return cbxCase.Text;
            }
        }

        private string _fileName;
        public string FileName
        {
            get { return _fileName; }

            set { _fileName = value; }
        }

        public SelectCase()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            List<LocalArchivesMod> localArchivesMod = Archives.Singleton.ArchivesMods.Where(a => a.ParentID == 0).ToList();
            List<string> caseNames = new List<string>();
            foreach (LocalArchivesMod mod in localArchivesMod)
            {
                caseNames.Add(mod.Name);
            }

            cbxCase.Text = NpLanguage.GetText("FormSelectCase_Title");
            cbxCase.ItemsSource = caseNames;
            // Setting SelectedIndex to 0 after ItemsSource picks the first case name when the list
            // is not empty.
            cbxCase.SelectedIndex = 0;
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void btnCancle_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void btnConfirm_Click(object sender, RoutedEventArgs e)
        {
            // Find returns the first entry of any level whose name matches. If there is no match,
            // or the image file is missing, the method returns and the dialog stays open.
            LocalArchivesMod caseMod = Archives.Singleton.ArchivesMods.Find(t => t.Name == CaseName);
            if (caseMod == null)
            {
                return;
            }

            FileInfo imgInfo = new FileInfo(FileName);
            if (!imgInfo.Exists)
            {
                return;
            }
            // Example: case FullPath D:\Arch\CaseA with Name CaseA gives the folder D:\Arch\CaseA,
            // so C:\tmp\p1.bmp goes to D:\Arch\CaseA\p1.bmp and C:\tmp\p1.jpg goes to
            // D:\Arch\CaseA\p1.jpg.
            string picPath = Path.Combine(Path.GetDirectoryName(caseMod.FullPath), caseMod.Name);
            string picDest = Path.Combine(picPath, imgInfo.Name);
            string thumPath = Path.Combine(picPath, Path.ChangeExtension(imgInfo.Name, "jpg"));
            string thumSrc = Path.ChangeExtension(FileName, "jpg");

            try
            {
                // If the thumbnail move throws, the image has already been moved; the catch moves it back.
                File.Move(FileName, picDest);
                File.Move(thumSrc, thumPath);
            }
            catch (System.Exception ex)
            {
                // Roll back only when the source is gone and the destination exists, meaning the
                // first move succeeded.
                if (!File.Exists(FileName) && File.Exists(picDest))
                    File.Move(picDest, FileName);
                CMessageBox.Show(ex.Message, NpLanguage.GetText("Mainwin_Warning"), CMessageBoxButton.OK, CMessageBoxImage.Error);
                return;
            }

            LocalArchivesMod picInfo = new LocalArchivesMod();
            picInfo.ModifyTime = System.DateTime.Now;
            picInfo.Name = imgInfo.Name;
            picInfo.CreateTime = picInfo.ModifyTime;
            picInfo.FullPath = Path.GetDirectoryName(picDest);
            picInfo.FileSize = ConfigCom.FileCountSize(imgInfo.Length);
            // The list is non-empty because caseMod was found in it, so Max does not throw, and
            // the new Id is one above the largest existing Id.
            picInfo.Id = (Archives.Singleton.ArchivesMods.Max(a => a.Id) + 1);
            picInfo.ParentID = caseMod.Id;
            picInfo.FolderType = 1;

            try
            {
                Archives.Singleton.ArchivesMods.Add(picInfo);
                Archives.Save();
            }
            catch (System.Exception ex)
            {
                // A failed save is only logged: the files stay moved and the dialog still reports
                // success.
                SoftLogger.Logger.Info(ex.Message);
            }
            // Setting DialogResult closes the modal window; a check that failed above leaves it open.
            this.DialogResult = true;
        }
    }
}
