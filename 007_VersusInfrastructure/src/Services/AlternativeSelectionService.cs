/*
 * Keeps a running list of selected alternatives by applying each published selection-change delta
 * to it. Removed items are dropped first, then added items are appended, and SelectedItems returns
 * the list itself.
 */
using Microsoft.Practices.Composite.Events;
using System.Collections.Generic;
using System.Linq;
using Versus.Infrastructure.Events;
using Versus.Infrastructure.Models;

namespace Versus.Infrastructure.Services
{
    public class AlternativeSelectionService : ISelectionService<Alternative>
    {
        private List<Alternative> _selected;

        /// <summary>
        /// Constructs a service keeping track of the selected alternatives
        /// </summary>
        /// <param name="eventAggregator"></param>
        public AlternativeSelectionService(IEventAggregator eventAggregator)
        {
            _selected = new List<Alternative>();
            eventAggregator.GetEvent<PostAlternativesSelectionChangedEvent>().Subscribe(SelectionChanged);
        }

        private void SelectionChanged(MultiSelectionChangedEventArgs<Alternative> e)
        {
            // Removal runs before adding, so an item listed in both ItemsRemoved and ItemsAdded
            // ends up selected, and an item added twice is held twice.
            _selected.RemoveAll(a => e.ItemsRemoved.Contains(a));
            _selected.AddRange(e.ItemsAdded);
        }

        public IEnumerable<Alternative> SelectedItems
        {
            get { return _selected; }
        }
    }
}
