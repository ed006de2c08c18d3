/*
 * The project root, holding a name, a description, a study period, a discount rate and an ordered
 * list of alternatives. Alternatives change only through the internal add and remove methods. Each
 * raises its event after the list has changed, and only when it actually changed.
 */
namespace Versus.Infrastructure.Models
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Linq;

    public class Project : IGuidIdentifiable   
    {
        #region Events
        /// <summary>
        /// Both events start with an empty handler, so raising them needs no null check even with
        /// no subscribers.
        /// </summary>
        public event EventHandler<AlternativeEventArgs<Alternative>> AlternativeAdded = (param0, param1) => { };
        public event EventHandler<AlternativeEventArgs<Alternative>> AlternativeRemoved = (param0, param1) => { };
        #endregion

        #region Constructors
        public Project()
            : this(Guid.NewGuid())
        {
        }

        public Project(Guid guidID)
        {
            this.GuidID = guidID;
            _alternatives = new List<Alternative>();
        }
        #endregion

        #region Properties

        public string Name { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// Neither constructor sets StudyPeriod or DiscountRate, so both stay null until assembly
        /// code assigns them.
        /// </summary>
        public StudyPeriod StudyPeriod { get; internal set; }

        public DiscountRate DiscountRate { get; internal set; }

        /// <summary>
        /// Returns the backing list itself, typed as a sequence, so callers see later additions and
        /// removals.
        /// </summary>
        public IEnumerable<Alternative> Alternatives
        {
            get { return _alternatives; }
        }

        public Guid GuidID { get; set; }
        #endregion

        #region Internal Methods

        internal bool AddAlternative(Alternative alternative)
        {
            bool result = false;
            // Duplicates are rejected by List.Contains, which uses Equals. A repeat returns false
            // and raises no event.
            if (!_alternatives.Contains(alternative))
            {
                _alternatives.Add(alternative);
                
                this.AlternativeAdded(this, new AlternativeEventArgs<Alternative>(alternative));

                result = true;
            }
            
            return result;
        }

        /// <summary>
        /// Removes an alternative
        /// </summary>
        /// <param name="alternative">Alternative to be removed.</param>
        internal bool RemoveAlternative(Alternative alternative)
        {
            // Removes only the first matching entry. AlternativeRemoved fires only when something
            // was removed.
            var result = _alternatives.Remove(alternative);

            if (result)
            {
                this.AlternativeRemoved(this, new AlternativeEventArgs<Alternative>(alternative));
            }

            return result;
        }
        #endregion

        #region Private Fields
        List<Alternative> _alternatives;
        #endregion
    }
    
}
