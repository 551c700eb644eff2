/*
 * Contract for showing, hiding and switching to a custom-table preview page.
 */
namespace VelnoTro.Core.Interfaces
{
    public interface IRHSControl
    {
        void ShowCustomTablePreviewPage();
        void HideCustomTablePreviewPage();
        void SwitchToCustomTablePreviewPage();
    }
}
