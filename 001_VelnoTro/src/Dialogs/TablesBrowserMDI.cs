// placeholder until br-a10 lands
using System.Windows.Forms;

namespace VelnoTro.TablesBrowser
{
    public class TablesBrowserMDI : Form
    {
    }
}
