/*
 * Holds a named cost with its description, assumptions and the streamer that yields its yearly
 * values, identified by a Guid. Equals is reference identity, while EqualsByValue compares the
 * text fields and the streamer. Clone and DeepCopyFrom give the copy its own streamer, while
 * ShallowCopyFrom shares it. No copy path carries GuidID over: Clone gets a fresh Guid, and the
 * CopyFrom methods keep the target's Guid.
 */
using System;

namespace Versus.Infrastructure.Models
{
    public class Cost : IGuidIdentifiable, IEquatable<Cost>, IValueEquatable<Cost>
    {

        // The purpose of this particular constructor is so that serialization
        // can assign an already created Guid to the object here.
        public Cost()
            : this(Guid.NewGuid()) { }

        public Cost(Guid guidID)
        {
            GuidID = guidID;
        }

        /// <summary>
        /// Chains to the parameterless constructor, so every cost built this way gets a new Guid.
        /// </summary>
        public Cost(String name, String description, string assumptions, ICostStreamer costStreamer)
            : this()
        {
            this.Name = name;
            this.Description = description;
            this.Assumptions = assumptions;
            this.CostStreamer = costStreamer;
        }


        #region Implementation of IGuidIdentifiable
        public Guid GuidID { get; set; }
        #endregion

        public String Name { get; set; }

        public String Description { get; set; }

        public String Assumptions { get; set; }

        public ICostStreamer CostStreamer { get; set; }

        public Cost Clone()
        {
            // A null streamer stays null in the clone rather than being cloned.
            ICostStreamer cs = null;
            if (this.CostStreamer != null)
            {
                cs = CostStreamer.Clone();
            }
            return new Cost(Name, Description, Assumptions, cs);
        }

        public Cost ShallowCopyFrom(Cost cost)
        {
            this.Name = cost.Name;
            this.Description = cost.Description;
            this.Assumptions = cost.Assumptions;
            if (cost.CostStreamer != null)
            {
                // The source's streamer instance is shared, so later changes to its settings show
                // up in both costs.
                this.CostStreamer = cost.CostStreamer;
            }
            else
            {
                this.CostStreamer = null;
            }
            return this;
        }

        public Cost DeepCopyFrom(Cost cost)
        {
            this.Name = cost.Name;
            this.Description = cost.Description;
            this.Assumptions = cost.Assumptions;
            if (cost.CostStreamer != null)
            {
                // Cloning keeps the two costs' streamers independent of each other.
                this.CostStreamer = cost.CostStreamer.Clone();
            }
            else
            {
                this.CostStreamer = null;
            }
            return this;
        }

        public bool Equals(Cost other)
        {
            // Compares identity, not contents: two separate costs with identical fields are
            // unequal here, and EqualsByValue covers that case.
            return object.ReferenceEquals(this, other);
        }

        public override bool Equals(object obj)
        {
            var other = obj as Cost;
            if (other == null) return false;
            return Equals(other);
        }

        public bool EqualsByValue(Cost other)
        {
            if (other == null) return false;
            
            bool costStreamerCheck;
            // Two null streamers match and a single null doesn't. Otherwise the result rests on
            // the streamer's own Equals, which compares settings for ConstantAnnuityCostStreamer
            // but is reference identity for CompoundedAnnuityCostStream, since it has no override.
            if (this.CostStreamer == null && other.CostStreamer == null) costStreamerCheck = true;
            else if (this.CostStreamer == null && other.CostStreamer != null) costStreamerCheck = false;
            else if (this.CostStreamer != null && other.CostStreamer == null) costStreamerCheck = false;
            else costStreamerCheck = this.CostStreamer.Equals(other.CostStreamer);

            return Name == other.Name &&
                   Description == other.Description &&
                   Assumptions == other.Assumptions &&
                   costStreamerCheck;
        }
    }
}
