using System.Collections.Generic;

namespace Soft.Controls.Wpf
{
    public partial class DameerEx
    {
        internal partial class ValueParserManipulator
        {
            /// <summary>
            /// Splits the display pattern into its date and time parts and shows the value.
            /// The quote marks that escape literal text are dropped, so only the literal shows.
            /// </summary>
            public ValueParserManipulator(DameerEx dtpex, string format)
            {
                this.dtpex = dtpex;
                dt_format_escape = format.Replace("'", "");
                DateTimePartsList = new List<DateTimeFormatElement>();
                // Longest first: getPartList blanks each part it finds, so a shorter token
                // cannot match inside a longer one.
                iteratorStr = new[]
                {
                    "yyyy", "yyy", "yy", "y", "MMMM", "MMM", "MM", "M", "dddd", "ddd", "dd", "d",
                    "HH", "H", "hh", "h", "mm", "m", "ss", "s", "tt", "t"
                };
                initPartsList();
            }
        }
    }
}
