/*
 * Base for wizard view models, exposing a settable WizardManager of the same type argument.
 */
using Utilities;

namespace WPF.Wizard
{
	public abstract class WizardHouseViewModel<T> : NotifyObject
	{
		public WizardManager<T> WizardManager { get; set; }
	}
}
