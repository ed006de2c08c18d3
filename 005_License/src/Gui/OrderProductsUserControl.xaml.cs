/*
 * Code-behind of the quote form, keeping its view model in DataContext so the bindings and
 * ViewModel share one object.
 */
using System.Windows.Controls;

namespace License.Gui
{
    /// <summary>
    /// The price-quote request form.
    /// </summary>
    public partial class OrderProductsUserControl : UserControl
    {
        public OrderProductsViewModel ViewModel
        {
            // Null when DataContext holds no OrderProductsViewModel, because of the as cast.
            get { return DataContext as OrderProductsViewModel; }
            set { DataContext = value; }
        }

        public OrderProductsUserControl()
        {
            InitializeComponent();
        }
    }
}
