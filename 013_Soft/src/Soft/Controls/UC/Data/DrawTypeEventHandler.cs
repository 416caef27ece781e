/*
 * Receives a DrawTypes value; Null and Line share 0 there, so they cannot be told apart.
 */
namespace Soft.Controls.UC.Data
{
    public delegate void DrawTypeEventHandler(DrawTypes type);
}
