/*
 * A list of IPrint items that also carries a page size.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Quavito.Hematology.PublicControls
{
    public class PrintPage : List<IPrint>
    {
        public Size PageSize { get; set; }
    }
}
