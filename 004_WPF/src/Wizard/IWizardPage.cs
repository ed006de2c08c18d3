namespace WPF.Wizard
{
	/// <summary>
	/// The result a wizard page ends with; a page mapping sends each result to the next page.
	/// </summary>
	public enum WizardResult
	{
		None,
		One
	}

	/// <summary>
	/// A page of a wizard over a view model of type T.
	/// </summary>
	public interface IWizardPage<T>
	{
		T ViewModel { get; set; }

		bool IsActive { set; }

		bool IsValid { get; }

		int ID { get; set; }

		WizardResult Result { get; set; }
	}

	/// <summary>
	/// A wizard page with a page view model of its own.
	/// </summary>
	public interface IWizardPage2<T> : IWizardPage<T>
		where T : IPageViewModel
	{
	}

	public interface IPageViewModel
	{
		bool Validate();
	}

	/// <summary>
	/// A wizard manager that WizardHouse can host.
	/// </summary>
	public interface IWizardManagerAvailablePages
	{
		System.Collections.IEnumerable GetAvailablePages();
	}
}
