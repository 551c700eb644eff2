/*
 * Declares a grid input control that also implements ITaggedInput, adding only a parameterless
 * constructor.
 */
using GridInput;
using VelnoTro.Core.Interfaces;
using VelnoTro.Local;
using VelnoTro.Core.Utils;
using WinFormsGridInput.Localizers;
namespace VelnoTro.Library.InputControls
{
    public class MiddleGrid : GridInputControl, ITaggedInput
    {
        public MiddleGrid()
            :base()
        { }
    }
}
