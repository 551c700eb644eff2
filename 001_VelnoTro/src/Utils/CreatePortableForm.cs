// placeholder until br-a10 lands
using System.Windows.Forms;

namespace VelnoTro.Utils
{
    public class CreatePortableForm : Form
    {
        public static void CreatePortable()
        {
        }
    }
}
