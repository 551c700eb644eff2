/*
 * A folder in the overlay tree. It holds typed lists of points, lines, areas and routes plus child
 * folders, and links upward through Parent, which Loader leaves null at the root. The metadata
 * constructor fills everything except Routes and SubFolders, which Loader assigns afterwards.
 */
using System.Text.Json;

namespace Velnotro.OverlayModel
{
    public class OverlayFolder : IOverlay
    {
        /// <summary>
        /// Each read builds a new root with a fresh random Id.
        /// </summary>
        public static OverlayFolder NewRootFolder => new OverlayFolder(null, "Overlays", Guid.NewGuid(), 0);

		public OverlayFolder(OverlayFolder parent, string name, Guid id, int zorder)
		{
			Parent = parent;
			Name = name;
			Id = id;
			ZOrder = zorder;
			ShowOnChart = true;
		}

		public OverlayFolder(OverlayFolder parent, Serialization.FolderFile meta)
		{
			Parent = parent;
			Id = meta.Id;
			ZOrder = meta.ZOrder;
			Name = meta.Name;
			VoyageInformation = meta.VoyageInformation;
			ShowOnChart = meta.ShowOnChart;
			// Takes the metadata's list objects themselves, so the folder and the metadata share
			// them.
			Points = meta.Points;
            Lines = meta.Lines;
            Areas = meta.Areas;
        }

        public List<OverlayFolder> SubFolders { get; set; } = new List<OverlayFolder>();
        public List<RouteLine> Routes { get; set; } = new List<RouteLine>();
        public List<PointAnnotation> Points { get; internal set; } = new List<PointAnnotation>();
        public List<AreaAnnotation> Areas { get; internal set; } = new List<AreaAnnotation>();
        public List<LineAnnotation> Lines { get; internal set; } = new List<LineAnnotation>();
		

		public OverlayFolder Parent { get; set; }
        public string Name { get; set; }
        public bool ShowOnChart { get; set; }
        public int ZOrder { get; set; }
        public OverlayType Type => OverlayType.Folder;
        public Guid Id { get; set; }
        public Voyage VoyageInformation { get; set; }
    }
}
