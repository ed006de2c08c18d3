using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace License.Gui
{
    /// <summary>
    /// A product in the price-quote request: the licences bought so far and how many more are
    /// asked for.
    /// </summary>
    public class OrderItem
    {
        public string ProductCode { get; set; }

        public string ProductName { get; set; }

        public int LicenseCount { get; set; }

        public int OrderAmount { get; set; }
    }

    /// <summary>
    /// The price-quote request: the products with the amounts asked for, and the contact data.
    /// </summary>
    public class OrderProductsViewModel
    {
        public OrderProductsViewModel(List<OrderItem> items)
        {
            Items = new ObservableCollection<OrderItem>(items);
        }

        public ObservableCollection<OrderItem> Items { get; private set; }

        public string ContactPersonName { get; set; }

        public string Email { get; set; }

        public string Phone { get; set; }

        public string Comment { get; set; }
    }
}
