/*
 * Shows the cost corrections available for one owner cost and lets the user pick at most one per
 * group. The constructor asks the lookup for the corrections for the owner's number, groups them
 * by group number and sorts each group by order. Each correction starts selected if the owner
 * already holds a selected correction with the same ID. A selection handler clears the other
 * entries in the same group, and the OK button hands every selected correction back to the owner
 * before closing with a true dialog result.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using WPF;

namespace Zenvoria.MaintenanceCost.Gui
{
	/// <summary>
	/// Interaction logic for CorrectionWindow.xaml
	/// </summary>
	public partial class CorrectionWindow : Window, INotifyPropertyChanged
	{
		public static readonly DependencyProperty LookupProperty = DependencyProperty.Register("Lookup", typeof(CostLookup), typeof(CorrectionWindow), new UIPropertyMetadata(null));
		public CostLookup Lookup
		{
			get { return (CostLookup)GetValue(LookupProperty); }
			set { SetValue(LookupProperty, value); }
		}

		private ICorrectionOwner _ownerCost = null;
		public ICorrectionOwner OwnerCost
		{
			get { return _ownerCost; }
			set
			{
				_ownerCost = value;

				SendPropertyChanged("OwnerCost");
				SendPropertyChanged("CostType");
			}
		}

		private ObservableCollection<CorrectionGroup> _groups = null;
		public ObservableCollection<CorrectionGroup> Groups
		{
			get { return _groups; }
			set { _groups = value; SendPropertyChanged("Groups"); }
		}

		private bool _isUpdating = false;
		public CorrectionWindow(CostLookup lookup, ICorrectionOwner ownerCost, bool useNewNS3454)
		{
			InitializeComponent();

			Lookup = lookup;
			OwnerCost = ownerCost;

			Groups = new ObservableCollection<CorrectionGroup>();
			foreach (IGrouping<int, CostCorrection> ccg in lookup.GetCostCorrections(ownerCost.Number, useNewNS3454).GroupBy(g => g.Group))
			{
				List<Correction> corrections = new List<Correction>();
				// The group keeps a reference to this list, so the corrections added in the loop
				// below show up in the group.
				CorrectionGroup cg = new CorrectionGroup(corrections, ccg.Key);

				foreach (CostCorrection cc in ccg.OrderBy(i => i.Order))
				{
					// SingleOrDefault throws if the owner holds two corrections with the same ID.
					Correction existing = ownerCost.Corrections.SingleOrDefault(c => c.ID == cc.ID);
					// IsSelected is nullable, and null counts as not selected.
					bool isSelected = existing != null && (existing.IsSelected ?? false);

					Correction corr = new Correction { ID = cc.ID, Group = cc.Group, Factor = cc.Factor, Description = cc.Description, Owner = ownerCost };
					// The selection is set before the handler is attached, so pre-selecting an
					// entry does not clear the others in its group.
					corr.SetSelection(isSelected);

					corr.PropertyChanged += new PropertyChangedEventHandler(corr_PropertyChanged);

					corrections.Add(corr);
				}

				Groups.Add(cg);
			}

			this.Loaded += new RoutedEventHandler(CorrectionWindow_Loaded);
		}

		private void CorrectionWindow_Loaded(object sender, RoutedEventArgs e)
		{
			try
			{
				// Any failure while setting the icon is ignored so that loading the window can go
				// on.
				UIHelper.SetStandardIcon(this);
			}
			catch
			{
			}
		}

		/// <summary>
		/// Keeps each group single-choice. The _isUpdating flag stops the handler from reacting to
		/// the deselections it makes itself.
		/// </summary>
		private void corr_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "IsSelected" && !_isUpdating)
			{
				_isUpdating = true;

				Correction selCorr = sender as Correction;

				// Group numbers come from GroupBy and are unique, so at most one group matches.
				var group = Groups.SingleOrDefault(g => g.Group == selCorr.Group);

				foreach (Correction corr in group.Corrections)
				{
					if (corr != selCorr)
						corr.SetSelection(false);
				}

				_isUpdating = false;
			}
		}

		#region INotifyPropertyChanged Members

		public event PropertyChangedEventHandler PropertyChanged;

		private void SendPropertyChanged(String name)
		{
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(name));
		}

		#endregion

		/// <summary>
		/// Passes true with each correction. A correction whose IsSelected is false or null is not
		/// passed to the owner.
		/// </summary>
		private void Button_Click(object sender, RoutedEventArgs e)
		{
			//add selected corrections to owner cost
			foreach (var group in Groups)
			{
				foreach (var corr in group.Corrections)
				{
					if (corr.IsSelected == true)
						OwnerCost.AddCostCorrection(corr, true);
				}
			}

			// Setting DialogResult to true makes ShowDialog return true to the caller.
			DialogResult = true;
			Close();
		}
	}

	/// <summary>
	/// Holds one group number and its corrections so that the window can bind to them.
	/// </summary>
	public class CorrectionGroup : INotifyPropertyChanged
	{
		private IEnumerable<Correction> _corrections;
		public IEnumerable<Correction> Corrections
		{
			get { return _corrections; }
			set { _corrections = value; SendPropertyChanged("Corrections"); }
		}

		public int Group { get; set; }

		public CorrectionGroup(IEnumerable<Correction> corrections, int group)
		{
			Corrections = corrections;
			Group = group;
		}

		#region INotifyPropertyChanged Members

		public event PropertyChangedEventHandler PropertyChanged;

		private void SendPropertyChanged(String name)
		{
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(name));
		}

		#endregion
	}
}
