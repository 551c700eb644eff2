/*
 * Shows one person as a zoomed photo with two centred text lines below it; LoadPerson fills all
 * three from an IPerson.
 */
using System.Drawing;
using System.Windows.Forms;
using VelnoTro.Core.Interfaces;

namespace VelnoTro.Core.BasicControls
{
    /// <summary>
    /// An author of a module in the About box: photo, name and organisation. LoadPerson(null)
    /// empties the box.
    /// </summary>
    public class PortraitBox : UserControl
    {
        private readonly PictureBox _photo = new PictureBox { Dock = DockStyle.Fill, SizeMode = PictureBoxSizeMode.Zoom };
        private readonly Label _name = new Label { Dock = DockStyle.Bottom, Height = 16, TextAlign = ContentAlignment.MiddleCenter };
        private readonly Label _affiliation = new Label { Dock = DockStyle.Bottom, Height = 16, TextAlign = ContentAlignment.MiddleCenter };

        /// <summary>
        /// Docking lays out the control added last first, so the affiliation line takes the bottom
        /// edge, the name sits above it, and the photo fills what is left.
        /// </summary>
        public PortraitBox()
        {
            Controls.Add(_photo);
            Controls.Add(_name);
            Controls.Add(_affiliation);
        }

        public string PersonName
        {
            get { return _name.Text; }
            set { _name.Text = value; }
        }

        public string PersonAffiliation
        {
            get { return _affiliation.Text; }
            set { _affiliation.Text = value; }
        }

        /// <summary>
        /// Name, organisation and image are all set on every call, so no value from the previous
        /// person remains.
        /// </summary>
        public void LoadPerson(IPerson person)
        {
            PersonName = person == null ? string.Empty : person.Name;
            PersonAffiliation = person == null ? string.Empty : person.Org;
            _photo.Image = person == null ? null : person.Image;
        }
    }
}
