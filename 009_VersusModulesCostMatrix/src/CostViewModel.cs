using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Versus.Infrastructure;
using Versus.Infrastructure.Models;
using Versus.Infrastructure.Services;
 
namespace Versus.Modules.CostMatrix
{
	/// <summary>
	/// This class contains all the required properties for a single cost.
	/// </summary>
	public class CostViewModel {
		/// <summary>
		/// Stored only to compute NetPresentValue on each read; nothing here caches the result.
		/// </summary>
		private INetPresentValueService _netPresenteValueService;
		private ICurrencyFormatterService _currencyFormatterService;
		private Alternative _alternative;
		private Cost _cost;

		/// <summary>
		/// Initializes a new instance of CostViewModel.
		/// </summary>
		/// <param name="netPresentValueService"></param>
		/// <param name="currencyFormatterService"></param> 
		/// <param name="alternative"></param> 
		/// <param name="cost"></param> 
		/// <param name="editCostCommand"></param> 
		/// <param name="deleteCostCommand"></param> 
		/// <param name="studyPeriod"></param> 
		/// <param name="sparklineType"></param> 
		public CostViewModel(INetPresentValueService netPresentValueService, ICurrencyFormatterService currencyFormatterService, 
			Alternative alternative, Cost cost, ICommand editCostCommand, ICommand deleteCostCommand,
			StudyPeriod studyPeriod, SparklineType sparklineType)
		{
			_netPresenteValueService = netPresentValueService;
			_currencyFormatterService = currencyFormatterService;
			// The alternative supplies the discount rate, so a change to its rate shows up on the
			// next read of NetPresentValue.
			_alternative = alternative;
			_cost = cost;
			EditCostCommand = editCostCommand;
			StudyPeriod = studyPeriod;
			SparklineType = sparklineType;
			DeleteCostCommand = deleteCostCommand;
		}

		/// <summary>
		/// Gets the command to edit the cost.
		/// </summary>
		public ICommand EditCostCommand { get; private set; }
		/// <summary>
		/// Gets the command to delete the cost.
		/// </summary>
		public ICommand DeleteCostCommand { get; private set; }

		/// <summary>
		/// Gets the cost that this CostViewModel displays.
		/// </summary>
		public Cost Cost {
			get {
				return _cost;
			}
		}
		
		/// <summary>
		/// Gets the name of the cost.
		/// </summary>
		public string Name { 
			get {
				return _cost.Name;
			} 
		}
		
		/// <summary>
		/// Gets the description of the cost.
		/// </summary>
		public string Description {
			get {
				return _cost.Description;
			}
		}
		
		/// <summary>
		/// Gets the cost streamer of the cost.
		/// </summary>
		public ICostStreamer CostStreamer {
			get {
				return _cost.CostStreamer;
			}
		}

		/// <summary>
		/// Gets the study period.
		/// </summary>
		public StudyPeriod StudyPeriod { get; private set; }
		/// <summary>
		/// Gets a SparklineType.
		/// </summary>
		public SparklineType SparklineType { get; set; }

		/// <summary>
		/// Gets the net present value of this cost.
		/// </summary>
		public decimal NetPresentValue {
			get {
				// Computed fresh on every get, so the value follows edits to the cost or to the
				// alternative's discount rate without any change notification from this class.
				return _netPresenteValueService.GetNPV(_cost, _alternative.DiscountRate);
			}
		}

		/// <summary>
		/// Gets the net present value, formatted in the currency format of the application.
		/// </summary>
		public string FormattedNetPresentValue {
			get {
				// Goes through NetPresentValue, so every read recomputes the value and then
				// formats it with the formatter's current currency format.
				return _currencyFormatterService.FormatToString(NetPresentValue, _currencyFormatterService.CurrentCurrencyFormatInfo);
			}
		}
	}
}
