/*
 * Maps overlays to disk paths. A folder is a directory named by its Id, nested below rootpath as
 * in the tree, holding meta.folder and one "<Id>.route" file per route.
 */
namespace Velnotro.OverlayModel.Serialization
{
	internal static class Paths
	{
		/// <summary>
		/// Ids are pushed from the folder up to the root, so the stack yields the root first.
		/// Skipping it maps the root to rootpath itself and a child C of the root to rootpath/C.
		/// </summary>
		internal static string FolderPath(string rootpath, OverlayFolder folder)
		{
			OverlayFolder ancestor = folder;
			Stack<string> components = new Stack<string>();

			while (ancestor != null)
			{
				components.Push(FolderSubPath(ancestor));
				ancestor = ancestor.Parent;
			}

			// skip the root, being the absolute root file path
			return System.IO.Path.Combine(rootpath, System.IO.Path.Combine(components.Skip(1).ToArray()));
		}

		internal static string FolderSubPath(OverlayFolder folder)
		{
			return folder.Id.ToString("D");
		}

		internal static string Annotation(string containingfolderpath)
		{
			return System.IO.Path.Combine(containingfolderpath, "Annotations.annot");
		}

		internal static string FolderMetadata(string folderpath, OverlayFolder folder)
		{
			return System.IO.Path.Combine(folderpath, FolderMetaFilename);
		}

		internal static string FolderMetadata(string folderpath)
		{
			return System.IO.Path.Combine(folderpath, FolderMetaFilename);
		}

		/// <summary>
		/// The file name comes from the Id, so the route needs one set before it is saved or
		/// deleted.
		/// </summary>
		internal static string Route(string containingfolderpath, RouteLine route)
		{
			if (route.Id == Guid.Empty)
			{
				throw new InvalidDataException(
					 "Route overlay does not have unique ID");
			}

			return System.IO.Path.Combine(containingfolderpath,
				route.Id.ToString("D") + RouteExt);
		}

        internal static string RouteExt => ".route";
		internal static string FolderMetaFilename => "meta.folder";
	}
}
