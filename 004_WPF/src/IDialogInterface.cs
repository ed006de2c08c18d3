namespace WPF
{
	/// <summary>
	/// Content hosted in a Dialog that is validated before OK closes the dialog.
	/// </summary>
	public interface IDialogInterface
	{
		bool Validate();

		string ValidateErrorMessage { get; }
	}

	/// <summary>
	/// How a progress dialog shows its text: the base text with moving dots, the base text alone,
	/// or the percentage reported by the work.
	/// </summary>
	public enum ProgressMode
	{
		Undefined,
		StaticText,
		Percentage
	}
}
