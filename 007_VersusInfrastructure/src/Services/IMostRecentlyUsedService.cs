/*
 * Keeps most recently used entries, adds to them, and writes them to or reads them from an XML
 * element.
 */
using System.Collections.Generic;
using System.Xml.Linq;

namespace Versus.Infrastructure.Services
{
    public interface IMostRecentlyUsedService
    {
        void Add(MostRecentlyUsedEntry entry);

        List<MostRecentlyUsedEntry> Entries { get; }

        XElement ExportToXML();

        void ImportFromXML(XElement mruElement);
    }
}
