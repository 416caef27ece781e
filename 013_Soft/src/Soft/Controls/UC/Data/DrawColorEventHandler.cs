/*
 * A callback that carries a single Color; Color is a struct, so each handler receives a copy.
 */
using System.Drawing;

namespace Soft.Controls.UC.Data
{
    public delegate void DrawColorEventHandler(Color color);
}
