/*
 * Base window adding overridable machine and customer id string properties.
 */
using System.Windows;

namespace License.Gui
{
    public class LicenseClientBaseWindow : Window
    {
        public virtual string MachineId { get; set; }
        public virtual string CustomerId { get; set; }
    }
}
