// Stand-in for ComponentOne C1Report / C1Preview (a renderer), written from the calls of the report
// library (003) and its engine. It keeps the document's objects and their settings; output is
// plain: the document's texts, one table row a line, printed on the default printer or written to
// a file. No layout, fonts, borders or images are drawn.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace C1.C1Preview
{
    public enum UnitTypeEnum { Auto, Mm, Pixel }
    public enum SplitBehaviorEnum { Never, SplitIfNeeded }
    public enum TableFooterEnum { None, Page }
    public enum StretchRowEnum { No, Last }
    public enum StretchTableEnum { None, AllVectors }
    public enum TableSizingModeEnum { Auto, Fixed }
    public enum AlignHorzEnum { Left, Center, Right }
    public enum AlignVertEnum { Top, Center, Bottom }
    public enum ImageAlignHorzEnum { Left, Center, Right }

    /// <summary>
    /// A length with its unit.
    /// </summary>
    public struct Unit
    {
        public Unit(double value, UnitTypeEnum units)
        {
            Value = value;
            Units = units;
        }

        public double Value { get; private set; }

        public UnitTypeEnum Units { get; private set; }

        public static Unit Auto { get { return new Unit(0, UnitTypeEnum.Auto); } }

        /// <summary>
        /// A plain number is a length in millimetres.
        /// </summary>
        public static implicit operator Unit(double value)
        {
            return new Unit(value, UnitTypeEnum.Mm);
        }
    }

    public class LineDef
    {
        public LineDef(Unit width, Color color)
        {
            Width = width;
            Color = color;
        }

        /// <summary>
        /// The width as text in millimetres, such as "0.5mm".
        /// </summary>
        public LineDef(string width, Color color)
            : this(double.Parse(width.Replace("mm", ""), System.Globalization.CultureInfo.InvariantCulture), color)
        {
        }

        public Unit Width { get; private set; }

        public Color Color { get; private set; }
    }

    public class Borders
    {
        public LineDef Top { get; set; }
        public LineDef Right { get; set; }
        public LineDef Bottom { get; set; }
        public LineDef Left { get; set; }
        public Unit RadiusX { get; set; }
        public Unit RadiusY { get; set; }

        /// <summary>
        /// Sets the four sides.
        /// </summary>
        public LineDef All
        {
            set { Top = Right = Bottom = Left = value; }
        }
    }

    public class GridLines
    {
        public LineDef Horz { get; set; }
        public LineDef Vert { get; set; }
    }

    public class ImageAlign
    {
        public bool BestFit { get; set; }
        public bool KeepAspectRatio { get; set; }
        public bool StretchHorz { get; set; }
        public bool StretchVert { get; set; }
        public ImageAlignHorzEnum AlignHorz { get; set; }
    }

    public class Padding
    {
        public Unit All { get; set; }
    }

    public class Style
    {
        public Style()
        {
            Borders = new Borders();
            GridLines = new GridLines();
            ImageAlign = new ImageAlign();
            BackgroundImageAlign = new ImageAlign();
            Padding = new Padding();
            LineSpacing = 100;
        }

        public double LineSpacing { get; set; }
        public Borders Borders { get; private set; }
        public GridLines GridLines { get; private set; }
        public float FontSize { get; set; }
        public bool FontBold { get; set; }
        public bool FontItalic { get; set; }
        public bool FontUnderline { get; set; }
        public bool FontStrikeout { get; set; }
        public Color TextColor { get; set; }
        public Color BackColor { get; set; }
        public AlignHorzEnum TextAlignHorz { get; set; }
        public AlignVertEnum TextAlignVert { get; set; }
        public ImageAlign ImageAlign { get; private set; }
        public Image BackgroundImage { get; set; }
        public ImageAlign BackgroundImageAlign { get; private set; }
        public Padding Padding { get; private set; }
    }

    /// <summary>
    /// An object of a document.
    /// </summary>
    public abstract class RenderObject
    {
        protected RenderObject()
        {
            Style = new Style();
        }

        public Style Style { get; private set; }

        public Unit Width { get; set; }

        public Unit Height { get; set; }

        /// <summary>
        /// The object's text, one line each.
        /// </summary>
        internal abstract IEnumerable<string> Lines { get; }
    }

    public class RenderText : RenderObject
    {
        public RenderText(string text)
        {
            Text = text;
        }

        public string Text { get; set; }

        internal override IEnumerable<string> Lines { get { yield return Text; } }
    }

    public class RenderImage : RenderObject
    {
        public Image Image { get; set; }

        /// <summary>
        /// Images give no text, so they print and export as nothing, unlike C1Preview, which draws
        /// them.
        /// </summary>
        internal override IEnumerable<string> Lines { get { yield break; } }
    }

    public class RenderRichText : RenderObject
    {
        private string _text = "";

        /// <summary>
        /// Reads rich text; its plain text is kept.
        /// </summary>
        public void Load(Stream stream, RichTextBoxStreamType type)
        {
            using (var box = new RichTextBox())
            {
                box.LoadFile(stream, type);
                _text = box.Text;
                HasRtf = box.Rtf != null;
            }
        }

        public bool HasRtf { get; private set; }

        internal override IEnumerable<string> Lines { get { return _text.Split('\n'); } }
    }

    public class TableCell
    {
        public TableCell()
        {
            Style = new Style();
        }

        public string Text { get; set; }
        public RenderObject RenderObject { get; set; }
        public int SpanCols { get; set; }
        public Style Style { get; private set; }
    }

    public class TableRow
    {
        public TableRow()
        {
            Style = new Style();
        }

        public Unit Height { get; set; }
        public bool CanSplit { get; set; }
        public StretchRowEnum Stretch { get; set; }
        public Style Style { get; private set; }
    }

    public class TableCol
    {
        public TableCol()
        {
            CellStyle = new Style();
        }

        public Unit Width { get; set; }
        public Style CellStyle { get; private set; }
    }

    public class TableRowGroup
    {
        public bool PageHeader { get; set; }
        public TableFooterEnum Footer { get; set; }
    }

    /// <summary>
    /// Items by index, made when first asked for.
    /// </summary>
    public class TableVector<T> where T : new()
    {
        private readonly SortedDictionary<int, T> _items = new SortedDictionary<int, T>();

        public T this[int index]
        {
            get
            {
                T item;
                if (!_items.TryGetValue(index, out item))
                    _items[index] = item = new T();
                return item;
            }
        }

        internal int Count { get { return _items.Count == 0 ? 0 : _items.Keys.Max() + 1; } }
    }

    public class TableCells
    {
        private readonly Dictionary<Tuple<int, int>, TableCell> _cells = new Dictionary<Tuple<int, int>, TableCell>();

        public TableCell this[int row, int col]
        {
            get
            {
                var key = Tuple.Create(row, col);
                TableCell cell;
                if (!_cells.TryGetValue(key, out cell))
                    _cells[key] = cell = new TableCell();
                return cell;
            }
        }

        internal IEnumerable<KeyValuePair<Tuple<int, int>, TableCell>> All { get { return _cells; } }
    }

    public class TableRowGroups
    {
        private readonly Dictionary<Tuple<int, int>, TableRowGroup> _groups = new Dictionary<Tuple<int, int>, TableRowGroup>();

        public TableRowGroup this[int firstRow, int count]
        {
            get
            {
                var key = Tuple.Create(firstRow, count);
                TableRowGroup group;
                if (!_groups.TryGetValue(key, out group))
                    _groups[key] = group = new TableRowGroup();
                return group;
            }
        }
    }

    public class RenderTable : RenderObject
    {
        /// <summary>
        /// The row and column counts are ignored here; the table's size comes from the cells used,
        /// whereas C1Preview's RenderTable starts with that many rows and columns.
        /// </summary>
        public RenderTable(int rows, int cols)
        {
            Cells = new TableCells();
            Rows = new TableVector<TableRow>();
            Cols = new TableVector<TableCol>();
            RowGroups = new TableRowGroups();
        }

        public TableCells Cells { get; private set; }
        public TableVector<TableRow> Rows { get; private set; }
        public TableVector<TableCol> Cols { get; private set; }
        public TableRowGroups RowGroups { get; private set; }
        public SplitBehaviorEnum SplitHorzBehavior { get; set; }
        public SplitBehaviorEnum SplitVertBehavior { get; set; }
        public StretchTableEnum StretchRows { get; set; }
        public TableSizingModeEnum ColumnSizingMode { get; set; }

        /// <summary>
        /// One line a row: its cells' texts separated by tabs.
        /// </summary>
        internal override IEnumerable<string> Lines
        {
            get
            {
                return Cells.All.GroupBy(c => c.Key.Item1).OrderBy(g => g.Key).Select(g => string.Join("\t",
                    g.OrderBy(c => c.Key.Item2).Select(c => c.Value.RenderObject != null ? string.Join(" ", c.Value.RenderObject.Lines) : c.Value.Text)));
            }
        }
    }

    public class RenderArea
    {
        public RenderArea()
        {
            Children = new List<RenderObject>();
        }

        public List<RenderObject> Children { get; private set; }
    }

    /// <summary>
    /// A document: its body's objects in order, the page margins in millimetres and a footer text
    /// on every page.
    /// </summary>
    public class C1PrintDocument
    {
        public C1PrintDocument()
        {
            Body = new RenderArea();
        }

        public RenderArea Body { get; private set; }

        public Unit MarginLeft { get; set; }
        public Unit MarginTop { get; set; }
        public Unit MarginRight { get; set; }
        public Unit MarginBottom { get; set; }

        /// <summary>
        /// The footer; "[PageNo]" and "[PageCount]" stand for the page numbers.
        /// </summary>
        public string PageFooter { get; set; }

        private List<string> Lines()
        {
            return Body.Children.SelectMany(o => o.Lines).ToList();
        }

        /// <summary>
        /// Writes the document's text to the file.
        /// </summary>
        public void Export(string fileName)
        {
            // Writes plain text lines whatever the file's extension, where C1PrintDocument.Export
            // renders the laid-out pages in the format the extension names; the footer is added
            // once, as page 1 of 1.
            var lines = Lines();
            if (!string.IsNullOrEmpty(PageFooter))
                lines.Add(PageFooter.Replace("[PageNo]", "1").Replace("[PageCount]", "1"));
            File.WriteAllLines(fileName, lines);
        }

        /// <summary>
        /// Prints the document's text on the default printer, as many lines a page as fit, with
        /// the footer at the bottom of each page.
        /// </summary>
        public void Print()
        {
            var lines = Lines();
            using (var font = new Font(FontFamily.GenericSansSerif, 8))
            using (var document = new PrintDocument())
            {
                int next = 0, page = 0;
                document.PrintPage += (sender, e) =>
                {
                    page++;
                    float y = e.MarginBounds.Top, height = font.GetHeight(e.Graphics);
                    while (next < lines.Count && y + 2 * height < e.MarginBounds.Bottom)
                    {
                        e.Graphics.DrawString(lines[next++], font, Brushes.Black, e.MarginBounds.Left, y);
                        y += height;
                    }
                    // The page count is not known while printing, so [PageCount] prints as "?",
                    // unlike C1Preview, which puts in the total.
                    if (!string.IsNullOrEmpty(PageFooter))
                        e.Graphics.DrawString(PageFooter.Replace("[PageNo]", page.ToString()).Replace("[PageCount]", "?"),
                            font, Brushes.Black, e.MarginBounds.Left, e.MarginBounds.Bottom - height);
                    e.HasMorePages = next < lines.Count;
                };
                document.Print();
            }
        }
    }
}
