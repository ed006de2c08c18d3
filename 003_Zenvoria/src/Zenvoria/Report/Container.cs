
namespace Zenvoria.Report {
    /// <summary>
    /// Define alinhamento
    /// </summary>
    public enum Align {
        NotSet,
        Left,
        Middle,
        Right,
        RightBottom,
        RightMiddle,
        LeftBottom,
        LeftMiddle,
        Bottom,
        Center,
        Default = NotSet
    }
    /// <summary>
    /// Define tipo da borda
    /// </summary>
    public enum Border {
        None,
        All,
        Top,
        Right,
        Bottom,
        Left,
        TopBottom,
        RightLeft,
        EliminateForCell,
        TopBottomLeft,
        TopBottomRight,
        Default = None
    }

    /// <summary>
    /// Define o tipo da coluna
    /// </summary>
    public enum ColumnType {
        NotSet,
        Text,
        Rtf,
        BitmapImage,
        Bitmap,
        Number,
        BackgroundBitmap,

        // The names the table renderer and the reports use: a cell that takes its column's type,
        // text columns sized by percentage or by hand, the logo and the chart columns.
        Auto = NotSet,
        Percentage = Text,
        Manual = Text,
        Fixed = Bitmap,
        Image = BitmapImage
    }

    /// <summary>
    /// Define a propriedade de fonte
    /// </summary>
    public enum FontProperty {
        None,
        Normal,
        Italic,
        Underline,
        Strikeout
    }

    /// <summary>
    /// Define o peso da fonte
    /// </summary>
    public enum FontWeight {
        None,
        Normal,
        Bold,
        /// <summary>
        /// NotSet is 9 rather than following Bold, so None (0) stays the default value and means
        /// something different from NotSet.
        /// </summary>
        NotSet = 9,
        Regular = Normal
    }

    /// <summary>
    /// Define a saída do relatório
    /// </summary>
    public enum Output {
        /// <summary>
        /// Values are grouped by tens per format: 1x printer, 2x PDF, 3x HTML, 4x Excel; the units
        /// digit picks file, preview or web.
        /// </summary>
        NotSet,
        Printer = 10,
        Preview = 11,
        PdfFile = 20,
        PdfPreview = 21,
        PdfWeb = 22,
        HtmlFile = 30,
        HtmlPreview = 31,
        HtmlWeb = 32,
        ExcelFile = 40,
        ExcelPreview = 41,

        // The report pages' buttons: the printer, and a PDF or Excel file shown when made.
        Device = Printer,
        Pdf = PdfPreview,
        Excel = ExcelPreview
    }

    /// <summary>
    /// Define a saída do relatório App_Export
    /// </summary>
    public enum OutputExport {
        /// <summary>
        /// Mirrors Output value for value, so the two can be cast to each other; only the zero
        /// member is named differently.
        /// </summary>
        None,
        Printer = 10,
        Preview = 11,
        PdfFile = 20,
        PdfPreview = 21,
        PdfWeb = 22,
        HtmlFile = 30,
        HtmlPreview = 31,
        HtmlWeb = 32,
        ExcelFile = 40,
        ExcelPreview = 41
    }

    /// <summary>
    /// Define a propriedade de stretch
    /// </summary>
    public enum Stretch {
        NotSet,
        StretchHorizontal,
        StretchVertical,
        StretchBoth = NotSet
    }
}
