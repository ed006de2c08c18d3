/*
 * Holds one import result: a chapter code, its name and its rounded cost total, all set once in
 * the constructor.
 */
using Versus.Extensibility;

namespace Versus.Plugins.NS3459ImporterPlugin
{
    class NS3459ChapterCost
    {
        public string ChapterID { get; private set; }
        public string ChapterDescription { get; private set; }
        public decimal Sum { get; private set; }

        public NS3459ChapterCost(string id, string description, decimal sum)
        {
            ChapterID = id;
            ChapterDescription = description;
            Sum = sum;
        }
    }
}
