/*
 * Internal contract for a control's enabled, visible and text members.
 */
namespace VelnoTro.Core.Interfaces
{
    interface IVeryBasicControl
    {
        bool Enabled { get; set; }
        bool Visible { get; set; }
        string Text { get; set; }
    }
}
