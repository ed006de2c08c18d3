/*
 * Gathers the project data a report needs into one object and formats net present values for
 * printing. The constructor copies the project's fields, the cost breakdown structure and the
 * budget from the repository. It then builds the category checkbox tree and wraps each ranked
 * alternative with its display color. Both GetNetPresentValue overloads compute a value through
 * the NPV service and return it as a currency string using a shared format object.
 */
using Versus.Infrastructure.Models;
using System.Collections.Generic;
using System;
using Versus.Infrastructure.Services;
using Common.Gui;
using Versus.Infrastructure;

namespace Versus.Modules.ReportModule
{
    public class ReportViewModel
    {
        private INetPresentValueService _netPresentValueService;
        private ICurrencyFormatterService _currencyFormatter;
        private IGraphicalUserInterfaceService _guiService;
        /// <summary>
        /// Created once in the constructor and used by every formatting call.
        /// </summary>
        private CurrencyFormatInfo _currencyFormatInfo;
        private List<AlternativeViewModel> _alternativeViewModels;

        public String ProjectName { get; internal set; }
        public String ProjectDescription { get; internal set; }
        public StudyPeriod StudyPeriod { get; internal set; }
        public DiscountRate DiscountRate { get; internal set; }
        /// <summary>
        /// Alternatives keep the project's order, while AlternativeViewModels follow the ranking
        /// from the GUI service, so the two sequences can differ in order.
        /// </summary>
        public IEnumerable<Alternative> Alternatives { get; internal set; }
        public CostBreakdownStructure CostBreakdownStructure { get; internal set; }
        public Budget Budget { get; internal set; }
        public CostCategoryTreeViewModel CostCategoryTreeViewModel { get; internal set; }

        public IEnumerable<AlternativeViewModel> AlternativeViewModels
        {
            get { return _alternativeViewModels; }
        }

        public ReportViewModel(VersusRepository repository
            , INetPresentValueService netPresentValueService
            , IGraphicalUserInterfaceService guiService
            , ICurrencyFormatterService currencyFormatter)
        {
            // Property values are captured here, at construction. Replacing the repository's
            // project, structure or budget later does not update them.
            Project project = repository.Project;

            this.ProjectName = project.Name;
            this.ProjectDescription = project.Description;
            this.StudyPeriod = project.StudyPeriod;
            this.DiscountRate = project.DiscountRate;
            this.Alternatives = project.Alternatives;
            this.CostBreakdownStructure = repository.CostBreakdownStructure;
            this.Budget = repository.Budget;

            _netPresentValueService = netPresentValueService;
            _guiService = guiService;
            _currencyFormatter = currencyFormatter;
            _currencyFormatInfo = new CurrencyFormatInfo();

            this.CostCategoryTreeViewModel = new CostCategoryTreeViewModel(repository.CostBreakdownStructure);

            _alternativeViewModels = new List<AlternativeViewModel>();
            // Each wrapper pairs the alternative with the color the GUI service assigns to it, in
            // ranked order.
            foreach (Alternative alternative in _guiService.RankedAlternatives)
            {
                AlternativeViewModel alternativeViewModel = new AlternativeViewModel(alternative
                    , _guiService.GetAlternativeColor(alternative));

                _alternativeViewModels.Add(alternativeViewModel);
            }
        }

        public String GetNetPresentValue(Alternative alternative)
        {
            // The discount rate used is the alternative's own, not the project-level DiscountRate
            // property.
            decimal result = _netPresentValueService.GetNPV(alternative, alternative.DiscountRate);
            return _currencyFormatter.FormatToString(result, _currencyFormatInfo);
        }

        public String GetNetPresentValue(Alternative alternative, CostCategory costCategory)
        {
            // Works like the overload above but is limited to one cost category. The cost category
            // report calls it for each alternative row.
            decimal result = _netPresentValueService.GetNPV(costCategory, alternative, alternative.DiscountRate);
            return _currencyFormatter.FormatToString(result, _currencyFormatInfo);
        }
    }
}
