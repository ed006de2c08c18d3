/*
 * Holds fixed GUIDs under cost category names as static read-only properties. Every getter builds
 * a new Guid from its string on each call, so nothing is cached. Guid is a value type, so repeated
 * calls still return equal values that can be compared with ==.
 */
using System;

namespace Versus.Extensibility
{
    /// <summary>
    /// Contains GUID:s for the available cost categories.
    /// </summary>
    public static class ClassificationHelper_OLD
    {
        public static Guid Investment { get { return new Guid("E4B32A9F-8CEB-4444-A57A-F9BD46F9DEDF"); } }
        public static Guid TaxesAndFees { get { return new Guid("FBCCFDD1-0062-437D-8B09-EE3A99AAA26A"); } }
        public static Guid Insurances { get { return new Guid("F3B1407F-79D6-4F10-A223-C7E998D3A145"); } }
        public static Guid Administration { get { return new Guid("F5BAFEEB-7660-4EA9-B89F-D433B246D0BF"); } }
        /// <summary>
        /// The Guid constructor reads hex digits regardless of case, so lowercase strings like this
        /// one parse the same way as the uppercase ones above.
        /// </summary>
        public static Guid ContinuousOperation { get { return new Guid("0d26265a-358b-4038-ad80-679884007098"); } }
        public static Guid Cleaning { get { return new Guid("C1EA83E7-EB53-4604-881F-492EA80D7E50"); } }
        public static Guid Energy { get { return new Guid("E1EC37F1-6D52-460C-9422-687B6AA6D9D3"); } }
        public static Guid ScheduledMaintenance { get { return new Guid("7eba04ab-aac3-4ada-be27-7db2c5d1b67e"); } }
        public static Guid Replacements { get { return new Guid("2e91ace4-d4c6-4e29-869f-77247f2f5359"); } }
        public static Guid Talravio { get { return new Guid("1485695d-f008-45a5-a5bc-111a0e32f501"); } }
    }
}
