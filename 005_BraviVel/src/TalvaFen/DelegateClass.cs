/*
 * Exposes one shared, publicly assignable FigureInfo callback for code across the program.
 */
namespace TalvaFen
{
    public delegate void FigureInfoEventHandler(FigureInfo info);

    public class DelegateClass
    {
        public static FigureInfoEventHandler FigureInfoEvent;
    }
}
