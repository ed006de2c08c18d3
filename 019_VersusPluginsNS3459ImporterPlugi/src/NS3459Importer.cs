/*
 * Reads an NS 3459 XML price file and reduces it to one cost total per top-level chapter code.
 * Load reads the whole file into an XDocument and takes the Pristilbud section if one exists,
 * otherwise Prosjektdata. It turns each Post there into an NS3459Cost carrying a chapter code, a
 * chapter name and its Prisinfo lines. It then groups those costs by code and sums unit price
 * times quantity per group. Every element lookup uses the namespace taken from the root's xmlns
 * attribute.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Globalization;

namespace Versus.Plugins.NS3459ImporterPlugin
{
    class NS3459Importer
    {
        /// <summary>
        /// Builds a fresh list on each call; an unreadable file, a missing required element or an
        /// unparsable number throws out of this method.
        /// </summary>
        public IEnumerable<NS3459ChapterCost> Load(string filename)
        {
            List<NS3459ChapterCost> costSummaries = new List<NS3459ChapterCost>();

            // Load the document
            XmlReaderSettings settings = new XmlReaderSettings() { DtdProcessing = DtdProcessing.Parse, XmlResolver = null, IgnoreWhitespace = true };
            XDocument document;
            // A null XmlResolver means DTDs are parsed but no external DTD or entity is fetched,
            // and IgnoreWhitespace drops whitespace-only text. The reader is disposed once the
            // whole file is in memory.
            using (XmlReader reader = XmlReader.Create(filename, settings))
                document = XDocument.Load(reader);

            // Read all supported data

            // Determine what kind of document we have ("pristilbud" or "prosjektdata")
            string xmlns = document.Root.Attribute(XName.Get("xmlns")).Value;

            // The xmlns value read above is the root's default namespace; a root without that
            // attribute makes .Value throw, and elements outside that namespace are never matched
            // below.
            IEnumerable<XElement> dataElements = null;
            // If neither section exists, dataElements is empty, no posts are found and an empty
            // list is returned.
            if (document.Descendants(XName.Get("Pristilbud", xmlns)).Count() > 0)
            {
                dataElements = document.Descendants(XName.Get("Pristilbud", xmlns));
            }
            else
            {
                dataElements = document.Descendants(XName.Get("Prosjektdata", xmlns));
            }

            // Read all posts description
            IEnumerable<XElement> frasetninger = dataElements.Descendants(XName.Get("Post", xmlns));

            // Read coding scheme for multi-level codes
            XElement postnrplan = document.Descendants(XName.Get("Postnrplan", xmlns)).FirstOrDefault();
            // Postnrplan and PostnrdelKoder are optional; if either is missing, every chapter name
            // falls back to Ukjent below. Only the first Postnrplan is consulted.
            XElement postnrDelKoder = postnrplan != null ? postnrplan.Element(XName.Get("PostnrdelKoder", xmlns)) : null;

            // Read all multi-tier costs
            List<NS3459Cost> allCosts = new List<NS3459Cost>();
            // Only the posts of the chosen section are counted.
            foreach(var frasetning in frasetninger)
            {
                // Only the first Postnrdel of the first Postnrdeler is read and taken as the
                // chapter code.
                XElement postnrDeler = frasetning.Elements(XName.Get("Postnrdeler", xmlns)).FirstOrDefault();
                XElement level1 = postnrDeler != null ? postnrDeler.Elements(XName.Get("Postnrdel", xmlns)).FirstOrDefault() : null;
                // The name entry must match the post's first Postnrdel on both Type and Kode; a
                // compared element lacking Type or Kode makes .Value throw.
                XElement level1Description = level1 != null && postnrDelKoder != null ? postnrDelKoder.Elements(XName.Get("PostnrdelKode", xmlns)).FirstOrDefault(e => e.Element(XName.Get("Type", xmlns)).Value == level1.Element(XName.Get("Type", xmlns)).Value && e.Element(XName.Get("Kode", xmlns)).Value == level1.Element(XName.Get("Kode", xmlns)).Value) : null;

                string frasetningID = frasetning.Element(XName.Get("ID", xmlns)).Value;

                // Without Postnrdeler the code is the ID up to its first dot, so 05.12.3 gives 05
                // and 12 gives 12. Mengde is required on each Prisinfo, while a missing Enhetspris
                // or Sum becomes 0; numbers use the invariant culture, so the decimal separator
                // must be a dot.
                allCosts.Add(new NS3459Cost() { 
                    ID = frasetningID,
                    Level1 = level1 != null ? level1.Element(XName.Get("Kode", xmlns)).Value : (frasetningID.Contains(".") ? frasetningID.Substring(0, frasetningID.IndexOf(".")) : frasetningID),
                    Level1Name = postnrplan != null && level1Description != null ? level1Description.Element(XName.Get("Navn", xmlns)).Value : "Ukjent",
                    Prisinfo = frasetning.Descendants(XName.Get("Prisinfo", xmlns)).Select(m => new Prisinfo () { 
                        MengdeRegel = m.Element(XName.Get("MengdeRegel", xmlns)), 
                        Enhet = m.Element(XName.Get("Enhet", xmlns)),
                        Mengde = Convert.ToDouble(m.Element(XName.Get("Mengde", xmlns)).Value, System.Globalization.CultureInfo.InvariantCulture),
                        Enhetspris = m.Element(XName.Get("Enhetspris", xmlns)) != null ? Convert.ToDecimal(m.Element(XName.Get("Enhetspris", xmlns)).Value, System.Globalization.CultureInfo.InvariantCulture) : 0,
                        Sum = m.Element(XName.Get("Sum", xmlns)) != null ? Convert.ToDecimal(m.Element(XName.Get("Sum", xmlns)).Value, System.Globalization.CultureInfo.InvariantCulture) : 0,
                    }).ToList()
                });
            }

            // Create non-grouped costs

            foreach(var group in allCosts.GroupBy(i => i.Level1).OrderBy(i => i.Key))
            {
                decimal sum = Math.Round(group.Sum(k => k.Prisinfo.Sum(p => p.Enhetspris * (decimal)p.Mengde)), 2);

                // Groups come sorted by code as strings, so 05 precedes 12. The name is taken from
                // the first post of the group in file order.
                costSummaries.Add(new NS3459ChapterCost(group.Key, /*description*/group.First().Level1Name, /*sum*/sum));
            }

            return costSummaries;
        }

        private string GetChapterNameFromID(string chapterID)
        {
            switch (chapterID)
            {
                case "00":
                    return "Generelle forutsetninger";
                case "01":
                    return "Rigging og drift av byggeplass, forsikringer og sikkerhetsstillelse for byggeoppdrag";
                case "02":
                    return "Andre felleskostnader";
                case "03":
                    return "Graving, sprengning";
                case "04":
                    return "Spunting og peling";
                case "05":
                    return "Betongarbeider";
                case "06":
                    return "Betongkonstruksjoner, Prefabrikkerte";
                case "07":
                    return "Stålkonstruksjoner";
                case "08":
                    return "Bærende konstruksjoner, andre materialer, prefabrikerte";
                case "09":
                    return "Murerarbeid";
                case "10":
                    return "Flisarbeid";
                case "11":
                    return "Natursteinsarbeid";
                case "12":
                    return "Tømrerarbeid";
                case "13":
                    return "Snekkerarbeid";
                case "14":
                    return "Vinduer";
                case "15":
                    return "Dører";
                case "16":
                    return "Låser og beslag";
                case "17":
                    return "Tekkearbeid";
                case "18":
                    return "Blikkenslagerarbeid";
                case "19":
                    return "Metallarbeid";
                case "20":
                    return "Glassarbeid";
                case "21":
                    return "Malerarbeider";
                case "22":
                    return "Byggtapetsering";
                case "23":
                    return "Himlingsarbeid";
                case "24":
                    return "Fast bygginnredning";
                case "25":
                    return "Bygningsmessige arbeider for VVS-installasjoner";
                case "26":
                    return "Bygningsmessige arbeider for elektroinstallasjoner";
                case "27":
                    return "Bygningsmessige arbeider for andre tekniske installasjoner";
                case "28":
                    return "Riving ved ombygging og rehabilitering";
                case "29":
                    return "Diverse bygningsmessig arbeid";
                case "31":
                    return "Rørleggerarbeid";
                case "32":
                    return "Ventilasjonsarbeid";
                case "41":
                    return "Installasjoner for høyspenning";
                case "42":
                    return "Installasjoner for lavspenning";
                case "51":
                    return "Installasjoner for telekommunikasjon og data";
                case "52":
                    return "Installasjoner for alarm og signal";
                case "53":
                    return "Installasjoner for Bygningsautomatisering";
                case "61":
                    return "Transportanlegg";
                case "62":
                    return "Elkraftaggregater";
                case "63":
                    return "Andre tekniske installasjoner";
                case "71":
                    return "Anleggsgartnerarbeider";
                case "72":
                    return "Anleggsarbeider på tomt";
                case "91":
                    return "Inventar";
                case "92":
                    return "Riving for klargjøring av tomt";
                case "99":
                    return "Diverse";
                default:
                    return "(Ukjent NS3459 kapittel)";
            }
        }
    }
}
