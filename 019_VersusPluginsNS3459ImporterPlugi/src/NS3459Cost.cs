/*
 * One parsed post: its ID, the chapter code and name it is grouped under, and its price lines.
 */
using System.Collections.Generic;

namespace Versus.Plugins.NS3459ImporterPlugin
{
    class NS3459Cost
    {
        public string ID { get; set; }
        public string Level1 { get; set; }
        public string Level1Name { get; set; }
        public List<Prisinfo> Prisinfo { get; set; }
    }
}
