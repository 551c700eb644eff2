/*
 * Rebuilds the overlay tree from disk. Each folder is a directory holding meta.folder and any
 * .route files. LoadFolder reads those files, then recurses into every subdirectory as a child
 * folder. Routes and subfolders are ordered by ZOrder, and a file whose schema is not 1 stops the
 * whole load with an exception.
 */
using System.Text.Json;

namespace Velnotro.OverlayModel.Serialization
{
	public class Loader
	{
		static JsonSerializerOptions _opt = JsonOptions.SerializerOptions();
		string _rootpath;

		/// <summary>
		/// Loads the root folder containing all overlays. On first invocation
		/// where no content has been saved, it will create a new root overlays.
		/// </summary>
		public static async Task<OverlayFolder> LoadRootFolderAsync(string path)
		{
			if (!Directory.Exists(path))
			{
				// No overlays saved - create a new root folder
				var saver = new Saver(path);
				// Writes a root directory and its meta.folder at path, so the load below has a
				// file to read.
				saver.DeepSaveFolder(Velnotro.OverlayModel.OverlayFolder.NewRootFolder);
			}

			var loader = new Loader(path);
			return await loader.LoadFolder(null, path);
		}

		internal Loader(string rootpath)
		{
			_rootpath = rootpath;
		}

		public static T Deserialize<T>(string json) where T : IOverlay
		{
			return JsonSerializer.Deserialize<T>(json, _opt);
		}

		internal async Task<OverlayFolder> LoadAllAsync()
		{
			return await LoadFolder(null, _rootpath);
		}

		async Task<OverlayFolder> LoadFolder(OverlayFolder parent, string path)
		{
			FolderFile meta = await ReadFolderMetadata(path);
			var folder = new OverlayFolder(parent, meta);

			folder.Routes = await ReadRoutesInFolder(path);

			// Every subdirectory is loaded as a folder, so each one must contain meta.folder;
			// otherwise FileMode.Open throws FileNotFoundException.
			var subdirs = Directory.EnumerateDirectories(path, "*", SearchOption.TopDirectoryOnly);

			List<OverlayFolder> loadedFolders = new List<OverlayFolder>();

			foreach (var subfolderPath in subdirs)
			{
				OverlayFolder f = await LoadFolder(folder, subfolderPath);
				loadedFolders.Add(f);
			}

            // List.Sort is not stable, so folders with equal ZOrder can come out in any order.
            // Routes use OrderBy, which keeps directory order for ties.
            loadedFolders.Sort(ZOrder.Comparison);

			folder.SubFolders = loadedFolders;

			return folder;
		}

		private async Task<FolderFile> ReadFolderMetadata(string folderPath)
		{
			string metaPath = Paths.FolderMetadata(folderPath);
			using var metaStream = new FileStream(metaPath, FileMode.Open);
			var meta = await JsonSerializer.DeserializeAsync<FolderFile>(metaStream, _opt);
			ThrowIfWrongSchema(meta.Schema, metaPath);

			return meta;
		}

		private async Task<List<RouteLine>> ReadRoutesInFolder(string folderPath)
		{
			var files = Directory.EnumerateFiles(folderPath, $"*{Paths.RouteExt}", SearchOption.TopDirectoryOnly);
			var routes = new List<RouteFile>(files.Count());

			foreach (var routePath in files)
			{
				using var routeStream = new FileStream(routePath, FileMode.Open);
				var route = await JsonSerializer.DeserializeAsync<RouteFile>(routeStream, _opt);
				ThrowIfWrongSchema(route.Schema, routePath);
				routes.Add(route);
			}

			return routes.OrderBy(rf => rf.Route.ZOrder).Select(rf => rf.Route).ToList();
		}

		private void ThrowIfWrongSchema(int schema, string path)
		{
			if (schema != 1)
				throw new InvalidOperationException($"File schema not supported, {path}");
		}
	}
}
