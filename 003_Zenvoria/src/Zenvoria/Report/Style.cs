/*
 * Holds the formatting settings for report objects: font size, weight and property, a border kind
 * with its width in millimetres and colour, and two table-width options. Font and border values
 * can be changed through setters after construction. The two table options are readonly and can
 * only be given by the constructor that takes them. Constructors chain, so border values always
 * come from the border-and-width constructor and weight often from the weight-only one.
 */
using System.Drawing;

namespace Zenvoria.Report
{
  /// <summary>
  /// The style that we apply the objects on the report
  /// </summary>
  public class Style
  {
    private float _fontSize;
    private FontWeight _fontWeight;
    private FontProperty _fontProperty;
    private Border _border;
    private float _borderMM;
    private Color _borderColor;
    /// <summary>
    /// Stays true unless the constructor taking stretch and column arguments sets it; with no
    /// setter, neither table option can change afterwards.
    /// </summary>
    private readonly bool _stretchLastColumnToFitTheTableWidth = true;
    private readonly int? _columnNrToBeExpandedToRestOfTheTableWidth;

    public float FontSize
    {
      get
      {
        return _fontSize;
      }
      set
      {
        _fontSize = value;
      }
    }
    public FontWeight FontWeight
    {
      get
      {
        return _fontWeight;
      }
      set
      {
        _fontWeight = value;
      }
    }
    public FontProperty FontProperty
    {
      get
      {
        return _fontProperty;
      }
      set
      {
        _fontProperty = value;
      }
    }
    public Border Border
    {
      get
      {
        return _border;
      }
      set
      {
        _border = value;
      }
    }
    public float BorderMM
    {
      get
      {
        return _borderMM;
      }
      set
      {
        _borderMM = value;
      }
    }
    public Color BorderColor
    {
      get
      {
        return _borderColor;
      }
      set
      {
        _borderColor = value;
      }
    }
    public bool StretchLastColumnToFitTheTableWidth
    {
      get
      {
        return _stretchLastColumnToFitTheTableWidth;
      }
    }
    public int? ColumnNrToBeExpandedToRestOfTheTableWidth
    {
      get { return _columnNrToBeExpandedToRestOfTheTableWidth; }
    }
    public Style()
    {

    }
    public Style(float fontSize)
    {
      _fontSize = fontSize;
      // A size-only style gets FontWeight.None, whereas the size-with-border constructor below
      // sets Normal; the parameterless constructor leaves the enum's zero value.
      _fontWeight = FontWeight.None;
    }
    public Style(float fontSize, Border border, float borderMM)
      : this(border, borderMM)
    {
      _fontSize = fontSize;
      _fontWeight = FontWeight.Normal;
    }
    /// <summary>
    /// Only this constructor sets a border colour; all others leave the default Color value.
    /// </summary>
    public Style(float fontSize, Border border, float borderMM, Color borderColor)
      : this(fontSize, border, borderMM)
    {
      _borderColor = borderColor;
    }
    public Style(Border border, float borderMM)
    {
      _border = border;
      _borderMM = borderMM;
    }
    public Style(FontWeight fontWeight)
    {
      _fontWeight = fontWeight;
    }
    public Style(FontWeight fontWeight, Border border, float borderMM)
      : this(border, borderMM)
    {
      _fontWeight = fontWeight;
    }
    public Style(float fontSize, FontWeight fontWeight)
      : this(fontWeight)
    {
      _fontSize = fontSize;
    }
    public Style(float fontSize, FontWeight fontWeight, bool stretchLastColumnToFitTheTableWidth, int? columnNrToBeExpandedToRestOfTheTableWidth)
      : this(fontSize, fontWeight)
    {
      _stretchLastColumnToFitTheTableWidth = stretchLastColumnToFitTheTableWidth;
      _columnNrToBeExpandedToRestOfTheTableWidth = columnNrToBeExpandedToRestOfTheTableWidth;
    }
    /// <summary>
    /// Chains through the weight-and-border constructor, so the given weight is kept rather than
    /// the Normal that the size-and-border overload applies.
    /// </summary>
    public Style(float fontSize, FontWeight fontWeight, Border border, float borderMM)
      : this(fontWeight, border, borderMM)
    {
      _fontSize = fontSize;
    }


  }
}
