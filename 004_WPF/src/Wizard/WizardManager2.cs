/*
 * Drives a wizard by mapping each page's Result to the ID of the next page and keeping a History
 * of visited pages. Next follows the active page's mapping, Previous pops History, and setting
 * ActivePage either appends to History or cuts it back to an earlier entry. Each command checks
 * its own rule and then an optional caller hook, and the Executed hooks receive ViewModel and the
 * model of the page being left or finished. Pages must be mapped, for example with AddLinearPages,
 * before Next can move.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using Zaltaren.Infrastructure.Commanding;
using Utilities;

namespace WPF.Wizard
{
	public class WizardManager2<T, U> : NotifyObject
		where U : IPageViewModel
	{
		private T _viewModel;
		/// <summary>
		/// Holds one mapping per page; page IDs must be unique, since lookups use SingleOrDefault,
		/// which throws when two mappings share an ID.
		/// </summary>
		private ObservableCollection<PageMapping<U>> _pageMappings;

		public WizardManager2()
		{
			_pageMappings = new ObservableCollection<PageMapping<U>>();
			_pageMappings.CollectionChanged += PageCollectionChanged;

			History = new ObservableCollection<IWizardPage2<U>>();

			NextCommand = new RelayCommand(ExecuteNextPage, CanExecuteNextPage);
			PreviousCommand = new RelayCommand(ExecutePreviousPage, CanExecutePreviousPage);
			CancelCommand = new RelayCommand(ExecuteCancel, CanExecuteCancel);
			FinishCommand = new RelayCommand(ExecuteFinish, CanExecuteFinish);
		}


		public CanExecute<T, U> CanExecuteNextCommand { get; set; }
		public Execute<T, U> ExecutedNextCommand { get; set; }
		public CanExecute<T, U> CanExecutePreviousCommand { get; set; }
		public Execute<T, U> ExecutedPreviousCommand { get; set; }
		public CanExecute<T, U> CanExecuteFinishCommand { get; set; }
		public Execute<T, U> ExecutedFinishCommand { get; set; }
		public CanExecute<T> CanExecuteCancelCommand { get; set; }
		public Execute<T> ExecutedCancelCommand { get; set; }
		public RelayCommand NextCommand { get; private set; }
		public RelayCommand PreviousCommand { get; private set; }
		public RelayCommand CancelCommand { get; private set; }
		public RelayCommand FinishCommand { get; private set; }

		#region NextCommand

		private bool CanExecuteNextPage()
		{
			// Next needs the page model to validate and the caller's consent. A page whose Result is
			// None has no move, so Next does nothing there.
			return ActivePage != null && ActivePage.ViewModel != null && ActivePage.ViewModel.Validate() &&
				(CanExecuteNextCommand == null || CanExecuteNextCommand(ViewModel, ActivePage.ViewModel));
		}

		private void ExecuteNextPage()
		{
			if(!IsWizardResult_None(ActivePage))
			{
				// the current page we are leaving
				IWizardPage2<U> currentPage = ActivePage;

				PageMapping<U> pm = _pageMappings.SingleOrDefault(wp => wp.Page.ID == ActivePage.ID);
				// The active page's Result selects the target ID; after AddLinearPages, page 2 has
				// Result One mapped to 3, so Next moves to page 3.
				int pageMappingResult = (int) pm.Mapping[ActivePage.Result];
				IWizardPage<U> page = FindPage(pageMappingResult);

				// Setting ActivePage appends the target to History; the hook then runs with the
				// page that was left, not the new one.
				ActivePage = page as IWizardPage2<U>;
				if(ExecutedNextCommand != null)
				{
					ExecutedNextCommand(ViewModel, currentPage.ViewModel);
				}
			}
		}

		#endregion

		#region PreviousCommand

		private bool CanExecutePreviousPage()
		{
			// At least two entries are needed, since Previous removes the last entry and shows the
			// one before it.
			return (History.Count > 1 &&
			(CanExecutePreviousCommand == null || CanExecutePreviousCommand(ViewModel, ActivePage.ViewModel)));
		}

		private void ExecutePreviousPage()
		{
			IWizardPage2<U> currentPage = ActivePage;

			if(History.Count > 1)
			{
				History.Remove(History.Last());
			}

			// The new last entry is already in History, so the ActivePage setter removes nothing
			// more; History [1, 2, 3] becomes [1, 2] with page 2 active.
			ActivePage = History.Last();

			if(ExecutedPreviousCommand != null)
			{
				ExecutedPreviousCommand(ViewModel, currentPage.ViewModel);
			}
		}

		#endregion

		#region CancelCommand

		private bool CanExecuteCancel()
		{
			return (CanExecuteCancelCommand == null || CanExecuteCancelCommand(ViewModel));
		}

		private void ExecuteCancel()
		{
			if(ExecutedCancelCommand != null)
			{
				ExecutedCancelCommand(ViewModel);
			}
		}

		#endregion

		#region FinshCommand

		private bool CanExecuteFinish()
		{
			// Only a page without outgoing mappings can finish, and it must also report itself
			// valid.
			return (ActivePage != null && ActivePage.IsValid && IsFinalPage(ActivePage) &&
			(CanExecuteFinishCommand == null || CanExecuteFinishCommand(ViewModel, ActivePage.ViewModel)));
		}

		private void ExecuteFinish()
		{
			if(ExecutedFinishCommand != null)
			{
				if(ExecutedFinishCommand != null)
				{
					ExecutedFinishCommand(ViewModel, ActivePage.ViewModel);
				}
			}
		}

		#endregion
		public T ViewModel
		{
			get { return _viewModel; }
			set
			{
				_viewModel = value;

				RaisePropertyChanged(() => ViewModel);
			}
		}

		public IEnumerable<IWizardPage<U>> AvailablePages
		{
			get { return _pageMappings.Select(s => s.Page); }
		}

		public ObservableCollection<IWizardPage2<U>> History { get; private set; }

		private IWizardPage2<U> _activePage;

		public IWizardPage2<U> ActivePage
		{
			get { return _activePage; }
			set
			{
				// Re-selecting a visited page drops every entry after it, so History [1, 2, 3] set
				// to page 2 becomes [1, 2]; an unvisited page is appended.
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

				RaisePropertyChanged(() => ActivePage);
			}
		}

		public void AddPageMapping(PageMapping<U> pageMapping)
		{
			_pageMappings.Add(pageMapping);
		}

		public PageMapping<U> AddPageMappingWithMappings(IWizardPage<U> page, params PageMap[] mapping)
		{
			PageMapping<U> pageMapping = new PageMapping<U>(page);

			foreach(var map in mapping)
			{
				pageMapping.AddMapping(map.Result, map.Id);
			}

			AddPageMapping(pageMapping);

			return pageMapping;
		}

		/// <summary>
		/// Scans mappings in insertion order and returns the first page with the ID, or null when
		/// none matches.
		/// </summary>
		public IWizardPage<U> FindPage(int pageID)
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

		private bool IsWizardResult_None(IWizardPage<U> wizardPage)
		{
			return (wizardPage.Result == WizardResult.None);
		}

		/// <summary>
		/// A page with no mapping at all, or with an empty one, counts as final.
		/// </summary>
		private bool IsFinalPage(IWizardPage<U> wizardPage)
		{
			PageMapping<U> pm = _pageMappings.SingleOrDefault(wp => wp.Page.ID == wizardPage.ID);

			if(pm == null)
			{
				return true;
			}

			return (!pm.Mapping.Any());
		}

		public void AddLinearPages(List<IWizardPage2<U>> pagesInOrder)
		{
			// IDs restart at 1 on each call and follow list order, so page n maps Result One to
			// page n + 1.
			int id = 1;

			foreach(var item in pagesInOrder)
			{
				item.ID = id;
				id++;

				// The last page gets Result None and no mappings, which makes it final and turns
				// Next into a no-op there.
				if(item == pagesInOrder.Last())
				{
					item.Result = WizardResult.None;
					AddPageMapping(new PageMapping<U>(item));
				}
				else
				{
					item.Result = WizardResult.One;
					AddPageMappingWithMappings(item, new PageMap(WizardResult.One, item.ID + 1));
				}

				// Making page 1 active adds it to History, which Previous and the history list
				// rely on.
				if(item.ID == 1)
				{
					ActivePage = item;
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
