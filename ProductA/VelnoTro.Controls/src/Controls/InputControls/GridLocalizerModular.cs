/*
 * Supplies grid texts for one tagged control from a module's translation data. Column and grid
 * strings come from the module's Fields file, in the section "GRID_" plus the control's tag.
 * Interface strings come from the global TEXT table. Any text both starting and ending with '#',
 * such as the "#ERR#" returned when no control is set, counts as untranslated.
 */
using System;
using VelnoTro.Core.Interfaces;
using VelnoTro.Local;
using VelnoTro.Core.Utils;
#pragma warning disable 1591 // Adding comments to %0's fields
namespace VelnoTro.Controls.InputControls
{
    internal class GridLocalizerModular : WinFormsGridInput.Localizers.ILocalizer
    {

        public GridLocalizerModular(ITaggedInput taggedCntrl, string moduleTag)
        {
            this.TaggedCntrl = taggedCntrl;
            // The control's private setter means the control and the module tag are fixed once
            // constructed.
            _moduleTag = moduleTag;
        }
        ITaggedInput _taggedCntrl;

        public ITaggedInput TaggedCntrl { get => _taggedCntrl; private set => _taggedCntrl = value; }

        readonly string _moduleTag;
        
        public string GetProperString(string tag)
        {
            if (TaggedCntrl == null) return "#ERR#";
            // Texts are read from the module's Fields file, section "GRID_" followed by the
            // control's tag.
            String res = TEXT.GetModularValue(_moduleTag, "Fields", "GRID_" + TaggedCntrl.TagVelnotro, tag);
            return res;
        }

        public bool IsValidTranslation(string text)
        {
            // For example, "#ERR#" and "#" are rejected, while "#5" and "5#" are accepted.
            return !((text.StartsWith("#") && text.EndsWith("#")));
            
        }

        public string GetInterface(string tag)
        {
            // The default is an empty string when the tag is absent.
            return TEXT.GetString(tag, "");
        }

        public string GridTag
        {
            get
            {
                // Reads the tag from the control, so the grid's tag always follows the control.
                return TaggedCntrl.TagVelnotro;
            }

            set {
                // There is no need to set the Grid TAG
            }
        }
    }
}
