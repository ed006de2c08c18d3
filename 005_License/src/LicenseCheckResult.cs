/*
 * Carries a license check outcome, a trial flag and an optional user message; HasMessage is true
 * for any non-empty message.
 */
namespace License
{
    public class LicenseCheckResult
    {
        public bool IsValid { get; set; }
        public bool IsTrialLicense { get; set; }
        public string Message { get; set; }
        public bool HasMessage { get { return !string.IsNullOrEmpty(Message); } }
    }
}
