/*
 * Writes the overlay tree to disk in the layout Paths defines. A deep save creates each folder's
 * directory, writes its meta.folder, recurses into subfolders and then writes one .route file per
 * route. A shallow save writes only meta.folder, and SaveRoute writes a single route file.
 * FileMode.Create overwrites existing files.
 */
using System.Text.Json;

namespace Velnotro.OverlayModel.Serialization
{
	public class Saver
	{
		static JsonSerializerOptions _opt = JsonOptions.SerializerOptions();

		string _rootpath;
		public Saver(string rootpath)
		{
			_rootpath = rootpath;
			_opt = JsonOptions.SerializerOptions();
		}

		public static string Serialize<TOverlay>(TOverlay o)
			where TOverlay : IOverlay
		{
			return JsonSerializer.Serialize(o, _opt);
		}

		public void SaveAll(Velnotro.OverlayModel.Change.IOverlays overlays)
		{
			SaveFolder(overlays.Root, _rootpath);
		}

		public void SaveRoute(Velnotro.OverlayModel.Change.IOverlays overlays, RouteLine route)
		{
			var parent = overlays.FindFolderContaining(route);
			var containerpath = Paths.FolderPath(_rootpath, parent);
			SaveRoute(containerpath, route);
		}

		/// <summary>
		/// The folder's directory must already exist, because FileMode.Create does not create
		/// directories and throws DirectoryNotFoundException.
		/// </summary>
		public void ShallowSaveFolder(OverlayFolder folder)
		{
			// Save folder, subfolders and routes don't need saving, we have just added
			string fullpath = Paths.FolderPath(_rootpath, folder);
			SaveFolderFile(fullpath, folder);
		}

		public void DeepSaveFolder(OverlayFolder folder)
		{
			string fullpath = Paths.FolderPath(_rootpath, folder);
			SaveFolder(folder, fullpath);
		}

		/// <summary>
		/// Subfolder paths are built by adding each subfolder's Id to destination, with no Parent
		/// walk.
		/// </summary>
		private void SaveFolder(OverlayFolder folder, string destination)
		{
			Directory.CreateDirectory(destination);
			SaveFolderFile(destination, folder);

			foreach (OverlayFolder subfolder in folder.SubFolders)
			{
				string subfolderPath = System.IO.Path.Combine(destination, Paths.FolderSubPath(subfolder));
				SaveFolder(subfolder, subfolderPath);
			}

			foreach (var r in folder.Routes)
			{
				SaveRoute(destination, r);
			}
		}

		private void SaveFolderFile(string destroot, OverlayFolder overlayFolder)
		{
			var meta = new FolderFile(overlayFolder);

			using var metaStream = new FileStream(Paths.FolderMetadata(destroot, overlayFolder), FileMode.Create);
			JsonSerializer.Serialize<FolderFile>(metaStream, meta, _opt);
		}

		private void SaveRoute(string containingfolderpath, RouteLine route)
		{
			using var routeStream = new FileStream(Paths.Route(containingfolderpath, route), FileMode.Create);
			JsonSerializer.Serialize<RouteFile>(routeStream, new RouteFile(route), _opt);
		}
	}
}
