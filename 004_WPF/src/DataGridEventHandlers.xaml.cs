using System.Windows;
using System.Windows.Controls;
using System.Windows.Automation.Peers;


namespace WPF
{
    public partial class DataGridEventHandlers : ResourceDictionary
    {
    }
}
