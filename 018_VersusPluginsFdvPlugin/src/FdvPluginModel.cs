using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;

using Zenvoria.MaintenanceCost;

using Versus.Extensibility;

using System.Xml.Linq;

namespace Versus.Plugins.FdvPlugin
{
	public class FdvPluginModel : IVersusCostPluginCoreModel, INotifyPropertyChanged
	{
		#region "Plugin state variables"
		CostLookup _costLookup;
		BuildingCost _buildingCost = null;
		List<Cost> _checkedCosts = null;
		Dictionary<int, Guid> _classificationMap = null;

		VersusCostPluginCostAvailabilityInfo _costAvailabilityInfo;

		private bool _useNewNS3454 = true;

		#endregion

		public FdvPluginModel()
		{
			_costLookup = new CostLookup("ZenvoriaFdv09");
			UseStandardAsCostDescription = true;
			_checkedCosts = new List<Cost>();
			// Assigning through the property, not the field, builds the classification map, so
			// Costs can be read straight after construction.
			UseNewNS3454 = true;
		}

		public bool UseNewNS3454 {
			get {
				return _useNewNS3454;
			}
			set {
				_useNewNS3454 = value;
				// The map is rebuilt on every assignment because the same number means different
				// classifications in the two standards. For example, 32 is maintenance under 2013
				// but cleaning under the old one.
				InitClassificationMap();
				if (PropertyChanged != null)
					PropertyChanged(this, new PropertyChangedEventArgs("UseNewNS3454"));
			}
		}

		void InitClassificationMap()
		{
			_classificationMap = new Dictionary<int, Guid>();

			if (UseNewNS3454)
			{
				_classificationMap.Add(21, ClassificationHelper.N21_Skatter_og_avgifter);
				_classificationMap.Add(22, ClassificationHelper.N22_Forsikringer);
				_classificationMap.Add(23, ClassificationHelper.N23_Eiendomsledelse_og_administrasjon);
				_classificationMap.Add(31, ClassificationHelper.N31_Drift);
				_classificationMap.Add(32, ClassificationHelper.N32_Vedlikehold);
				_classificationMap.Add(33, ClassificationHelper.N33_Reparasjon_av_skader);
				_classificationMap.Add(41, ClassificationHelper.N41_Utskifting);
				_classificationMap.Add(51, ClassificationHelper.N51_Energi);
				_classificationMap.Add(52, ClassificationHelper.N52_Vann_og_avløp);
				_classificationMap.Add(53, ClassificationHelper.N53_Renovasjon);
				_classificationMap.Add(61, ClassificationHelper.N61_Regelmessig_renhold);
				_classificationMap.Add(62, ClassificationHelper.N62_Periodisk_renhold);
				_classificationMap.Add(63, ClassificationHelper.N63_Ekstraordinært_renhold);
				_classificationMap.Add(64, ClassificationHelper.N64_Rengjøringsrelaterte_oppgaver);
			}
			else
			{
				_classificationMap.Add(21, ClassificationHelper_OLD.TaxesAndFees);
				_classificationMap.Add(22, ClassificationHelper_OLD.Insurances);
				_classificationMap.Add(23, ClassificationHelper_OLD.Administration);
				_classificationMap.Add(31, ClassificationHelper_OLD.ContinuousOperation);
				_classificationMap.Add(32, ClassificationHelper_OLD.Cleaning);
				_classificationMap.Add(33, ClassificationHelper_OLD.Energy);
				_classificationMap.Add(41, ClassificationHelper_OLD.ScheduledMaintenance);
				_classificationMap.Add(42, ClassificationHelper_OLD.Replacements);
			}

		}

		public CostLookup CostLookup
		{
			get { return _costLookup; }
		}

		/// <summary>
		/// Indicates whether the plug-in should use the selected cost standard
		/// (if any). Low, Middle or High as the description of the cost
		/// when sending output to mCost.
		/// </summary>
		public bool UseStandardAsCostDescription {
			get; set;
		}

		internal BuildingCost BuildingCost {
			get { return _buildingCost; }
			set {
				_buildingCost = value;
			}
		}

		internal void CostsChanged(IEnumerable<Cost> checkedCosts)
		{
			// Copied into a list so later changes to the caller's sequence do not alter the
			// checked costs.
			_checkedCosts = checkedCosts.ToList();
		}

		/// <summary>
		/// SaveState() is called by mCost so the plug-in can persist its state. This
		/// means that the plug-in should save enough information in the returned element
		/// to be able to recreate the plug-in as it was when SaveState was called.
		/// </summary>
		/// <returns>The state of the current cost standard.</returns>
		public XElement SaveState()
		{
			// _buildingCost must have been set, through BuildingCost or LoadState, before this is
			// called. The flag decides whether the "NS3454Version" attribute that LoadState reads
			// is written.
			var state = new FdvPluginStateSaver().MakeSaveState(_buildingCost);
			if (UseNewNS3454)
				state.SetAttributeValue("NS3454Version", "2013");
			return state;
		}

		/// <summary>
		/// LoadState() is called by mCost once the plug-in has been loaded into versus. The
		/// plug-in should reinstantiate itself based on the content of the supplied element.
		/// </summary>
		/// <param name="state">The saved state of a cost standard.</param>
		public void LoadState(XElement state)
		{
			// A cost standard serialized using the new NS3454 carries an attribute
			// "NS3454Version" with value "2013".
			var usingNewNS3454 = state.Attribute("NS3454Version") != null && state.Attribute("NS3454Version").Value == "2013";

			UseNewNS3454 = usingNewNS3454;
			_buildingCost = _costLookup.GetBuildingCost(state, usingNewNS3454);
		}

		#region "Outbound communication from plugin to mCost"
		/// <summary>
		/// This event is raised when the cost availability is set.
		/// </summary>
		public event VersusCostPluginCostAvailabilityChangedEventHandler CostAvailabilityChanged;

		/// <summary>
		/// Set this property when the cost availability changes.
		/// </summary>
		public Versus.Extensibility.VersusCostPluginCostAvailabilityInfo CostsAvailability
		{
			get { return _costAvailabilityInfo; }
			set { 
				_costAvailabilityInfo = value;
				// Raised on every assignment, even when the value is unchanged.
				if (CostAvailabilityChanged != null)
					CostAvailabilityChanged(this, _costAvailabilityInfo);
			}
		}

		/// <summary>
		/// Gets the checked costs with a positive total, ordered by number, as yearly
		/// continuous costs mapped to their classification.
		/// </summary>
		public IEnumerable<PluginCost> Costs
		{
			get
			{
				var costs = new List<PluginCost>();

				// Ordering by number keeps the output order stable whatever order the costs were
				// checked in.
				foreach (var currentCost in _checkedCosts.OrderBy(c => c.Number))
				{
					var value = currentCost.TotalCost;
					// Zero or negative totals produce no output cost.
					if (value > 0)
					{
						var assignment = new Versus.Infrastructure.Models.Cost();
						assignment.Name = currentCost.DisplayName;
						if (UseStandardAsCostDescription)
						{
							string description = string.Empty;
							// Any index outside 0 to 2 leaves the description empty.
							if (currentCost.SelectedIndex == 0)
								description = "Lav standard";
							else if (currentCost.SelectedIndex == 1)
								description = "Middels standard";
							else if (currentCost.SelectedIndex == 2)
								description = "Høy standard";
							assignment.Description = description;
						}
						// A continuous cost paid every year from year 1. For example, a total of
						// 1200 becomes 1200 in years 1, 2, 3 and onwards.
						var streamer = new Versus.Infrastructure.Models.ConstantAnnuityCostStreamer();
						streamer.Continuous = true;
						streamer.InstallmentValue = value;
						streamer.Interval = 1;
						streamer.StartYear = 1;
						assignment.CostStreamer = streamer;
						Guid classification;
						// Costs whose number has no entry in the current map are dropped without
						// notice. Under the old standard numbers 51 to 64 never match, and under
						// the 2013 standard 42 never matches.
						var foundMapping = _classificationMap.TryGetValue(currentCost.Number, out classification);
						if (foundMapping)
						{
							// Number and name are joined with no separator. For example, 31 and
							// "Drift" give "31Drift".
							var description = currentCost.Number.ToString() + currentCost.DisplayName;
							costs.Add(new PluginCost(classification, assignment, description));
						}
					}
				}
				return costs;
			}
		}
		#endregion

		#region INotifyPropertyChanged Members

		public event PropertyChangedEventHandler PropertyChanged;

		internal void RaisePropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}

		#endregion
	}
}
