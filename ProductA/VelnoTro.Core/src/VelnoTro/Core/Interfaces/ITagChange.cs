/*
 * Delegate that reports a tag change with the sender, the old tag and the new tag.
 */
namespace VelnoTro.Core.Interfaces
{
	public delegate void TagChangedDelegate(object sender, string oldTag, string newTag);
}
