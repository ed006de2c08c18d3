using System.Collections.Generic;
using System.Drawing;

namespace Zenvoria.Report
{
    /// <summary>
    /// A row of a table: its cells, its style, and its height and spacing in millimetres.
    /// </summary>
    public class Row
    {
        public Row()
            : this(new Style())
        {
        }

        public Row(Style style)
        {
            Style = style;
            Cells = new List<Cell>();
        }

        public List<Cell> Cells { get; private set; }

        public Style Style { get; set; }

        public int Height { get; set; }

        public int HeigthInPixels { get; set; }

        public Color BackColor { get; set; }

        public float AddSpaceBefore { get; set; }

        public float AddSpaceAfter { get; set; }

        /// <summary>
        /// Repeated at the top of every page.
        /// </summary>
        public bool IsTableHeader { get; set; }

        /// <summary>
        /// Repeated at the bottom of every page.
        /// </summary>
        public bool IsTableFooter { get; set; }
    }
}
