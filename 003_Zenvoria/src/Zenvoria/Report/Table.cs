/*
 * Builds a report table as a list of rows whose cells come from a TableDefinition's column list,
 * then turns it into a C1Preview RenderTable. Callers set the table options and SetRoundedCorners,
 * then add rows through AddRow, AddTextRow, AddSpace or CreateRow followed by AddRow(Row). Render
 * walks the rows in order. It first resolves the table width into _tableFixedWidth, which the
 * image sizing, the column widths and the width helpers then read. Fonts, borders and alignment
 * are resolved by falling back from cell to row to column to table to report style. The final
 * table width is then fitted against the page write width.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using C1.C1Preview;
using System.Drawing;
using System.Windows.Forms;

namespace Zenvoria.Report
{
    /// <summary>
    /// Holds the table-level settings and rows; nothing is drawn until Render is called with the
    /// report style.
    /// </summary>
    public class Table
    {
        #region variables
        /// <summary>
        /// Table-level style; its BorderMM and BorderColor serve as the outer border in rounded
        /// mode and as a fallback for cell borders and fonts.
        /// </summary>
        private Style _style;
        /// <summary>
        /// Printable width in millimetres; Render replaces a value of zero or less with 190 and
        /// writes that back to this field, so the default persists.
        /// </summary>
        private int _pageWriteWidth;
        private int _pageLeftMargin;
        /// <summary>
        /// Only read when it is positive, to shrink the table width by the horizontal offset; see
        /// Render.
        /// </summary>
        private int _posX;
        private int _posY;
        /// <summary>
        /// Any value above zero switches Render into rounded mode: the outer border is drawn on the
        /// whole table, per-cell borders are skipped and the border thickness is subtracted from
        /// the column widths.
        /// </summary>
        private int _cornerRadiusX;
        /// <summary>
        /// Only copied to the RenderTable's vertical radius; a value here has no effect unless
        /// CornerRadiusX is also positive.
        /// </summary>
        private int _cornerRadiusY;
        /// <summary>
        /// Inner horizontal grid lines, applied only in rounded mode and only when this flag is
        /// set.
        /// </summary>
        private bool _corneredTableHorizontalLines;
        private float borderHorizontalMM;
        private Color _borderHorizontalColor;
        /// <summary>
        /// Inner vertical grid lines, applied only in rounded mode and only when this flag is set.
        /// </summary>
        private bool _corneredTableVerticalLines;
        private float _borderVerticalMM;
        private Color _borderVerticalColor;
        /// <summary>
        /// Explicit table width in millimetres; when positive it overrides both the page-width and
        /// the position-based width.
        /// </summary>
        private int _width;
        /// <summary>
        /// When positive, Render fixes the RenderTable height to this value and stretches all rows
        /// to fill it.
        /// </summary>
        private int _height;
        /// <summary>
        /// Selects the line spacing in Render: 0 to 4 give 90, 95, 100, 120 and 140, and any other
        /// value gives 100.
        /// </summary>
        private int _compressCode;
        /// <summary>
        /// Cell padding in millimetres; Render uses 0.3 mm when this is zero or negative.
        /// </summary>
        private float _paddingCells;
        private TableDefinition _tableDefinition;
        /// <summary>
        /// Rows in render order; each row's cells map by index to the columns of _tableDefinition.
        /// </summary>
        private List<Row> _rows;
        #endregion
        #region properties
        public Style Style
        {
            get { return _style; }
            set { _style = value; }
        }
        public int PageWriteWidth
        {
            get { return _pageWriteWidth; }
            set { _pageWriteWidth = value; }
        }

        public int PageLeftMargin
        {
            get { return _pageLeftMargin; }
            set { _pageLeftMargin = value; }
        }
        public int PosX
        {
            get { return _posX; }
            set { _posX = value; }
        }
        public int PosY
        {
            get { return _posY; }
            set { _posY = value; }
        }
        public int CornerRadiusX
        {
            get { return _cornerRadiusX; }
            set { _cornerRadiusX = value; }
        }
        public int CornerRadiusY
        {
            get { return _cornerRadiusY; }
            set { _cornerRadiusY = value; }
        }
        public bool CorneredTableHorizontalLines
        {
            get { return _corneredTableHorizontalLines; }
            set { _corneredTableHorizontalLines = value; }
        }
        public float BorderHorizontalMM
        {
            get { return borderHorizontalMM; }
            set { borderHorizontalMM = value; }
        }
        public Color BorderHorizontalColor
        {
            get { return _borderHorizontalColor; }
            set { _borderHorizontalColor = value; }
        }
        public bool CorneredTableVerticalLines
        {
            get { return _corneredTableVerticalLines; }
            set { _corneredTableVerticalLines = value; }
        }
        public float BorderVerticalMM
        {
            get { return _borderVerticalMM; }
            set { _borderVerticalMM = value; }
        }
        public Color BorderVerticalColor
        {
            get { return _borderVerticalColor; }
            set { _borderVerticalColor = value; }
        }
        public int Width
        {
            get { return _width; }
            set { _width = value; }
        }
        public int Height
        {
            get { return _height; }
            set { _height = value; }
        }
        public int CompressCode
        {
            get { return _compressCode; }
            set { _compressCode = value; }
        }
        public float PaddingCells
        {
            get { return _paddingCells; }
            set { _paddingCells = value; }
        }
        public TableDefinition TableDefinition
        {
            get { return _tableDefinition; }
            set { _tableDefinition = value; }
        }
        /// <summary>
        /// Read-only property, but it returns the live list, so callers can still add, remove or
        /// reorder rows directly.
        /// </summary>
        public List<Row> Rows
        {
            get { return _rows; }
        }
        /// <summary>
        /// When set, Render marks the last RenderTable row written for each Row with
        /// StretchRowEnum.Last; if that Row has space after, the mark lands on the spacer row.
        /// </summary>
        public bool RowStretchLastRow { get; set; }
        /// <summary>
        /// When set, Render lets the last RenderTable row written for each Row split across pages;
        /// as with RowStretchLastRow, this is the spacer row when space after is added.
        /// </summary>
        public bool RowCanSplit { get; set; }


        #endregion
        #region constructors
        /// <summary>
        /// The definition is dereferenced by every row-building method and by Render, so a null
        /// definition makes those calls throw NullReferenceException.
        /// </summary>
        internal Table(TableDefinition tableDefinition)
        {
            _tableDefinition = tableDefinition;
            _style = new Style();
            _rows = new List<Row>();
        }
        #endregion
        #region methods
        /// <summary>
        /// Enables rounded mode and its outer border. A false line flag leaves any earlier
        /// grid-line settings in place rather than clearing them. Nothing here takes effect unless
        /// cornerRadiusX is above zero.
        /// </summary>
        public void SetRoundedCorners(int cornerRadiusX, int cornerRadiusY, float borderThickness, Color borderColor, bool withHorizontalLines, float borderHorizontalThickness, Color borderHorizontalColor, bool withVerticalLines, float borderVerticalThickness, Color borderVerticalColor)
        {
            _cornerRadiusX = cornerRadiusX;
            _cornerRadiusY = cornerRadiusY;
            _style.BorderMM = borderThickness; _style.BorderColor = borderColor;
            if (withHorizontalLines)
            {
                _corneredTableHorizontalLines = true; borderHorizontalMM = borderHorizontalThickness; _borderHorizontalColor = borderHorizontalColor;
            }
            if (withVerticalLines)
            {
                _corneredTableVerticalLines = true; _borderVerticalMM = borderVerticalThickness; _borderVerticalColor = borderVerticalColor;
            }
        }
        /// <summary>
        /// Sets only the radii and the outer border, so grid-line settings from an earlier call to
        /// the longer overload remain active.
        /// </summary>
        public void SetRoundedCorners(int cornerRadiusX, int cornerRadiusY, float borderThickness, Color borderColor)
        {
            _cornerRadiusX = cornerRadiusX;
            _cornerRadiusY = cornerRadiusY;
            _style.BorderMM = borderThickness; _style.BorderColor = borderColor;
        }
        /// <summary>
        /// Creates one cell per column definition, in column order, so Cells[i] belongs to
        /// Columns[i]. The row is appended to Rows and returned for filling in.
        /// </summary>
        public Row AddRow()
        {
            Row newRow = new Row();
            foreach (ColumnDefinition colDef in _tableDefinition.Columns)
            {
                newRow.Cells.Add(colDef.CreateCell());
            }
            _rows.Add(newRow);
            return newRow;
        }
        /// <summary>
        /// Builds a row the same way as AddRow but does not append it; pass it to AddRow(Row) to
        /// include it in the table.
        /// </summary>
        public Row CreateRow()
        {
            Row newRow = new Row();
            foreach (ColumnDefinition colDef in _tableDefinition.Columns)
            {
                newRow.Cells.Add(colDef.CreateCell());
            }
            return newRow;
        }
        /// <summary>
        /// Appends the row as given; Render writes its cells in order into the columns at the same
        /// indexes.
        /// </summary>
        public void AddRow(Row row)
        {
            _rows.Add(row);
        }
        /// <summary>
        /// Assigns the given style object itself to the row, so later changes to that object also
        /// affect this row.
        /// </summary>
        public Row AddRow(Style style)
        {
            Row newRow = new Row();
            foreach (ColumnDefinition colDef in _tableDefinition.Columns)
            {
                newRow.Cells.Add(colDef.CreateCell());
            }
            newRow.Style = style;
            _rows.Add(newRow);
            return newRow;
        }
        public Row AddTextRow(IEnumerable<string> cellTexts)
        {
            return AddTextRow(cellTexts, null);
        }
        /// <summary>
        /// Throws ArgumentException for null input or more texts than columns. Fewer texts are
        /// allowed: with 5 columns and 3 texts the row gets 3 cells, and the last two columns
        /// receive no cell. Cells are built with the Cell constructor rather than
        /// ColumnDefinition.CreateCell.
        /// </summary>
        public Row AddTextRow(IEnumerable<string> cellTexts, Style style)
        {
            if (cellTexts == null || _tableDefinition.Columns.Count < cellTexts.Count())
            {
                throw new ArgumentException($"cellTexts null or count exceeding available columns (Currently available columns is {_tableDefinition.Columns.Count})");
            }
            // A null style keeps the Row's parameterless constructor, so it is not the same as
            // passing an empty Style.
            Row newRow = style == null ? new Row() : new Row(style);
            for (int i = 0; i < cellTexts.Count(); i++)
            {
                Cell newCell = new Cell(_tableDefinition.Columns[i]);
                newCell.Text = cellTexts.ElementAt(i);
                newRow.Cells.Add(newCell);
            }
            AddRow(newRow);
            return newRow;
        }
        /// <summary>
        /// Adds a blank row whose height Render reads as millimetres, giving vertical space of
        /// spaceInMM.
        /// </summary>
        public Row AddSpace(int spaceInMM)
        {
            Row newRow = new Row();
            foreach (ColumnDefinition colDef in _tableDefinition.Columns)
            {
                newRow.Cells.Add(colDef.CreateCell());
            }
            newRow.Height = spaceInMM;
            _rows.Add(newRow);
            return newRow;

        }
        /// <summary>
        /// Like AddSpace, but the first cell spans spanCols columns. It needs at least one column,
        /// because Cells[0] throws ArgumentOutOfRangeException on an empty row.
        /// </summary>
        public Row AddSpace(int spaceInMM, int spanCols)
        {
            Row newRow = new Row();
            foreach (ColumnDefinition colDef in _tableDefinition.Columns)
            {
                newRow.Cells.Add(colDef.CreateCell());
            }
            newRow.Height = spaceInMM;
            newRow.Cells[0].SpanCols = spanCols;
            _rows.Add(newRow);
            return newRow;

        }
        #endregion
        #region rendering
        /// <summary>
        /// Converts the rows into a RenderTable in one pass. For each Row it writes an optional
        /// spacer row before, the content row and an optional spacer row after, and fills each cell
        /// as an image, a background image, rich text or plain text. Column widths come from the
        /// first content row. After the loop, the total width is fitted to the page, and one chosen
        /// column may be widened to take up the free space.
        /// </summary>
        internal RenderTable Render(Style reportStyle)
        {
            int rowCount = 0;
            float cellFontSize;
            bool cellBold;
            bool cellItalic;
            bool cellUnderline;
            bool cellStrikeout;
            int colNumber = 0;
            double width;
            double colWidth;
            double totalTableWidth = 0; double sumTableWidth = 0;
            int numColsToSumWidth = 0;
            double borderWidthPerCell = 0;
            // The default is stored in the field, so later renders and the width helpers see 190
            // as well.
            if (_pageWriteWidth <= 0) _pageWriteWidth = 190;
            // Sized from the Row count, but spacer rows from AddSpaceBefore and AddSpaceAfter take
            // extra indexes, so rowCount can run ahead of the position in _rows.
            RenderTable renderTable = new RenderTable(_rows.Count, _tableDefinition.Columns.Count);
            renderTable.SplitHorzBehavior = SplitBehaviorEnum.Never;
            renderTable.SplitVertBehavior = SplitBehaviorEnum.SplitIfNeeded;
            // Width precedence: an explicit Width wins, then a position-adjusted width, then the
            // page width. Example: page 190, PosX 30, left margin 10 gives 190 - 30 + 10 = 170 mm.
            _tableFixedWidth = _pageWriteWidth;
            if (_posX > 0)
                _tableFixedWidth = _pageWriteWidth - _posX + _pageLeftMargin;
            if (_width > 0)
                _tableFixedWidth = _width;
            // Example: CompressCode 3 sets line spacing 120, and CompressCode 7 falls through to
            // 100, the same as code 2.
            switch (_compressCode)
            {
                case 0:
                    renderTable.Style.LineSpacing = 90;
                    break;
                case 1:
                    renderTable.Style.LineSpacing = 95;
                    break;
                case 2:
                    renderTable.Style.LineSpacing = 100;
                    break;
                case 3:
                    renderTable.Style.LineSpacing = 120;
                    break;
                case 4:
                    renderTable.Style.LineSpacing = 140;
                    break;
                default:
                    renderTable.Style.LineSpacing = 100;
                    break;
            }
            // In rounded mode the border goes on the whole table rather than on each cell; an
            // empty BorderColor falls back to black.
            if (_cornerRadiusX > 0)
            {
                if (_style.BorderColor.IsEmpty)
                {
                    renderTable.Style.Borders.All = new LineDef(new Unit(_style.BorderMM, UnitTypeEnum.Mm), Color.Black);
                }
                else
                {
                    renderTable.Style.Borders.All = new LineDef(new Unit(_style.BorderMM, UnitTypeEnum.Mm), _style.BorderColor);
                }
                renderTable.Style.Borders.RadiusX = _cornerRadiusX;
                renderTable.Style.Borders.RadiusY = _cornerRadiusY;
                if (_corneredTableHorizontalLines)
                    renderTable.Style.GridLines.Horz = new LineDef(new Unit(borderHorizontalMM, UnitTypeEnum.Mm), _borderHorizontalColor);
                if (_corneredTableVerticalLines)
                    renderTable.Style.GridLines.Vert =  new LineDef(new Unit(_borderVerticalMM, UnitTypeEnum.Mm), _borderVerticalColor);
            }
            // rowCount is the RenderTable row index and grows by one per content row plus one per
            // spacer. Example: a first row with AddSpaceBefore 5 puts a 5 mm spacer at index 0 and
            // its content at index 1.
            foreach (Row row in _rows)
            {
                int cellCount = 0;
                bool cellCanSplit = false;
                if (row.AddSpaceBefore > 0)
                {
                    renderTable.Cells[rowCount, 0].Text = "";
                    renderTable.Rows[rowCount].Height = new Unit(row.AddSpaceBefore, UnitTypeEnum.Mm);
                    rowCount++;
                }
                // Marks the one-row group starting at index 0 as the repeating page header,
                // whatever position the flagged row holds.
                if (row.IsTableHeader)
                    renderTable.RowGroups[0, 1].PageHeader = true;
                // The footer group starts at the current rendered index, so it follows any spacer
                // inserted before this row.
                if (row.IsTableFooter)
                    renderTable.RowGroups[rowCount, 1].Footer = TableFooterEnum.Page;
                // In rounded mode, twice the outer border thickness is spread over this row's
                // cells and taken off each column width. Example: BorderMM 0.5 with 4 cells gives
                // 1.0 / 4 = 0.25 mm per column.
                int totalColsInRow = row.Cells.Count;
                if (_cornerRadiusX > 0)
                    borderWidthPerCell = (_style.BorderMM * 2) / totalColsInRow;
                else
                    borderWidthPerCell = 0;
                foreach (Cell cell in row.Cells)
                {
                    RenderImage renderImage = new RenderImage();
                    // A cell's own ColumnType overrides the column's, unless the cell is set to
                    // Auto.
                    ColumnType ct;
                    if (cell.ColumnType != ColumnType.Auto)
                        ct = cell.ColumnType;
                    else
                        ct = cell.ColDefinition.ColumnType;
                    // Image cells get a RenderImage. When there is no image, or the conversion
                    // fails, the cell is left empty but still receives alignment, borders, padding
                    // and height below.
                    if (ct == ColumnType.BitmapImage || ct == ColumnType.Bitmap)
                    {
                        bool thereIsImage = true;
                        if (ct == ColumnType.BitmapImage)
                        {
                            if (cell.BitmapImage == null)
                            {
                                thereIsImage = false;
                            }
                            else
                            {
                                // Any failure while converting the BitmapImage is swallowed; the
                                // cell just stays without an image.
                                try
                                {
                                    renderImage.Image = Image.FromHbitmap(Format.ConvertBitmapImageToIntPtr(cell.BitmapImage));
                                }
                                catch
                                {
                                    thereIsImage = false;
                                }
                            }
                        }
                        if (ct == ColumnType.Bitmap)
                        {
                            if (cell.Bitmap == null)
                            {
                                thereIsImage = false;
                            }
                            else
                            {
                                renderImage.Image = cell.Bitmap;
                            }
                        }
                        if (thereIsImage)
                        {
                            double imageVRes = 0d;
                            double cellVSizeInPoints = 0d;
                            double imageDim = 0d;
                            renderImage.Style.ImageAlign.BestFit = false;
                            renderImage.Style.ImageAlign.KeepAspectRatio = true;
                            bool stretchingImage = true;
                            imageVRes = renderImage.Image.VerticalResolution * 16.9;
                            cellVSizeInPoints = _tableFixedWidth * cell.ColDefinition.Width / 100d;
                            imageDim = renderImage.Image.HorizontalResolution * 16.9;
                            if (cellVSizeInPoints < imageDim)
                            {
                                stretchingImage = true;
                            }
                            if (imageDim < imageVRes)
                            {
                                stretchingImage = true;
                            }
                            if (stretchingImage)
                            {
                                renderImage.Style.ImageAlign.StretchHorz = true;
                                renderImage.Style.ImageAlign.StretchVert = true;
                            }
                            else
                            {
                                renderImage.Style.ImageAlign.StretchHorz = false;
                                renderImage.Style.ImageAlign.StretchVert = false;
                            }
                            // Any setting other than StretchBoth turns off aspect-ratio locking,
                            // so the image can fill the cell unevenly in the stretched direction.
                            if (cell.BitmapStretch != Stretch.StretchBoth)
                            {
                                renderImage.Style.ImageAlign.KeepAspectRatio = false;
                                if (cell.BitmapStretch == Stretch.StretchVertical)
                                {
                                    renderImage.Style.ImageAlign.StretchVert = true;
                                }
                                if (cell.BitmapStretch == Stretch.StretchHorizontal)
                                {
                                    renderImage.Style.ImageAlign.StretchHorz = true;
                                }
                            }
                            // An explicit BitmapWidth fixes the width and turns aspect-ratio
                            // locking back on. If a BitmapHeight is also given, locking is turned
                            // off again so both sizes hold exactly.
                            if (cell.BitmapWidth > 0)
                            {
                                renderImage.Style.ImageAlign.BestFit = false;
                                renderImage.Style.ImageAlign.KeepAspectRatio = true;
                                renderImage.Width = cell.BitmapWidth;
                                if (cell.BitmapHeight > 0)
                                {
                                    renderImage.Style.ImageAlign.KeepAspectRatio = false;
                                }
                            }
                            if (cell.BitmapHeight > 0)
                            {
                                renderImage.Height = cell.BitmapHeight;
                            }
                            renderTable.Cells[rowCount, cellCount].RenderObject = renderImage;
                        }
                    }
                    else
                    {
                        // cellSpecialFormatDoned stops the plain-text step below from replacing a
                        // background image or rich text already put in the cell.
                        bool cellSpecialFormatDoned = false;
                        if (ct == ColumnType.BackgroundBitmap && cell.BackgroundBitmap != null)
                        {
                            renderTable.Cells[rowCount, cellCount].Style.BackgroundImage = cell.BackgroundBitmap;
                            renderTable.Cells[rowCount, cellCount].Style.BackgroundImageAlign.StretchHorz = false;
                            renderTable.Cells[rowCount, cellCount].Style.BackgroundImageAlign.StretchVert = false;
                            renderTable.Cells[rowCount, cellCount].Style.BackgroundImageAlign.KeepAspectRatio = true;
                            renderTable.Cells[rowCount, cellCount].Style.BackgroundImageAlign.BestFit = false;
                            renderTable.Cells[rowCount, cellCount].Text = " ";
                            cellSpecialFormatDoned = true;
                        }
                        // Rich text is used only when the text starts with an RTF header. The
                        // string is loaded as UTF-8 bytes. If the loaded control reports no RTF,
                        // the flag stays false and the raw markup is rendered as plain text below.
                        if (ct == ColumnType.Rtf && cell.Text != null && cell.Text.StartsWith("{\\rtf"))
                        {
                            RenderRichText renderRichText = new RenderRichText();
                            renderRichText.Load(new System.IO.MemoryStream(Encoding.UTF8.GetBytes(cell.Text)), RichTextBoxStreamType.RichText);
                            if (renderRichText.HasRtf)
                            {
                                renderTable.Cells[rowCount, cellCount].RenderObject = renderRichText;
                                cellSpecialFormatDoned = true;
                            }
                        }
                        // Plain-text path. A null Text leaves the cell with no text; alignment,
                        // borders and height are still applied.
                        if (cell.Text != null && cellSpecialFormatDoned == false)
                        {
                            // Text over 700 characters marks the whole row as able to split across
                            // pages; the flag is applied after all cells are done.
                            if (cell.Text.Length > 700)
                                cellCanSplit = true;
                            renderTable.Cells[rowCount, cellCount].Text = cell.Text;
                            // The font size falls back from cell to row to column to table to
                            // report style, and finally to 50. Example: cell 0, row 0 and column 9
                            // give 9.
                            cellFontSize = 0;
                            cellFontSize = cell.Style.FontSize;
                            if (cellFontSize <= 0)
                                cellFontSize = row.Style.FontSize;
                            if (cellFontSize <= 0)
                                cellFontSize = cell.ColDefinition.FontSize;
                            if (cellFontSize <= 0)
                                cellFontSize = _style.FontSize;
                            if (cellFontSize <= 0)
                                cellFontSize = reportStyle.FontSize;
                            if (cellFontSize <= 0)
                                cellFontSize = 50;
                            renderTable.Cells[rowCount, cellCount].Style.FontSize = cellFontSize;
                            // Bold is on if any of cell, row, column or table is bold; a lower
                            // level cannot turn off bold set at a higher one. Italic, underline
                            // and strikeout below work the same way.
                            cellBold = false;
                            if (cell.Style.FontWeight == FontWeight.Bold) cellBold = true;
                            if (row.Style.FontWeight == FontWeight.Bold) cellBold = true;
                            if (cell.ColDefinition.FontWeight == FontWeight.Bold) cellBold = true;
                            if (_style.FontWeight == FontWeight.Bold) cellBold = true;
                            renderTable.Cells[rowCount, cellCount].Style.FontBold = cellBold;
                            // FontProperty holds a single value per level, so each level can add
                            // only one of italic, underline or strikeout.
                            cellItalic = false;
                            if (cell.Style.FontProperty == FontProperty.Italic) cellItalic = true;
                            if (row.Style.FontProperty == FontProperty.Italic) cellItalic = true;
                            if (cell.ColDefinition.FontProperty == FontProperty.Italic) cellItalic = true;
                            if (_style.FontProperty == FontProperty.Italic) cellItalic = true;
                            renderTable.Cells[rowCount, cellCount].Style.FontItalic = cellItalic;
                            cellUnderline = false;
                            if (cell.Style.FontProperty == FontProperty.Underline) cellUnderline = true;
                            if (row.Style.FontProperty == FontProperty.Underline) cellUnderline = true;
                            if (cell.ColDefinition.FontProperty == FontProperty.Underline) cellUnderline = true;
                            if (_style.FontProperty == FontProperty.Underline) cellUnderline = true;
                            renderTable.Cells[rowCount, cellCount].Style.FontUnderline = cellUnderline;
                            cellStrikeout = false;
                            if (cell.Style.FontProperty == FontProperty.Strikeout) cellStrikeout = true;
                            if (row.Style.FontProperty == FontProperty.Strikeout) cellStrikeout = true;
                            if (cell.ColDefinition.FontProperty == FontProperty.Strikeout) cellStrikeout = true;
                            if (_style.FontProperty == FontProperty.Strikeout) cellStrikeout = true;
                            renderTable.Cells[rowCount, cellCount].Style.FontStrikeout = cellStrikeout;
                            // The text colour checks only the cell and then the column, with black
                            // as the fallback; the row and table styles are not consulted.
                            if (!cell.ForeColor.IsEmpty)
                            {
                                renderTable.Cells[rowCount, cellCount].Style.TextColor = cell.ForeColor;
                            }
                            else
                            {
                                if (!cell.ColDefinition.ForeColor.IsEmpty)
                                {
                                    renderTable.Cells[rowCount, cellCount].Style.TextColor = cell.ColDefinition.ForeColor;
                                }
                                else
                                {
                                    renderTable.Cells[rowCount, cellCount].Style.TextColor = Color.Black;
                                }
                            }
                            // The back colour is copied from the column even when it is empty. A
                            // non-empty row BackColor set later on the RenderTable row applies at
                            // row level.
                            renderTable.Cells[rowCount, cellCount].Style.BackColor = cell.ColDefinition.BackColor;
                        }
                    }
                    // colNumber stays 0, so column widths are only set while the first row is
                    // being rendered.
                    if (rowCount - (_rows[0].AddSpaceBefore > 0 ? 1 : 0) == colNumber)
                    {
                        // Each width is a percentage of _tableFixedWidth minus this cell's border
                        // share. Example: fixed width 170, a 25% column and a 0.25 mm share give
                        // 170 * 25 / 100 - 0.25 = 42.25 mm. Columns with zero width are skipped
                        // and keep the library's default width.
                        width = cell.ColDefinition.Width;
                        if (width > 0)
                        {
                            numColsToSumWidth++;
                            colWidth = _tableFixedWidth * width / 100 - borderWidthPerCell;
                            // This fires only if every cell in the row has a positive column
                            // width. The last column then takes the exact remainder. Example:
                            // fixed width 170 with 120 already used gives 50 mm, or 170 - 1 - 120
                            // = 49 mm with a 0.5 mm rounded border. The counters are then reset.
                            if (totalColsInRow == numColsToSumWidth && reportStyle.StretchLastColumnToFitTheTableWidth == true)
                            {
                                if (_cornerRadiusX > 0)
                                {
                                    colWidth = _tableFixedWidth - ((_style.BorderMM * 2)) - sumTableWidth;
                                }
                                else
                                {
                                    colWidth = _tableFixedWidth - sumTableWidth;
                                }
                                numColsToSumWidth = 0;
                                sumTableWidth = 0;
                            }
                            // The width is set on the column, so it applies to every row, not just
                            // the row that sets it.
                            renderTable.Cols[cellCount].Width = new Unit(colWidth, UnitTypeEnum.Mm);
                            sumTableWidth = sumTableWidth + colWidth;
                            totalTableWidth = totalTableWidth + colWidth;
                        }
                    }
                    // A cell's Align overrides the column's unless it is Default. Values without a
                    // case here, such as Default, leave the library's alignment unchanged.
                    Align cellAlignHorz = cell.ColDefinition.Align;
                    if (cell.Align != Align.Default)
                        cellAlignHorz = cell.Align;
                    switch (cellAlignHorz)
                    {
                        case Align.Left:
                            renderTable.Cells[rowCount, cellCount].Style.TextAlignHorz = AlignHorzEnum.Left;
                            break;
                        case Align.LeftMiddle:
                            renderTable.Cells[rowCount, cellCount].Style.TextAlignHorz = AlignHorzEnum.Left;
                            renderTable.Cells[rowCount, cellCount].Style.TextAlignVert = AlignVertEnum.Center;
                            break;
                        case Align.Middle:
                            renderTable.Cells[rowCount, cellCount].Style.TextAlignHorz = AlignHorzEnum.Center;
                            // Middle also centres images horizontally, which none of the other
                            // alignment cases do.
                            renderTable.Cells[rowCount, cellCount].Style.ImageAlign.AlignHorz = ImageAlignHorzEnum.Center;
                            break;
                        case Align.Right:
                            renderTable.Cells[rowCount, cellCount].Style.TextAlignHorz = AlignHorzEnum.Right;
                            break;
                        case Align.RightBottom:
                            renderTable.Cells[rowCount, cellCount].Style.TextAlignHorz = AlignHorzEnum.Right;
                            renderTable.Cells[rowCount, cellCount].Style.TextAlignVert = AlignVertEnum.Bottom;
                            break;
                        case Align.RightMiddle:
                            renderTable.Cells[rowCount, cellCount].Style.TextAlignHorz = AlignHorzEnum.Right;
                            renderTable.Cells[rowCount, cellCount].Style.TextAlignVert = AlignVertEnum.Center;
                            break;
                        case Align.LeftBottom:
                            renderTable.Cells[rowCount, cellCount].Style.TextAlignHorz = AlignHorzEnum.Left;
                            renderTable.Cells[rowCount, cellCount].Style.TextAlignVert = AlignVertEnum.Bottom;
                            break;
                    }
                    // Per-cell borders apply only outside rounded mode. The thickness falls back
                    // from cell to row to table. Style and colour are chosen only when that
                    // thickness is positive, with the cell overriding the row and the row
                    // overriding the table.
                    Border cellBorderMode = Border.None;
                    Color cellBorderColor = Color.Black;
                    float simpleBorder = 0;
                    if (_cornerRadiusX == 0)
                    {
                        simpleBorder = cell.Style.BorderMM;
                        if (simpleBorder <= 0)
                            simpleBorder = row.Style.BorderMM;
                        if (simpleBorder <= 0)
                            simpleBorder = _style.BorderMM;
                        if (simpleBorder > 0)
                        {
                            if (this.Style.Border != Border.Default)
                                cellBorderMode = this.Style.Border;
                            if (row.Style.Border != Border.Default)
                                cellBorderMode = row.Style.Border;
                            if (cell.Style.Border != Border.Default)
                                cellBorderMode = cell.Style.Border;
                        }
                        // EliminateForCell on the cell applies even when no thickness was found,
                        // so a borderless cell can still clear borders that earlier cells set at
                        // row level.
                        if (cell.Style.Border == Border.EliminateForCell)
                        {
                            cellBorderMode = Border.EliminateForCell;
                        }
                        if (simpleBorder > 0)
                        {
                            // Black is the default, so a level changes the colour only when its
                            // colour is not black and its Name is not "0"; the cell beats the row,
                            // and the row beats the table.
                            if (this.Style.BorderColor != Color.Black)
                                if (this.Style.BorderColor.Name != "0")
                                    cellBorderColor = this.Style.BorderColor;
                            if (row.Style.BorderColor != Color.Black)
                                if (row.Style.BorderColor.Name != "0")
                                    cellBorderColor = row.Style.BorderColor;
                            if (cell.Style.BorderColor != Color.Black)
                                if (cell.Style.BorderColor.Name != "0")
                                    cellBorderColor = cell.Style.BorderColor;
                        }
                        // Any mode other than None is passed on, including Default, which
                        // SetTableBorders ignores.
                        if (cellBorderMode != Border.None)
                        {
                            SetTableBorders(cellBorderMode, ref renderTable, rowCount, cellCount, simpleBorder, cellBorderColor);
                        }
                    }
                    // Padding is set on the whole column's cell style; it is written again for
                    // each cell, with the same value each time.
                    if (_paddingCells > 0f)
                    {
                        renderTable.Cols[cellCount].CellStyle.Padding.All = new Unit(_paddingCells, UnitTypeEnum.Mm);
                    }
                    else
                    {
                        renderTable.Cols[cellCount].CellStyle.Padding.All = new Unit(0.3f, UnitTypeEnum.Mm);
                    }
                    if (cell.SpanCols > 1)
                    {
                        renderTable.Cells[rowCount, cellCount].SpanCols = cell.SpanCols;
                    }
                    // Row heights are written for each cell of the row. A pixel height is set
                    // after a millimetre height, so it wins when both are given.
                    if (row.Height > 0)
                    {
                        renderTable.Rows[rowCount].Height = new Unit(row.Height, UnitTypeEnum.Mm);
                    }
                    if (row.HeigthInPixels > 0)
                    {
                        renderTable.Rows[rowCount].Height = new Unit(row.HeigthInPixels, UnitTypeEnum.Pixel);
                    }
                    if (!row.BackColor.IsEmpty)
                    {
                        renderTable.Rows[rowCount].Style.BackColor = row.BackColor;
                    }
                    cellCount = cellCount + 1;
                }
                // Applies the long-text split flag gathered from any cell in this row to the
                // content row.
                if (cellCanSplit)
                    renderTable.Rows[rowCount].CanSplit = true;

                // rowCount moves forward before the spacer is written, so the RowCanSplit and
                // RowStretchLastRow settings below land on the spacer row rather than the content
                // row.
                if (row.AddSpaceAfter > 0)
                {
                    rowCount++;
                    renderTable.Cells[rowCount, 0].Text = "";
                    renderTable.Rows[rowCount].Height = new Unit(row.AddSpaceAfter, UnitTypeEnum.Mm);
                }
                if (RowCanSplit)
                    renderTable.Rows[rowCount].CanSplit = RowCanSplit;
                if (RowStretchLastRow)
                    renderTable.Rows[rowCount].Stretch = StretchRowEnum.Last;
                rowCount++;
            }
            // In rounded mode the outer border is added back on both sides. Example: columns
            // summing to 168 mm with a 0.5 mm border give 169 mm.
            double theTableWidth = ComputeFinalTableWidthBasedOnSummarizedColumsWidths(totalTableWidth);
            // A chosen column is widened only when stretch-last is off, that column number is set,
            // at least that many positive-width columns were counted in the first content row, and
            // the table is narrower than the page.
            if (!reportStyle.StretchLastColumnToFitTheTableWidth)
            {
                if (reportStyle.ColumnNrToBeExpandedToRestOfTheTableWidth.HasValue)
                {
                    if (numColsToSumWidth >= reportStyle.ColumnNrToBeExpandedToRestOfTheTableWidth.Value)
                    {
                        if (theTableWidth < _pageWriteWidth)
                        {
                            theTableWidth = ComputeTheTableWidthWhenNotLastColumnFulfillsFreeSpace(reportStyle, theTableWidth, renderTable);
                        }
                    }
                }
            }

            AssignFinalTableWidthBasedOnSummarizedColumsWidths(theTableWidth, ref renderTable);
            // A positive Height fixes the overall height and stretches all rows to fill it.
            if (_height > 0)
            {
                renderTable.StretchRows = StretchTableEnum.AllVectors;
                renderTable.Height = _height;
            }
            return renderTable;
        }

        /// <summary>
        /// Applies one border mode to one cell. Several modes style the whole row and then clear
        /// unwanted sides with zero-width transparent lines. The row-level modes are Top, Bottom,
        /// TopBottom, Left, Right and those that start from All. The others style only the cell.
        /// Since this runs once per cell, a later cell in the same row can overwrite row-level
        /// borders set by an earlier one.
        /// </summary>
        private void SetTableBorders(Border thisBorder, ref RenderTable renderTable, int rowCount, int colCount, float borderSetInMM, Color thisBorderColor)
        {
            switch (thisBorder)
            {
                case Border.Default:
                    break;
                case Border.All:
                    renderTable.Cells[rowCount, colCount].Style.Borders.All = new LineDef(new Unit(borderSetInMM, UnitTypeEnum.Mm), thisBorderColor);
                    break;
                case Border.Top:
                    // Top: all row sides are set, then right, bottom and left are cleared, leaving
                    // only the top line.
                    renderTable.Rows[rowCount].Style.Borders.All = new LineDef(new Unit(borderSetInMM, UnitTypeEnum.Mm), thisBorderColor);
                    renderTable.Rows[rowCount].Style.Borders.Right = new LineDef("0mm", Color.Transparent);
                    renderTable.Rows[rowCount].Style.Borders.Bottom = new LineDef("0mm", Color.Transparent);
                    renderTable.Rows[rowCount].Style.Borders.Left = new LineDef("0mm", Color.Transparent);
                    break;
                case Border.Right:
                    // Right and Left set only that side of the row and leave any other sides as
                    // they were.
                    renderTable.Rows[rowCount].Style.Borders.Right = new LineDef(new Unit(borderSetInMM, UnitTypeEnum.Mm), thisBorderColor);
                    break;
                case Border.Bottom:
                    renderTable.Rows[rowCount].Style.Borders.All = new LineDef(new Unit(borderSetInMM, UnitTypeEnum.Mm), thisBorderColor);
                    renderTable.Rows[rowCount].Style.Borders.Right = new LineDef("0mm", Color.Transparent);
                    renderTable.Rows[rowCount].Style.Borders.Top = new LineDef("0mm", Color.Transparent);
                    renderTable.Rows[rowCount].Style.Borders.Left = new LineDef("0mm", Color.Transparent);
                    break;
                case Border.Left:
                    renderTable.Rows[rowCount].Style.Borders.Left = new LineDef(new Unit(borderSetInMM, UnitTypeEnum.Mm), thisBorderColor);
                    break;
                case Border.TopBottom:
                    // TopBottom clears the left and right sides, keeping the top and bottom lines.
                    renderTable.Rows[rowCount].Style.Borders.All = new LineDef(new Unit(borderSetInMM, UnitTypeEnum.Mm), thisBorderColor);
                    renderTable.Rows[rowCount].Style.Borders.Right = new LineDef("0mm", Color.Transparent);
                    renderTable.Rows[rowCount].Style.Borders.Left = new LineDef("0mm", Color.Transparent);
                    break;
                case Border.RightLeft:
                    // RightLeft is the only pairing drawn on the cell alone rather than on the
                    // row.
                    renderTable.Cells[rowCount, colCount].Style.Borders.Left = new LineDef(new Unit(borderSetInMM, UnitTypeEnum.Mm), thisBorderColor);
                    renderTable.Cells[rowCount, colCount].Style.Borders.Right = new LineDef(new Unit(borderSetInMM, UnitTypeEnum.Mm), thisBorderColor);
                    break;
                case Border.TopBottomLeft:
                    // The row gets all sides except the right, and this cell also gets its own
                    // left line.
                    renderTable.Rows[rowCount].Style.Borders.All = new LineDef(new Unit(borderSetInMM, UnitTypeEnum.Mm), thisBorderColor);
                    renderTable.Cells[rowCount, colCount].Style.Borders.Left = new LineDef(new Unit(borderSetInMM, UnitTypeEnum.Mm), thisBorderColor);
                    renderTable.Rows[rowCount].Style.Borders.Right = new LineDef("0mm", Color.Transparent);
                    break;
                case Border.TopBottomRight:
                    // The row gets all sides except the left, and this cell also gets its own
                    // right line.
                    renderTable.Rows[rowCount].Style.Borders.All = new LineDef(new Unit(borderSetInMM, UnitTypeEnum.Mm), thisBorderColor);
                    renderTable.Cells[rowCount, colCount].Style.Borders.Right = new LineDef(new Unit(borderSetInMM, UnitTypeEnum.Mm), thisBorderColor);
                    renderTable.Rows[rowCount].Style.Borders.Left = new LineDef("0mm", Color.Transparent);
                    break;
                case Border.EliminateForCell:
                    // Clears the cell and every side of the row, which also removes row-level
                    // borders set by earlier cells of this row.
                    renderTable.Cells[rowCount, colCount].Style.Borders.All = new LineDef("0mm", Color.Transparent);
                    renderTable.Rows[rowCount].Style.Borders.Right = new LineDef("0mm", Color.Transparent);
                    renderTable.Rows[rowCount].Style.Borders.Top = new LineDef("0mm", Color.Transparent);
                    renderTable.Rows[rowCount].Style.Borders.Left = new LineDef("0mm", Color.Transparent);
                    renderTable.Rows[rowCount].Style.Borders.Bottom = new LineDef("0mm", Color.Transparent);
                    break;
            }
        }

        /// <summary>
        /// Width in millimetres resolved at the start of each Render and kept between calls; column
        /// widths and image sizing are computed from it.
        /// </summary>
        double _tableFixedWidth;
        /// <summary>
        /// Adds the rounded-mode outer border on both sides to the summed column widths; outside
        /// rounded mode the sum is returned unchanged.
        /// </summary>
        private double ComputeFinalTableWidthBasedOnSummarizedColumsWidths(double tableWidthTotMM)
        {
            double theTableWidth;
            if (_cornerRadiusX > 0)
            {
                theTableWidth = tableWidthTotMM + (_style.BorderMM * 2);
            }
            else
            {
                theTableWidth = tableWidthTotMM;
            }
            return theTableWidth;
        }

        /// <summary>
        /// A table that fits the page width gets that exact millimetre width. A wider one gets Auto
        /// width with Fixed column sizing, so the columns keep their own widths. Example: 169 mm on
        /// a 190 mm page is kept, while 210 mm switches to Auto.
        /// </summary>
        private void AssignFinalTableWidthBasedOnSummarizedColumsWidths(double theTableWidth, ref RenderTable renderTable)
        {
            if (theTableWidth <= _pageWriteWidth)
            {
                renderTable.Width = new Unit(theTableWidth, UnitTypeEnum.Mm);
            }
            else
            {
                renderTable.Width = Unit.Auto;
                renderTable.ColumnSizingMode = TableSizingModeEnum.Fixed;
            }
        }

        /// <summary>
        /// Gives all free page space to the chosen column, taking its zero-based number as the
        /// column index and adding to its existing millimetre width. Example, not rounded: page 190
        /// and table 160 give 30 mm extra and a 190 mm table. Rounded with a 0.5 mm border: 190 -
        /// 161 - 1 = 28 mm extra and a returned width of 189.
        /// </summary>
        private double ComputeTheTableWidthWhenNotLastColumnFulfillsFreeSpace(Style reportStyle, double theTableWidth, RenderTable renderTable)
        {
            double freeSpace;
            if (_cornerRadiusX > 0)
            {
                freeSpace = _pageWriteWidth - theTableWidth - (_style.BorderMM * 2);
                theTableWidth = _pageWriteWidth - (_style.BorderMM * 2);
                renderTable.Cols[reportStyle.ColumnNrToBeExpandedToRestOfTheTableWidth.Value].Width = new Unit(renderTable.Cols[reportStyle.ColumnNrToBeExpandedToRestOfTheTableWidth.Value].Width.Value + freeSpace, UnitTypeEnum.Mm);
            }
            else
            {
                freeSpace = _pageWriteWidth - theTableWidth;
                theTableWidth = _pageWriteWidth;
                renderTable.Cols[reportStyle.ColumnNrToBeExpandedToRestOfTheTableWidth.Value].Width = new Unit(renderTable.Cols[reportStyle.ColumnNrToBeExpandedToRestOfTheTableWidth.Value].Width.Value + freeSpace, UnitTypeEnum.Mm);
            }
            return theTableWidth;
        }
        #endregion
    }
}
