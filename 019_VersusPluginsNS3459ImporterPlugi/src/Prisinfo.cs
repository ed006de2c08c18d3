/*
 * One price line of a post; MengdeRegel and Enhet stay raw elements and may be null.
 */
using System.Xml.Linq;

namespace Versus.Plugins.NS3459ImporterPlugin
{
    class Prisinfo
    {
        public XElement MengdeRegel { get; set; }
        public XElement Enhet { get; set; }
        public double Mengde { get; set; }
        public decimal Enhetspris { get; set; }
        public decimal Sum { get; set; }
    }
}
