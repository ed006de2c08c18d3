/*
 * Reads and writes Versus XML files through versioned loader and saver classes, and converts a
 * cost breakdown file into a template. Save always uses the 1.0 saver, and LoadFile dispatches on
 * the root element's version attribute. TempConversion parses the nested CostCategory elements
 * into a fresh CostBreakdownStructure and classification service. It then writes them back out as
 * a version 1.0 template document and lets the user choose where to save it. No state is kept
 * between calls, because each method creates its own loader, model and service.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Xml.Linq;
using Unity;
using Unity.Lifetime;
using Microsoft.Win32;
using Versus.Infrastructure.Models;
using Versus.Infrastructure.Services;
using System.Linq;

namespace Versus.Infrastructure
{
    public class XmlFileSerializer
    {
        public void Save(string fileName, IUnityContainer container)
        {
            var fileSaver = new VersusXmlFileSaver_version_1_0();
            fileSaver.Save(fileName, container);
        }

        public LoadResult LoadFile(string fileName, IUnityContainer container)
        {
            XDocument xDocument;
            // XDocument.Load throws on a missing file or malformed XML, and nothing here catches
            // it, so the exception reaches the caller.
            xDocument = XDocument.Load(fileName);

            // If the root is not named Versus or has no version attribute, this chain throws a
            // NullReferenceException instead of returning a failed LoadResult.
            string version = xDocument.Element("Versus").Attribute("version").Value;
            // The version checks below compare the raw string, so "1.10", "1.0 " or a
            // non-numeric version fall through to the rejection message.

            if (version == "1.0")
            {
                var fileLoader = new VersusXmlFileLoader_version_1_0();
                fileLoader.Load(fileName, container);

                return new LoadResult();
            }
            // Files marked 1.1 are read with the same 1.0 loader, so this branch behaves exactly
            // like the one above.
            if (version == "1.1")
            {
                var fileLoader = new VersusXmlFileLoader_version_1_0();
                fileLoader.Load(fileName, container);

                return new LoadResult();
            }


            // For any other version, no loader runs and the container is left unchanged. The
            // caller gets a LoadResult carrying a message with the version string appended, and
            // false.
            return new LoadResult("Kan ikke laste versjon " + version + " filer. Oppdater Versus.", false);
        }

        public void LoadTemplate(string templateFileName, IUnityContainer container)
        {
            // No version check is made here; the template is always handed to the 1.0 loader.
            var fileLoader = new VersusXmlFileLoader_version_1_0();
            fileLoader.LoadTemplateWithEmptyProject(templateFileName, container);
        }

        public void TempConversion(string fileName)
        {
            var cbs = new CostBreakdownStructure();
            var service = new CostCategoryClassificationService();

            XDocument xDocument;
            xDocument = XDocument.Load(fileName);

            // First throws InvalidOperationException if the document has no CostBreakdownStructure
            // element.
            XElement cbsElement = xDocument.Descendants("CostBreakdownStructure").First();

            // looping through all main cost categories
            var mainCostCategories = cbsElement.Descendants("CostCategory").Where(costCategory => costCategory.Parent.Name == "CostBreakdownStructure");
            // Only categories whose direct parent is CostBreakdownStructure start a recursion.
            // Descendants also returns nested categories, and those are loaded through their
            // parents, so without the filter they would be added twice.
            foreach (XElement category in mainCostCategories)
                TempLoadCostCategoriesRecursively(category, null, cbs, service);

            var xCbs = new XElement("CostBreakdownStructure");
            foreach (CostCategory category in cbs.MainCostCategories)
                TempWriteCostCategoryRecursively(category, cbs, xCbs);

            // Classifications are not written inline in the category tree. They go into a separate
            // CostCategoryClassificationService element, linked to categories by GuidID.
            var xDocumentConverted = new XDocument(
                new XDeclaration("1.0", "utf-8", "yes"),
                new XComment("Qualeria Versus Template"),
                new XElement("Versus",
                    new XAttribute("version", "1.0"),
                    new XElement("Template",
                        new XElement("Source", "NS3454"),
                        new XElement("Description", "This template is based upon the Norwegian Standard 3454."),
                        xCbs,
                        TempWriteCostClassificationService(cbs, service))));


            var dialog = new SaveFileDialog();
            dialog.Reset();
            // The dialog starts in the ExampleFiles folder next to the executing assembly.
            dialog.InitialDirectory = GetDirectoryForReal("ExampleFiles");
            dialog.DefaultExt = ".xml";
            dialog.Filter = "Versus xml files (.xml)|*.xml";
            bool? dialogResult = dialog.ShowDialog();
            // ShowDialog returns a nullable bool, and only true saves. On cancel or null, the
            // converted document is discarded.
            if (dialogResult != false && dialogResult != null)
            {
                string saveFileName = dialog.FileName;
                xDocumentConverted.Save(saveFileName);
            }
        }

        private void TempLoadCostCategoriesRecursively(XElement costCategoryElement, CostCategory parentCostCategory,
                                                       CostBreakdownStructure cbs,
                                                       ICostCategoryClassificationService service)
        {
            // Name and Description are required. If either element is missing, Value is read on
            // null and throws.
            string name = costCategoryElement.Element("Name").Value;
            string description = costCategoryElement.Element("Description").Value;

            var costCategory = new CostCategory();
            // A null parent marks a main category. The category is registered in the structure
            // before its name and id are set.
            if (parentCostCategory == null)
                cbs.AddMainCostCategory(costCategory);
            else
                cbs.AddSubCostCategory(costCategory, parentCostCategory);

            costCategory.Name = name;
            costCategory.Description = description;

            // An existing GuidID is kept, so ids survive conversion. Without one, a new random
            // Guid is assigned on each run, and a malformed value makes the Guid constructor throw
            // FormatException.
            Guid guid = Guid.NewGuid();
            XElement guidIdElement = costCategoryElement.Element("GuidID");
            if (guidIdElement != null)
                guid = new Guid(guidIdElement.Value);
            costCategory.GuidID = guid;

            XElement classificationElement = costCategoryElement.Element("Classification");
            if (classificationElement != null)
            {
                Guid classificationId = Guid.NewGuid();
                // ClassificationID takes precedence over Guid. If neither element exists, the
                // classification gets a new random id.
                if (classificationElement.Element("ClassificationID") != null)
                    classificationId = new Guid(classificationElement.Element("ClassificationID").Value);
                else if (classificationElement.Element("Guid") != null)
                    classificationId = new Guid(classificationElement.Element("Guid").Value);


                // Description and Source are optional and default to empty strings.
                string descriptionDescription = classificationElement.Element("Description") == null ? string.Empty : classificationElement.Element("Description").Value;
                string source = classificationElement.Element("Source") == null ? string.Empty : classificationElement.Element("Source").Value;

                var classification = new CostCategoryClassification(classificationId)
                                         {Description = descriptionDescription, Source = source};
                service.MapCostCategoryToCostCategoryClassification(costCategory, classification);
            }

            // Load all sub costCategories
            if (costCategoryElement.Element("SubCostCategories") != null)
            {
                // Children are read from SubCostCategories, or from SubCategories only when
                // SubCostCategories is absent. If both exist, the SubCategories children are never
                // loaded.
                XElement subElement = costCategoryElement.Element("SubCostCategories");
                IEnumerable<XElement> subCostElements = subElement.Elements("CostCategory").Select(
                    sub => sub);
                foreach (XElement sub in subCostElements)
                    TempLoadCostCategoriesRecursively(sub, costCategory, cbs, service);
            }
            else if (costCategoryElement.Element("SubCategories") != null)
            {
                
                XElement subElement = costCategoryElement.Element("SubCategories");
                IEnumerable<XElement> subCostElements = subElement.Elements("CostCategory").Select(
                    sub => sub);
                foreach (XElement sub in subCostElements)
                    TempLoadCostCategoriesRecursively(sub, costCategory, cbs, service);
            }
        }

        /// <summary>
        /// Depth-first writer: each category's subtree is fully built before the category is
        /// appended to its parent element.
        /// </summary>
        private void TempWriteCostCategoryRecursively(CostCategory currentCostCategory,
                                                        CostBreakdownStructure cbs, XElement parentElement)
        {
            // write the cost category
            var xCostCategory = new XElement("CostCategory", new XElement("Name", currentCostCategory.Name),
                                                new XElement("Description", currentCostCategory.Description),
                                                new XElement("GuidID", currentCostCategory.GuidID.ToString()));

            // A SubCostCategories element is emitted only when the category has at least one
            // adjacent sub category, so leaf categories get no empty container.
            if (cbs.GetAdjacentSubCategories(currentCostCategory).Count() > 0)
            {
                var xSubCostCategories = new XElement("SubCostCategories");
                foreach (CostCategory subCostCategory in cbs.GetAdjacentSubCategories(currentCostCategory))
                    TempWriteCostCategoryRecursively(subCostCategory, cbs, xSubCostCategories);
                xCostCategory.Add(xSubCostCategories);
            }
            parentElement.Add(xCostCategory);
        }

        /// <summary>
        /// Produces one Classification element for each category in cbs.CostCategories that the
        /// service maps to a classification. Categories without a mapping are skipped.
        /// </summary>
        private XElement TempWriteCostClassificationService(CostBreakdownStructure cbs, ICostCategoryClassificationService service)
        {
            var xClassifications = new XElement("CostCategoryClassificationService");
            CostCategoryClassification classification;
            foreach (CostCategory costCategory in cbs.CostCategories)
            {
                classification = service.GetCostCategoryClassification(costCategory);
                if (classification != null)
                {
                    // CostCategoryGuidID must equal the GuidID written in the category tree,
                    // because that id is the only link between a classification and its category.
                    var xClassification = new XElement("Classification",
                                                        new XElement("CostCategoryGuidID", costCategory.GuidID),
                                                        new XElement("ClassificationID", classification.ClassificationID),
                                                        new XElement("Description", classification.Description),
                                                        new XElement("Source", classification.Source));
                    xClassifications.Add(xClassification);
                }
            }
            return xClassifications;
        }

        private string GetDirectoryForReal(string folder)
        {
            // The path comes from the assembly's location on disk, not from the current working
            // directory.
            string filePath = Assembly.GetExecutingAssembly().Location;
            return Path.Combine(Path.GetDirectoryName(filePath), folder);
        }
    }
}
