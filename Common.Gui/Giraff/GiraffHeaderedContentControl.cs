using System.Windows.Controls;

namespace Common.Gui.Giraff
{
    /// <summary>
    /// A value with its label: the header above the content.
    /// </summary>
    public class GiraffHeaderedContentControl : HeaderedContentControl
    {
    }
}
