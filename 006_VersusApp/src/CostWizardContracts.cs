namespace VersusApp
{
    /// <summary>
    /// A page of the cost wizard: its instruction, and the states of the Previous, Next and
    /// Commit buttons when it is shown and as they change.
    /// </summary>
    public interface ICostWizardPage
    {
        string MainInstruction { get; }

        event NavigationalPossibilitiesChangedEventHandler NavigationalPossibilitiesChanged;

        /// <summary>
        /// Called as the page is shown.
        /// </summary>
        NavigationalPossibilities Activate();
    }

    /// <summary>
    /// A page that is entered with an input and gives a result.
    /// </summary>
    public interface ICostWizardPageIO<TInput, TOutput>
    {
        NavigationalPossibilities Enter(TInput input);

        TOutput Result { get; }
    }

    /// <summary>
    /// A page that ends itself with a choice, instead of the Next button.
    /// </summary>
    public interface IAutonomousCostWizardPage<T> : ICostWizardPage
    {
        event AutonomousCostWizardPageEventHandler<T> Done;
    }

    public delegate void AutonomousCostWizardPageEventHandler<T>(object sender, T e);

    public delegate void NavigationalPossibilitiesChangedEventHandler(NavigationalPossibilities e);

    /// <summary>
    /// How a new cost is made: by hand (through category, alternatives and cost type) or by a
    /// plugin.
    /// </summary>
    public enum CostWizardRoute
    {
        Normal,
        Plugin,
        Manual = Normal
    }

    public enum CostWizardMode
    {
        New,
        Edit
    }

    public delegate void PluginValidationEventHandler(PluginValidationStatus status);

    public delegate void HasValidationErrorChangedHandler(object sender, HasValidationErrorChangedEvent e);

    /// <summary>
    /// A cost's detail editor, with the validation manager that observes its inputs.
    /// </summary>
    public interface ICostStreamerDetailsView
    {
        Versus.Infrastructure.ValidationManager ValidationManager { get; }
    }

    public delegate void CostStreamerChangedHandler();

    /// <summary>
    /// A detail editor that tells when the kind of its cost stream changes.
    /// </summary>
    public interface ICostStreamerChanged
    {
        event CostStreamerChangedHandler CostStreamerChanged;
    }
}

namespace VersusApp.Plugin
{
    /// <summary>
    /// A shell around a plugin's user interfaces.
    /// </summary>
    public interface IPluginShell
    {
        PluginShellViewModel ViewModel { get; set; }
    }
}
