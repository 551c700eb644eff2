/*
 * Looks up grid texts in the shared text table, keyed by "GRID_" plus the control's tag and the
 * requested tag. Without a control it returns "#ERR#", which IsValidTranslation rejects since it
 * starts and ends with '#'.
 */
using VelnoTro.Core.Interfaces;

namespace WinFormsGridInput.Localizers
{
	class GridLocalizer : ILocalizer
	{
		public GridLocalizer(ITaggedInput taggedCntrl)
		{
			TaggedCntrl = taggedCntrl;
		}

		#region ILocalizer Members

		public ITaggedInput TaggedCntrl { get; private set; }

		public string GetProperString(string tag)
		{
			if (TaggedCntrl == null)
			{
				return "#ERR#";
			}
			string res = VelnoTro.Local.TEXT.GetInterface("GRID_" + TaggedCntrl.TagVelnotro, tag);
			return res;
		}

		public bool IsValidTranslation(string text)
		{
			return !(text.StartsWith("#") && text.EndsWith("#"));
		}

		public string GetInterface(string tag)
		{
			return VelnoTro.Local.TEXT.GetString(tag, "");
		}

		public string GridTag { get { return TaggedCntrl.TagVelnotro; } set {} }
		#endregion
	}
}
