/*
 * Hosts a wizard as a user control that takes its page source as XAML content and passes its
 * access rights down to those pages. The WizardManager, HistoryVisibility and
 * ShowStandardBackGround dependency properties hold the bindable state. When Access changes,
 * OnAccessChanged copies it onto each available page that is itself an access-right control.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace WPF.Wizard
{
	[System.Windows.Markup.ContentProperty("WizardManager")]
	public partial class WizardHouse : StandardAccessRightBaseUserControl
	{
		/// <summary>
		/// Null until a manager is assigned. OnAccessChanged skips the pages while it is null.
		/// </summary>
		public static readonly DependencyProperty WizardManagerProperty =
			DependencyProperty.Register("WizardManager", typeof (IWizardManagerAvailablePages), typeof (WizardHouse), new UIPropertyMetadata(null));

		public IWizardManagerAvailablePages WizardManager
		{
			get { return (IWizardManagerAvailablePages) GetValue(WizardManagerProperty); }
			set { SetValue(WizardManagerProperty, value); }
		}

		public static readonly DependencyProperty HistoryVisibilityProperty =
			DependencyProperty.Register("HistoryVisibility", typeof (Visibility), typeof (WizardHouse), new UIPropertyMetadata(Visibility.Visible));

		public Visibility HistoryVisibility
		{
			get { return (Visibility) GetValue(HistoryVisibilityProperty); }
			set { SetValue(HistoryVisibilityProperty, value); }
		}

		public static readonly DependencyProperty ShowStandardBackGroundProperty =
		DependencyProperty.Register("ShowStandardBackGround", typeof(bool), typeof(WizardHouse), new UIPropertyMetadata(false));

		public bool ShowStandardBackGround
		{
			get { return (bool)GetValue(ShowStandardBackGroundProperty); }
			set { SetValue(ShowStandardBackGroundProperty, value); }
		}

		public WizardHouse()
		{
			InitializeComponent();

			// Overrides the registered default of false, so a new instance shows the standard
			// background unless markup sets it otherwise.
			ShowStandardBackGround = true;
		}

		[Obsolete]
		private void ListBox_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
		{
			dynamic selectedItem = _historyListBox.SelectedItem;

			// Picking a history entry makes it the manager's active page; the selection is then
			// cleared so the same entry can be picked again later.
			if(selectedItem != null)
			{
				((dynamic) _wizardHouse.WizardManager).ActivePage = selectedItem;
				_wizardHouse._historyListBox.SelectedItem = null;
			}
		}

		protected override void OnAccessChanged(Utilities.ICRUD oldValue, Utilities.ICRUD newValue)
		{
			base.OnAccessChanged(oldValue, newValue);

			if(WizardManager == null)
			{
				return;
			}

			// Pages that are not access-right controls are left unchanged; for the rest, Access is
			// copied first so that ApplyAccessOnChildren works with the new value.
			foreach(var wizardPage in WizardManager.GetAvailablePages())
			{
				if(wizardPage is StandardAccessRightBaseUserControl)
				{
					var standardAccessRightControl = (StandardAccessRightBaseUserControl) wizardPage;
					standardAccessRightControl.Access = Access;
					standardAccessRightControl.ApplyAccessOnChildren();
				}
			}
		}

		
	}
}
