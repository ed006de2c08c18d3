/*
 * Shows one cost category's formatted amount for one alternative as a right-aligned text cell. The
 * text is bold for non-leaf categories and coloured by how the amount compares with the baseline
 * alternative. The constructor takes every service and command up front. SetCostText asks the
 * baseline service for both the text and a comparison result, and it runs again whenever the
 * category is replaced, its net present value changes or a cost is added. The right-click menu is
 * rebuilt each time it opens. Leaf cells offer view-mode switching and cost adding, with the cell
 * as the command parameter. Other cells offer expanding, with the category as the parameter.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Versus.Infrastructure;
using Versus.Infrastructure.Models;
using Versus.Infrastructure.Services;

namespace Versus.Modules.CostMatrix
{
    public class BudgetEntryView : Border
    {
        /// <summary>
        /// Assigned only in the constructor, from the initial category's name: a name longer than
        /// five characters gives true.
        /// </summary>
        public static readonly DependencyProperty IsPistasjProperty =
            DependencyProperty.Register("IsPistasj", typeof(bool), typeof(BudgetEntryView), new UIPropertyMetadata(false));
    
        public static readonly DependencyProperty IsCostCategorySelectedProperty =
            DependencyProperty.Register("IsCostCategorySelected", typeof(bool), typeof(BudgetEntryView), new UIPropertyMetadata(false));


        private CostCategory _costCategory;
        private INetPresentValueService _npvService;
        private ICurrencyFormatterService _currencyFormatter;
        private IGraphicalUserInterfaceService _guiService;
        private IBaselineAlternativeService _baselineAlternativeService;
        private Alternative Alternative { get; set; }
        private bool _isLeaf;
        /// <summary>
        /// Setting a different category re-renders the text and colour at once. Assigning the same
        /// reference again does nothing.
        /// </summary>
        public CostCategory CostCategory
        {
            get { return _costCategory; }
            set
            {
                if (_costCategory != value)
                {
                    _costCategory = value;
                    SetCostText();
                }
            }
        }
        public bool IsLeaf
        {
            get { return _isLeaf; }
        }
        
        /// <summary>
        /// The Border's only child. It must exist before any call to SetCostText, which writes its
        /// text and foreground.
        /// </summary>
        private TextBlock _costTextBlock;

        private ICommand AddCostCommand { get; set; }

        private ICommand ExpandCollapseCostCategoryCommand { get; set; }

        private ICommand ChangeViewModeCommand { get; set; }

        /// <summary>
        /// The baseline service returns the text and also reports, through the out parameter, how
        /// this alternative's cost compares with the baseline. The foreground follows from that:
        /// COST_LOWER gives a dark green, COST_HIGHER_OR_EQUAL gives a dark red, and any other
        /// result gives black. New brushes are built on every call.
        /// </summary>
        private void SetCostText()
        {
            BaselineComparison comparison;
            _costTextBlock.Text = _baselineAlternativeService.FormatToString(Alternative, _costCategory, _npvService, _currencyFormatter, out comparison);
            // One intensity feeds the green channel of the lower-cost brush and the red channel of
            // the higher-cost brush, so both colours are equally dark.
            byte BASELINE = 0x66; 
            Brush costlower = new SolidColorBrush(Color.FromRgb(0, BASELINE, 0));
            Brush costhigher = new SolidColorBrush(Color.FromRgb(BASELINE,0,  0));
            if (comparison == BaselineComparison.COST_LOWER)
            {
                _costTextBlock.Foreground = costlower;
            }
            else if (comparison == BaselineComparison.COST_HIGHER_OR_EQUAL)
            {
                _costTextBlock.Foreground = costhigher;
            }
            else
            {
                _costTextBlock.Foreground = Brushes.Black;
            }
        }

        /// <summary>
        /// The category goes straight into the field rather than through the CostCategory setter.
        /// The setter would call SetCostText before the text block exists. Instead, the text is
        /// rendered once, explicitly, after the block becomes the Border's child.
        /// </summary>
        public BudgetEntryView(Alternative alternative, CostCategory costCategory, bool isLeaf, INetPresentValueService npvService, ICurrencyFormatterService currencyFormatter,
            IBaselineAlternativeService baselineAlternativeService, IGraphicalUserInterfaceService guiService, ICommand addCostCommand, ICommand expandCollapseCostCategoryCommand, ICommand changeViewModeCommand)
        {
            Alternative = alternative;
            _costCategory = costCategory;
            _isLeaf = isLeaf;
            _npvService = npvService;
            _currencyFormatter = currencyFormatter;
            _baselineAlternativeService = baselineAlternativeService;
            _guiService = guiService;
            AddCostCommand = addCostCommand;
            ExpandCollapseCostCategoryCommand = expandCollapseCostCategoryCommand;
            ChangeViewModeCommand = changeViewModeCommand;
            _costTextBlock = new TextBlock();
            _costTextBlock.TextAlignment = TextAlignment.Right;
            _costTextBlock.Margin = new Thickness(0,0,8,0);
            if(!_isLeaf)
            {
                _costTextBlock.FontWeight = FontWeights.Bold;
            }
            Child = _costTextBlock;
            SetCostText();
            _costTextBlock.ToolTip = _costCategory.Name;
            // An empty menu is attached here and is filled in only when it is about to open.
            ContextMenu = new ContextMenu();
            ContextMenuOpening += new ContextMenuEventHandler(BudgetEntryView_ContextMenuOpening);
            IsPistasj =  CostCategory.Name.Length > 5;
        }

        private void BudgetEntryView_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            SetupContextMenu();
        }
        /// <summary>
        /// Clears and refills the same menu on every opening, so the view-mode header matches the
        /// GUI service's current mode rather than the mode at construction time.
        /// </summary>
        private void SetupContextMenu()
        {
            ContextMenu menu = ContextMenu;
            menu.Items.Clear();
            if (IsLeaf)
            {
                // The header stays as this placeholder if the view mode is neither DETAILED nor
                // OVERVIEW.
                string changeViewModeHeader = "???";
                if (_guiService.ViewMode == ViewMode.DETAILED)
                {
                    changeViewModeHeader = "Vis Kostnadsdetaljer";
                }
                else if (_guiService.ViewMode == ViewMode.OVERVIEW)
                {
                    changeViewModeHeader = "Tilbake til Oversikt";
                }
                MenuItem changeViewModeItem = new MenuItem();
                changeViewModeItem.Header = changeViewModeHeader;
                changeViewModeItem.Command = ChangeViewModeCommand;
                // Both leaf commands receive this view itself as their parameter.
                changeViewModeItem.CommandParameter = this;
                menu.Items.Add(changeViewModeItem);

                Separator boxSeparator = new Separator();
                menu.Items.Add(boxSeparator);

                MenuItem addCostItem = new MenuItem();
                addCostItem.Header = "Legg til Kostnad";
                addCostItem.Command = AddCostCommand;
                addCostItem.CommandParameter = this;
                menu.Items.Add(addCostItem);
            }
            else
            {
                MenuItem expandItem = new MenuItem();
                expandItem.Header = "Ekspander";
                expandItem.Command = ExpandCollapseCostCategoryCommand;
                // Non-leaf cells pass the category, not the view, to the expand/collapse command.
                expandItem.CommandParameter = CostCategory;
                menu.Items.Add(expandItem);
            }
        }
        /// <summary>
        /// Recomputed from the current category on every read, so it follows later CostCategory
        /// changes.
        /// </summary>
        public bool IsTalravio
        {
            get { return CostCategory.Name.Length > 5; }
        }
        public bool IsPistasj
        {
            get { return (bool)GetValue(IsPistasjProperty); }
            set { SetValue(IsPistasjProperty,value); }
        }

        public bool IsCostCategorySelected
        {
            get { return (bool)GetValue(IsCostCategorySelectedProperty); }
            set { SetValue(IsCostCategorySelectedProperty, value); }
        }

        /// <summary>
        /// Only re-renders the text and colour; the category and alternative stay the same.
        /// </summary>
        internal void OnCostCategoryNetPresentValueChanged()
        {
            SetCostText();
        }

        /// <summary>
        /// Same refresh as for a net present value change.
        /// </summary>
        public void OnCostAdded()
        {
            SetCostText();
        }
    }
}
