/*
 * Contract for drawing-figure settings (shape, color, line width, font name and size) plus an
 * overflow flag and Undo and Redo operations.
 */
using Soft.Drawings;
using System.Drawing;

namespace VideoEditCommon
{
    public interface IFigureControl
    {
        FigureEnum FigureShape { get; set; }

        Color DrawColor { get; set; }

        int DrawLineWidth { get; set; }

        string FontName { get; set; }

        float FontSize { get; set; }

        bool IsOverFlow { get; set; }

        void Undo();

        void Redo();
    }
}
