// Stand-in for the obfuscator's string lookup `ttt` of the main program's second cut dialog (VideoCutOperator_v1), a
// member of that class that the repo lacks. Nothing is decoded or guessed here: every hidden string (its button texts,
// language keys, change names, file-name suffixes) reads as an empty string.
namespace BraviVel.ViewModel
{
    public partial class VideoCutOperator_v1
    {
        private static string ttt(int index)
        {
            return string.Empty;
        }
    }
}
