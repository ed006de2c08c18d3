/*
 * Drives a wizard over pages registered as PageMappings. The active page's ID and current Result
 * select the ID of the next page, and a page whose Result has no mapping counts as the last one.
 * Next, Previous, Finish and Cancel are RelayCommands; optional delegates that receive the shared
 * view model extend their checks and actions. History records the path taken, so Previous steps
 * back along it. Setting ActivePage keeps History and the ActivePageChanged event in step.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Zaltaren.Infrastructure.Commanding;
using Utilities;

namespace WPF.Wizard
{
	public class WizardManager<T> : NotifyObject, IViewModelProperty<T>, IWizardManagerAvailablePages
	{
		private T _viewModel;

		public ICommand NextCommand { get; set; }
		public ICommand PreviousCommand { get; set; }
		public ICommand CancelCommand { get; set; }
		public ICommand FinishCommand { get; set; }

		public CanExecute<T> NextCommand_CanExecute { get; set; }
		/// <summary>
		/// Despite its type, this delegate is a hook that runs before moving on. Returning false
		/// cancels the step to the next page.
		/// </summary>
		public CanExecute<T> NextCommand_Executed { get; set; }
		public CanExecute<T> PreviousCommand_CanExecute { get; set; }
		public Execute<T> PreviousCommand_Executed { get; set; }
		public CanExecute<T> FinishCommand_CanExecute { get; set; }
		public Execute<T> FinishCommand_Executed { get; set; }

		public CanExecute<T> CanExecuteCancelCommand { get; set; }
		public Execute<T> CancelCommand_Executed { get; set; }

		public T ViewModel
		{
			get { return _viewModel; }
			set
			{
				_viewModel = value;
				// Pages added later get the view model in AddPageMapping, so the value reaches
				// every page whatever order the calls come in.
				foreach(IWizardPage<T> page in AvailablePages)
				{
					page.ViewModel = value;
				}

				RaisePropertyChanged(() => ViewModel);
			}
		}

		private readonly ObservableCollection<PageMapping<T>> _pageMappings;

		public IEnumerable<IWizardPage<T>> AvailablePages
		{
			get { return _pageMappings.Select(a => a.Page); }
		}

		public System.Collections.IEnumerable GetAvailablePages()
		{
			return AvailablePages;
		}

		public ObservableCollection<IWizardPage<T>> History { get; private set; }

		private IWizardPage<T> _activePage;

		public IWizardPage<T> ActivePage
		{
			get { return _activePage; }
			set
			{
				// A page already in History means a step back, so the entries after it are
				// dropped: with History 1, 2, 3, setting page 2 removes 3. A page not yet in
				// History is appended.
				if(History.Contains(value))
				{
					for(int i = History.Count - 1; i > History.IndexOf(value); i--)
					{
						History.RemoveAt(i);
					}
				}
				else
				{
					History.Add(value);
				}

				_activePage = value;
				_activePage.IsActive = true;

				OnActivePageChanged();
			}
		}

		private void OnActivePageChanged()
		{
			RaisePropertyChanged(() => ActivePage);

			EventHandler e = ActivePageChanged;

			if(e != null)
			{
				e(this, new EventArgs());
			}
		}

		public event EventHandler ActivePageChanged;

		public WizardManager()
		{
			_pageMappings = new ObservableCollection<PageMapping<T>>();

			_pageMappings.CollectionChanged += PageCollectionChanged;

			History = new ObservableCollection<IWizardPage<T>>();
			PreviousCommand = new RelayCommand(ExecutePreviousPage, CanExecutePreviousPage);
			NextCommand = new RelayCommand(ExecuteNextPage, CanExecuteNextPage);
			FinishCommand = new RelayCommand(ExecuteFinish, CanExecuteFinish);
			CancelCommand = new RelayCommand(ExecuteCancel, CanExecuteCancel);
		}

		#region Commands

		private bool CanExecuteNextPage()
		{
			// Next is offered only on a valid page that has a mapping for its current Result,
			// which GetNextPage needs for its lookup.
			return (ActivePage != null && ActivePage.IsValid && !IsFinalPage(ActivePage) &&
			(NextCommand_CanExecute == null || NextCommand_CanExecute(ViewModel)));
		}

		private void ExecuteNextPage()
		{
			if(NextCommand_Executed != null)
			{
				bool executed = NextCommand_Executed(ViewModel);

				if(!executed)
				{
					return;
				}
			}

			var nextPage = GetNextPage(ActivePage);
			ActivePage = nextPage;
		}

		public IWizardPage<T> GetNextPage(IWizardPage<T> page)
		{
			// Page IDs must be unique among the mappings, because SingleOrDefault throws on
			// duplicates. The page's Result then picks the target ID from its mapping.
			PageMapping<T> pm = _pageMappings.SingleOrDefault(wp => wp.Page.ID == page.ID);

			int nextPageID = pm.Mapping[page.Result];

			// An ID with no registered page gives null.
			IWizardPage<T> nextPage = FindPage(nextPageID);
			return nextPage;
		}

		private bool CanExecutePreviousPage()
		{
			return (History.Count > 1 &&
			(PreviousCommand_CanExecute == null || PreviousCommand_CanExecute(ViewModel)));
		}

		private void ExecutePreviousPage()
		{
			if(History.Count > 1)
			{
				// The last entry is removed first, so assigning the new last entry below finds it
				// in History and trims nothing. With a single entry, that entry stays and is
				// simply activated again.
				History.Remove(History.Last());
			}

			if(PreviousCommand_Executed != null)
			{
				PreviousCommand_Executed(ViewModel);
			}

			ActivePage = History.Last();
		}


		private bool CanExecuteCancel()
		{
			return (CanExecuteCancelCommand == null || CanExecuteCancelCommand(ViewModel));
		}

		private void ExecuteCancel()
		{
			if(CancelCommand_Executed != null)
			{
				CancelCommand_Executed(ViewModel);
			}
		}

		private bool CanExecuteFinish()
		{
			return (ActivePage != null && ActivePage.IsValid && IsFinalPage(ActivePage) &&
			(FinishCommand_CanExecute == null || FinishCommand_CanExecute(ViewModel)));
		}

		private void ExecuteFinish()
		{
			if(FinishCommand_Executed != null)
			{
				FinishCommand_Executed(ViewModel);
			}
		}

		#endregion

		public void AddPageMapping(PageMapping<T> pageMapping)
		{
			pageMapping.Page.ViewModel = ViewModel;
			_pageMappings.Add(pageMapping);
		}

		public void AddPageMappingWithMappings(IWizardPage<T> page, params PageMap[] mapping)
		{
			PageMapping<T> pageMapping = new PageMapping<T>(page);

			if(mapping != null && mapping.Length > 0)
			{
				foreach(var map in mapping)
				{
					pageMapping.AddMapping(map.Result, map.Id);
				}
			}

			AddPageMapping(pageMapping);
		}

		public IWizardPage<T> FindPage(int pageID)
		{
			foreach(var pageMapping in _pageMappings)
			{
				if(pageMapping.Page.ID == pageID)
				{
					return pageMapping.Page;
				}
			}

			return null;
		}

		private bool IsFinalPage(IWizardPage<T> wizardPage)
		{
			PageMapping<T> pm = _pageMappings.SingleOrDefault(wp => wp.Page.ID == wizardPage.ID);

			if(pm == null)
			{//assume if not found that it is the last page because most simple test cases have only one page
				return true;
			}

			// Example: a page whose Result is None and whose only mapping is for One counts as
			// final, so Finish rather than Next becomes available.
			return (pm.Mapping.All(a => !(a.Key == wizardPage.Result)));
		}

		/// <summary>
		/// Numbers the pages 1 to n in list order and links each page's One result to the next ID.
		/// The last page keeps None and no mappings, so it is final. Page 1 becomes the active
		/// page, and an empty list does nothing.
		/// </summary>
		public void AddLinearPages(List<IWizardPage<T>> pagesInOrder)
		{
			for(int i = 0; i < pagesInOrder.Count; i++)
			{
				pagesInOrder[i].ID = (i + 1);

				if(pagesInOrder[i] == pagesInOrder.Last())
				{
					pagesInOrder[i].Result = WizardResult.None;
					AddPageMapping(new PageMapping<T>(pagesInOrder[i]));
				}
				else
				{
					pagesInOrder[i].Result = WizardResult.One;
					AddPageMappingWithMappings(pagesInOrder[i], new PageMap(WizardResult.One, pagesInOrder[i].ID + 1));
				}

				if(pagesInOrder[i].ID == 1)
				{
					ActivePage = pagesInOrder[i];
				}
			}
		}



		private void PageCollectionChanged(object obj, NotifyCollectionChangedEventArgs args)
		{
			//handles the case when the page is added or removed later.
			RaisePropertyChanged(() => AvailablePages);
		}

	}
}
