namespace VersusApp
{
    /// <summary>
    /// A DTO for navigational possibilities.
    /// </summary>
    public class NavigationalPossibilities
    {
        /// <summary>
        /// Hidden removes a navigation button, while Disabled shows it but blocks it.
        /// </summary>
        public enum State
        {
            Hidden,
            Disabled,
            Enabled
        }

        /// <summary>
        /// The 3 possible navigational directions
        /// </summary>
        public State Next { get; set; }
        public State Previous { get; set; }
        public State Commit { get; set; }

        /// <summary>
        /// Hides all possibilities
        /// </summary>
        public NavigationalPossibilities()
        {
            Next = State.Hidden;
            Previous = State.Hidden;
            Commit = State.Hidden;
        }

        /// <summary>
        /// This never yields Hidden, so a false condition still leaves the button visible.
        /// </summary>
        public static State EnableIf(bool condition)
        {
            return condition ? State.Enabled : State.Disabled;
        }
    }
}
