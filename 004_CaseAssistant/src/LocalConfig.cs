/*
 * Static holder for one shared archive operator: LocalArchives sets it when loaded and CreateCase
 * reads it to create archives, and it stays null until then.
 */
namespace CaseAssistant
{
    public class LocalConfig
    {
        private static LocalArchivesOperator _localArchive;

        protected LocalConfig()
        {

        }

        public static LocalArchivesOperator LocalArchive
        {
            get { return _localArchive; }
            set { _localArchive = value; }
        }
    }
}
