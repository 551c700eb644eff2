/*
 * Removes a folder's directory or a route's file from disk, throwing FileNotFoundException if the
 * target is absent. A folder delete is recursive and takes its subfolders and route files with it.
 * The in-memory tree is left unchanged.
 */
using Velnotro.OverlayModel.Change;
using System.IO;

namespace Velnotro.OverlayModel.Serialization
{
	public static class OverlayDelete
	{
		public static void Folder(string rootpath, OverlayFolder folder)
		{
			var folderpath = Paths.FolderPath(rootpath, folder);
			if (!Directory.Exists(folderpath))
			{
				throw new FileNotFoundException("Folder for delete not found " + folderpath);
			}

			Directory.Delete(folderpath, true);
		}

		public static void Route(string rootpath, IOverlays overlays, RouteLine route)
		{
			var container = overlays.FindFolderContaining(route);
			var containerpath = Paths.FolderPath(rootpath, container);
			var routepath = Paths.Route(containerpath, route);
			if (!File.Exists(routepath))
			{
				throw new FileNotFoundException("Route file for delete not found " + routepath);
			}

			File.Delete(routepath);
		}
	}
}
