/*
 * Exposes the selected items of type T, for reading only.
 */
using System.Collections.Generic;

namespace Versus.Infrastructure.Services
{
    public interface ISelectionService<T>
    {
        IEnumerable<T> SelectedItems { get; }
    }
}
