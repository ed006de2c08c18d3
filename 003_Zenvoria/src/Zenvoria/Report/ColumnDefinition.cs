/*
 * Describes one report column: content type, width, alignment, font settings, foreground and
 * background colors, and a free Tag. The constructors fill more of these fields in turn and leave
 * the rest at their defaults, and CreateCell produces cells linked back to the definition.
 */
using System.Drawing;
using System.Windows.Media.Imaging;

namespace Zenvoria.Report
{
    public class ColumnDefinition
    {
        ColumnType _columnType;
        int _width;
        Align _align;
        FontProperty _fontProperty;
        FontWeight _fontWeight;
        float _fontSize;
        private Color _foreColor;
        private Color _backColor;

        public ColumnType ColumnType
        {
            get { return _columnType; }
            set { _columnType = value; }
        }

        public int Width
        {
            get { return _width; }
            set { _width = value; }
        }

        public Align Align
        {
            get { return _align; }
            set { _align = value; }
        }

        public FontProperty FontProperty
        {
            get { return _fontProperty; }
            set { _fontProperty = value; }
        }


        public FontWeight FontWeight
        {
            get { return _fontWeight; }
            set { _fontWeight = value; }
        }

        public float FontSize
        {
            get { return _fontSize; }
            set { _fontSize = value; }
        }

        public Color ForeColor
        {
            get { return _foreColor; }
            set { _foreColor = value; }
        }

        public Color BackColor
        {
            get { return _backColor; }
            set { _backColor = value; }
        }

        /// <summary>
        /// Free slot for caller data; nothing in this class reads it.
        /// </summary>
        public object Tag { get; set; }

        /// <summary>
        /// Every field stays at its default, including a width of 0 and a font size of 0.
        /// </summary>
        public ColumnDefinition()
        {

        }

        public ColumnDefinition(ColumnType type)
        {
            _columnType = type;
        }

        public ColumnDefinition(ColumnType type, int columnWidth)
        {
            _columnType = type;
            _width = columnWidth;
        }

        /// <summary>
        /// Only the four-argument constructor taking a float sets a font size, and only the one
        /// taking Align sets alignment; columns built otherwise keep Align at the enum's default
        /// value.
        /// </summary>
        public ColumnDefinition(ColumnType type, int columnWidth, FontWeight fontWeight)
        {
            _columnType = type;
            _width = columnWidth;
            _fontWeight = fontWeight;
        }

        public ColumnDefinition(ColumnType type, int columnWidth, FontWeight fontWeight, float fontSize)
        {
            _columnType = type;
            _width = columnWidth;
            _fontWeight = fontWeight;
            _fontSize = fontSize;
        }

        public ColumnDefinition(ColumnType type, int columnWidth, FontWeight fontWeight, Align align)
        {
            _columnType = type;
            _width = columnWidth;
            _fontWeight = fontWeight;
            _align = align;
        }
        


        /// <summary>
        /// Returns a Cell linked to this definition for the five listed column types, each built
        /// the same way. Any other ColumnType value returns null, so a new type must be added here
        /// before cells of it can be created.
        /// </summary>
        public Cell CreateCell()
        {
            if (_columnType == ColumnType.Text)
            {
                return new Cell(this);
            }
            if (_columnType == ColumnType.Rtf)
            {
                return new Cell(this);
            }
            if (_columnType == ColumnType.BitmapImage)
            {
                return new Cell(this);
            }
            if (_columnType == ColumnType.Bitmap)
            {
                return new Cell(this);
            }
            if (_columnType == ColumnType.BackgroundBitmap)
            {
                return new Cell(this);
            }
            return null;
        }
        
    }
}
