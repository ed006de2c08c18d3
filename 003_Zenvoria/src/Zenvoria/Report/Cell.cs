/*
 * Holds the content and layout settings of one report cell: text, a WPF BitmapImage, a GDI+ Bitmap
 * with size and stretch, a background bitmap, foreground color, alignment and column span. A cell
 * made by ColumnDefinition.CreateCell keeps a reference back to that definition.
 */
using System.Drawing;
using System.Drawing.Imaging;

namespace Zenvoria.Report
{
    public class Cell
    {
        /// <summary>
        /// Both constructors create a fresh Style, so each cell gets its own instance rather than a
        /// shared one.
        /// </summary>
        private Style _style;
        private ColumnDefinition _colDefinition = null;
        private string _text;
        private System.Windows.Media.Imaging.BitmapImage _bitmapImage;
        private Bitmap _bitmap;
        private int _bitmapWidth;
        private int _bitmapHeight;
        private Stretch _bitmapStretch;
        private Bitmap _backgroundBitmap;
        private Color _foreColor;
        private Align _align;
        /// <summary>
        /// Starts at zero until a caller sets a span.
        /// </summary>
        private int _spanCols = 0;
        /// <summary>
        /// Kept apart from ColDefinition.ColumnType; neither constructor copies the definition's
        /// type into it.
        /// </summary>
        private ColumnType _columnType;

        public Style Style
        {
            get { return _style; }
            set { _style = value; }
        }

        public ColumnDefinition ColDefinition
        {
            get { return _colDefinition; }
            set { _colDefinition = value; }
        }

        public string Text
        {
            get { return _text; }
            set { _text = value; }
        }

        public System.Windows.Media.Imaging.BitmapImage BitmapImage
        {
            get { return _bitmapImage; }
            set { _bitmapImage = value; }
        }

        public Bitmap Bitmap
        {
            get { return _bitmap; }
            set { _bitmap = value; }
        }

        public int BitmapWidth
        {
            get { return _bitmapWidth; }
            set { _bitmapWidth = value; }
        }
        
        public int BitmapHeight
        {
            get { return _bitmapHeight; }
            set { _bitmapHeight = value; }
        }
        
        public Stretch BitmapStretch
        {
            get { return _bitmapStretch; }
            set { _bitmapStretch = value; }
        }

        public Bitmap BackgroundBitmap
        {
            get { return _backgroundBitmap; }
            set { _backgroundBitmap = value; }
        }

        public Color ForeColor
        {
            get { return _foreColor; }
            set { _foreColor = value; }
        }

        public Align Align
        {
            get { return _align; }
            set { _align = value; }
        }

        public int SpanCols
        {
            get { return _spanCols; }
            set { _spanCols = value; }
        }

        public ColumnType ColumnType
        {
            get { return _columnType; }
            set { _columnType = value; }
        }

        /// <summary>
        /// Leaves Align at the enum's default value and ColDefinition null, whereas the other
        /// constructor sets Align.NotSet explicitly.
        /// </summary>
        public Cell()
        {
            _style = new Style();
        }

        /// <summary>
        /// Stores a reference to the definition rather than copying its width, font or colors, so
        /// later changes to the definition are seen through ColDefinition.
        /// </summary>
        public Cell(ColumnDefinition colDef)
        {
            _style = new Style();
            _align = Align.NotSet;
            _colDefinition = colDef;
        }
    }
}
