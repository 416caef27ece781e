using System.Windows.Forms;

namespace Soft.Video.Windows
{
}
