/*
 * Passes a Font reference, so every handler receives the same instance the caller holds.
 */
using System.Drawing;

namespace Soft.Controls.UC.Data
{
    public delegate void DrawFontEventHandler(Font font);
}
