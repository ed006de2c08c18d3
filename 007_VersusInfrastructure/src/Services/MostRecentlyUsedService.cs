/*
 * Keeps a list of recently used files ordered newest first and saves it to or loads it from XML.
 * Every insertion, including each imported entry, goes through Add. Add either refreshes the
 * timestamp of an entry with the same file name or adds a new one only if the file exists on disk,
 * then re-sorts with the nested comparer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.IO;

namespace Versus.Infrastructure.Services
{
    public class MostRecentlyUsedService : IMostRecentlyUsedService
    {
        /// <summary>
        /// Orders entries by LastUsed descending, so the newest comes first; entries equal by file
        /// name compare as 0.
        /// </summary>
        private class MruEntryComparer : IComparer<MostRecentlyUsedEntry> 
        {
            public int Compare(MostRecentlyUsedEntry x, MostRecentlyUsedEntry y)
            {
                if (x.Equals(y))
                    return 0;

                if (x.LastUsed > y.LastUsed)
                    return -1;

                return 1;
            }
        }

        private List<MostRecentlyUsedEntry> _entries = new List<MostRecentlyUsedEntry>();

        private MruEntryComparer _comparer = new MruEntryComparer();

        public MostRecentlyUsedService()
        {
        }

        /// <summary>
        /// The given list is kept by reference, so Add and Sort change the caller's list as well.
        /// </summary>
        public MostRecentlyUsedService(List<MostRecentlyUsedEntry> entries)
        {
            _entries = entries;
        }

        #region IMostRecentlyUsedService Members

        public void Add(MostRecentlyUsedEntry entry)
        {
            // A match on file name updates the stored entry in place rather than adding a second
            // one. Returning right after Sort keeps the loop from continuing over a reordered
            // list.
            foreach(var item in _entries)
            {
                if (item.FileName.Equals(entry.FileName))
                {
                    item.LastUsed = entry.LastUsed;
                    _entries.Sort(_comparer);
                    return;
                }
            }

            if (!_entries.Contains(entry) && File.Exists(entry.FileName))
            { 
                _entries.Add(entry);
                _entries.Sort(_comparer);
            }
        }

        #endregion

        /// <summary>
        /// Returns the live list rather than a copy, so callers see every later Add.
        /// </summary>
        public List<MostRecentlyUsedEntry> Entries
        { 
            get { return _entries; }
        }

        public XElement ExportToXML()
        {
            XElement mruElement = new XElement("MruList");

            foreach (var entry in _entries)
            {
                XElement entryElement = new XElement("Entry");

                entryElement.Add(new XElement("FileName", entry.FileName));
                // LastUsed is written in the current culture's default format, which ImportFromXML
                // reads back with DateTime.Parse.
                entryElement.Add(new XElement("LastUsed", entry.LastUsed.ToString()));

                mruElement.Add(entryElement);
            }

            return mruElement;
        }

        public void ImportFromXML(XElement mruElement)
        {            
            // Descendants matches Entry elements at any depth. A missing FileName or LastUsed
            // element, or an unparsable date, throws and leaves the entries read before it already
            // added.
            IEnumerable<XElement> elements = mruElement.Descendants("Entry");

            foreach (var entryElement in elements)
            {
                string fileName = entryElement.Element("FileName").Value;
                DateTime lastUsed = DateTime.Parse(entryElement.Element("LastUsed").Value);

                MostRecentlyUsedEntry newEntry = new MostRecentlyUsedEntry(fileName, lastUsed);

                Add(newEntry);
            }
        }
   }
}
