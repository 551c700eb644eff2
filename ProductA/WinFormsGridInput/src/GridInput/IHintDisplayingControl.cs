/*
 * Declares one contract for controls that can show a hint string.
 */
using System.Windows.Forms;

namespace GridInput
{
    public interface IHintDisplayingControl
    {
        void ShowHint(string hint);
    }
}
