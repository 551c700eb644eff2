/*
 * The JSON shape of a folder's meta.folder file: identity, order, visibility, voyage data and the
 * point, line and area lists. Routes and subfolders are not included; Saver writes them as
 * separate .route files and subdirectories. Schema defaults to 1, the only value Loader accepts.
 */
namespace Velnotro.OverlayModel.Serialization
{
    public class FolderFile
    {
        public FolderFile(OverlayFolder folder)
        {
            Id = folder.Id;
            ZOrder = folder.ZOrder;
            Name = folder.Name;
            ShowOnChart = folder.ShowOnChart;
            VoyageInformation = folder.VoyageInformation;
            Points = folder.Points;
            Lines = folder.Lines;
            Areas = folder.Areas;
        }

        public FolderFile()
        {
        }

        public int Schema { get; set; } = 1;
        public Guid Id { get; set; }
        public int ZOrder { get; set; }
        public string Name { get; set; }
        public bool ShowOnChart { get; set; }
        public Voyage VoyageInformation { get; set; }
        public List<PointAnnotation> Points { get; set; }
        public List<LineAnnotation> Lines { get; set; }
        public List<AreaAnnotation> Areas { get; set; }
    }
}
