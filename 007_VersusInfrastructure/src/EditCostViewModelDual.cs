/*
 * Pairs a new and an original edit-cost view model; construction points the settable Current
 * property at the new one.
 */
namespace Versus.Infrastructure
{
    public class EditCostViewModelDual
    {
        EditCostViewModel _original;
        EditCostViewModel _new;

        public EditCostViewModel Current { get; set; }

        public EditCostViewModelDual(EditCostViewModel @new, EditCostViewModel original)
        {
            _new = @new;
            _original = original;
            Current = _new;
        }
    }
}
