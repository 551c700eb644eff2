/*
 * Extension methods that walk and edit an OverlayFolder tree. The deep walks yield a folder's
 * points, lines, areas and routes, then each subfolder followed by its own contents, depth-first.
 * Add, insert and remove pick the folder list that matches the overlay's runtime type. The index
 * RemoveOverlay returns is a position in that typed list, so passing it back to InsertOverlay
 * restores the overlay to its old place.
 */
namespace Velnotro.OverlayModel
{
	public static class OverlayExtensions
	{
		public static IEnumerable<IOverlay> DeepChildren(this OverlayFolder folder)
		{
			return EnumDeepChildren(folder);
		}

		static IEnumerable<IOverlay> EnumDeepChildren(OverlayFolder folder)
		{
			foreach (var overlay in folder.Points)
			{
				yield return overlay;
			}

			foreach (var overlay in folder.Lines)
			{
				yield return overlay;
			}

			foreach (var overlay in folder.Areas)
			{
				yield return overlay;
			}

			foreach (var overlay in folder.Routes)
			{
				yield return overlay;
			}

			// Each subfolder is yielded before its contents, so a folder always comes ahead of its
			// descendants.
			foreach (var f in folder.SubFolders)
			{
				yield return f;

				foreach (var overlay in DeepChildren(f))
				{
					yield return overlay;
				}
			}
		}

		/// <summary>
		/// List.IndexOf uses Equals, which these classes don't override, so the match is by
		/// reference. A removed folder keeps its Parent value.
		/// </summary>
		public static int RemoveOverlay(this OverlayFolder parent, IOverlay overlay)
		{
			int index;
			if (overlay is PointAnnotation pt)
			{
				index = parent.Points.IndexOf(pt);
				ThrowIfNotFound(index, overlay);
				parent.Points.RemoveAt(index);
				return index;
			}
			if (overlay is AreaAnnotation ar)
			{
				index = parent.Areas.IndexOf(ar);
				ThrowIfNotFound(index, overlay);
				parent.Areas.RemoveAt(index);
				return index;
			}
			if (overlay is LineAnnotation ln)
			{
				index = parent.Lines.IndexOf(ln);
				ThrowIfNotFound(index, overlay);
				parent.Lines.RemoveAt(index);
				return index;
			}
			if (overlay is RouteLine rl)
			{
				index = parent.Routes.IndexOf(rl);
				ThrowIfNotFound(index, overlay);
				parent.Routes.RemoveAt(index);
				return index;
			}
			if (overlay is OverlayFolder fl)
			{
				index = parent.SubFolders.IndexOf(fl);
				ThrowIfNotFound(index, overlay);
				parent.SubFolders.RemoveAt(index);
				return index;
			}

			throw new ArgumentException($"Do not recognise overlay type {overlay}");
		}

		private static void ThrowIfNotFound(int index, IOverlay overlay)
		{
			if (index < 0)
			{
				throw new ArgumentException($"Overlay {overlay.Name} not found");
			}
		}

		/// <summary>
		/// The index counts only within the typed list, and List.Insert throws if it is past that
		/// list's Count. An inserted folder's Parent is left as it is, and Paths.FolderPath walks
		/// Parent, so callers set it themselves.
		/// </summary>
		public static void InsertOverlay(this OverlayFolder parent, int index, IOverlay overlay)
		{
			if (overlay is PointAnnotation pt)
			{
				parent.Points.Insert(index, pt);
				return;
			}
			if (overlay is AreaAnnotation ar)
			{
				parent.Areas.Insert(index, ar);
				return;
			}
			if (overlay is LineAnnotation ln)
			{
				parent.Lines.Insert(index, ln);
				return;
			}
			if (overlay is RouteLine rl)
			{
				parent.Routes.Insert(index, rl);
				return;
			}
			if (overlay is OverlayFolder fl)
			{
				parent.SubFolders.Insert(index, fl);
				return;
			}

			throw new ArgumentException($"Do not recognise overlay type {overlay}");
		}

		/// <summary>
		/// Appends to the end of the typed list and changes neither ZOrder nor a folder's Parent.
		/// </summary>
		public static void AddOverlay(this OverlayFolder parent, IOverlay overlay)
		{
			if (overlay is PointAnnotation pt)
			{
				parent.Points.Add(pt);
				return;
			}
			if (overlay is AreaAnnotation ar)
			{
				parent.Areas.Add(ar);
				return;
			}
			if (overlay is LineAnnotation ln)
			{
				parent.Lines.Add(ln);
				return;
			}
			if (overlay is RouteLine rl)
			{
				parent.Routes.Add(rl);
				return;
			}
			if (overlay is OverlayFolder fl)
			{
				parent.SubFolders.Add(fl);
				return;
			}

			throw new ArgumentException($"Do not recognise overlay type {overlay}");
		}

		/// <summary>
		/// Yields the overlay itself first, then, if it is a folder, every descendant in
		/// DeepChildren order.
		/// </summary>
		public static IEnumerable<IOverlay> DeepOverlayEnum(this IOverlay overlay)
		{
			yield return overlay;

			if (overlay is OverlayFolder folder)
			{
				foreach (var c in folder.DeepChildren())
				{
					yield return c;
				}
			}
		}

		/// <summary>
		/// Runs the same walk for each item in turn, so an item that is also nested under another
		/// listed folder is yielded twice.
		/// </summary>
		public static IEnumerable<IOverlay> DeepOverlayEnum(this IEnumerable<IOverlay> collection)
		{
			foreach (var selo in collection)
			{
				yield return selo;

				if (selo is OverlayFolder folder)
				{
					foreach (var c in folder.DeepChildren())
					{
						yield return c;
					}
				}
			}
		}
	}
}
