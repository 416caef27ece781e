/*
 * Bindable entry pairing a file-extension name with a check state; both setters call NotifyChange
 * from ViewModelBase after storing the value, so bound views see every change.
 */
namespace BraviVel.ViewModel
{
    public class FileFormat : ViewModelBase
    {
        private string _fileFormatName;

        public string FileFormatName
        {
            get
            {
                return _fileFormatName;
            }
            set
            {
                _fileFormatName = value;
                NotifyChange();
            }
        }
        private bool _isChecked;
        public bool IsChecked
        {
            get
            {
                return _isChecked;
            }
            set
            {
                _isChecked = value;
                NotifyChange();
            }
        }
    }
}
