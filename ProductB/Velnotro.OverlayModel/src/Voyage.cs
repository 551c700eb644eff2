/*
 * Holds the route Ids that FolderFile writes with a folder's metadata.
 */
using System;
using System.Collections.Generic;

namespace Velnotro.OverlayModel
{
    public class Voyage
    {
        public List<Guid> ActiveRoutes { get; set; } = new List<Guid>();
    }
}
