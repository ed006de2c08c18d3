/*
 * Keeps UI-wide state: the active view, the view mode, the lightbox host element and the selected
 * cost category, along with a color and a rank order for each alternative. Colors and rankings are
 * checked lazily against the project's alternatives, which are resolved from the container on each
 * access. Alternatives that have left the project lose their color and their rank, and new
 * alternatives go to the bottom of the ranking. The selected cost category follows
 * PostCostCategorySelectedEvent and is cleared on LoadedEvent. View mode and rank changes are
 * published back through the event aggregator.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using Microsoft.Practices.Composite.Events;
using Unity;
using Unity.Lifetime;
using Versus.Infrastructure.Commands;
using Versus.Infrastructure.Events;
using Versus.Infrastructure.Models;

namespace Versus.Infrastructure.Services
{
	public class GraphicalUserInterfaceService : IGraphicalUserInterfaceService, INotifyPropertyChanged
	{
		#region private fields

		private ActiveView _activeView;
		private ViewMode _viewMode;
		private List<Color> _colorList;
		private UIElement _uiElement;
		private List<Alternative> _rankings; // this is a list containing the alternatives in rank order. ranking being in correct order means index locations
		private CostCategory _selectedCostCategory;

		#endregion

		private IUnityContainer _container;

		public GraphicalUserInterfaceService(IUnityContainer container)
		{
			_container = container;
			_rankings = new List<Alternative>();
			_alternativeColors = new Dictionary<Alternative, Color>();

			// An alpha of 200 out of 255 makes every palette color partly transparent.
			byte alpha = 200;
			_colorList = new List<Color>();
			_colorList.Add(Color.FromArgb(alpha, 191, 210, 234));
			_colorList.Add(Color.FromArgb(alpha, 199, 219, 189));
			_colorList.Add(Color.FromArgb(alpha, 229, 195, 207));
			_colorList.Add(Color.FromArgb(alpha, 210, 213, 218));
			_colorList.Add(Color.FromArgb(alpha, 189, 219, 219));
			_colorList.Add(Color.FromArgb(alpha, 198, 198, 235));
			_colorList.Add(Color.FromArgb(alpha, 190, 219, 199));
			_colorList.Add(Color.FromArgb(alpha, 230, 195, 195));
			_colorList.Add(Color.FromArgb(alpha, 216, 216, 188));
			_colorList.Add(Color.FromArgb(alpha, 209, 197, 233));
			_colorList.Add(Color.FromArgb(alpha, 221, 210, 190));
			_colorList.Add(Color.FromArgb(alpha, 189, 219, 209));
			_colorList.Add(Color.FromArgb(alpha, 192, 213, 224));
			_colorList.Add(Color.FromArgb(alpha, 255, 236, 186));
			_colorList.Add(Color.FromArgb(alpha, 195, 206, 229));
			_colorList.Add(Color.FromArgb(alpha, 199, 219, 189));

			var eventAggregator = container.Resolve<IEventAggregator>();
			// Passing true keeps the lambda strongly referenced, so the subscription outlives any
			// other references to it.
			eventAggregator.GetEvent<PostCostCategorySelectedEvent>().Subscribe(costCategory =>
																				{
																					_selectedCostCategory = costCategory;
																					PropertyChanged(this, new PropertyChangedEventArgs("SelectedCostCategory"));
																				}, true);
			// Loading resets the selection to null and notifies bindings, so no cost category
			// stays selected after a load.
			eventAggregator.GetEvent<LoadedEvent>().Subscribe(someStringThatIamNotInterestedIn =>
			                                                  	{
			                                                  		_selectedCostCategory = null;
																	PropertyChanged(this, new PropertyChangedEventArgs("SelectedCostCategory"));
			                                                  	});
		}

		/// <summary>
		/// Read-only: it changes only through the two subscriptions set up in the constructor.
		/// </summary>
		public CostCategory SelectedCostCategory
		{
			get { return _selectedCostCategory; }
		}

		#region IGraphicalUserInterfaceService Members

		public ActiveView ActiveView
		{
			get
			{
				return _activeView;
			}
			set
			{
				_activeView = value;
				ActiveViewChanged(this, new ActiveViewChangedEventArgs(value));

				// Makes WPF re-evaluate the CanExecute of commands, whose availability may depend
				// on the new view.
				CommandManager.InvalidateRequerySuggested();				
			}
		}

		public event EventHandler<ActiveViewChangedEventArgs> ActiveViewChanged = delegate {};

		public ILightBox VersusLightBox
		{
			get
			{
				// Each read builds a new LightBox around the element last given to
				// SetVersusLightBoxUIElement, which is null until that call.
				return new LightBox(_uiElement);
			}
		}

		public void SetVersusLightBoxUIElement(UIElement uiElement)
		{
			_uiElement = uiElement;
		}

		public ViewMode ViewMode
		{
			get
			{
				return _viewMode;
			}
			set
			{
				// Only real changes are published, so setting the same mode again raises no event.
				if (_viewMode != value)
				{
					_viewMode = value;
					var eventAggregator = _container.Resolve<IEventAggregator>();
					eventAggregator.GetEvent<PostViewModeChangedEvent>().Publish(_viewMode);
				}
			}
		}

		#region color management

		private Dictionary<Alternative, Color> _alternativeColors;

		public Color GetAlternativeColor(Alternative alternative)
		{
			// Pruning first frees the colors of removed alternatives, so PopNextColor can hand
			// them out again.
			CleanAlternativeColor();

			// is this alternative already cashed into the alternative colors dictionary
			if (_alternativeColors.Keys.Contains(alternative))
			{
				return _alternativeColors[alternative];
			}
			else
			{
				// get a color for the alternative
				Color color = PopNextColor();
				_alternativeColors[alternative] = color;
				return color;
			}
		}

		public void SetAlternativeColor(Alternative alternative, Color color)
		{
			// Adding a custom color to the palette means PopNextColor can reuse it once its
			// alternative is gone.
			if (!_colorList.Contains(color))
			{
				_colorList.Add(color);
			}

			// Removing first avoids the duplicate-key exception that Dictionary.Add would throw.
			if (_alternativeColors.Keys.Contains(alternative))
			{
				_alternativeColors.Remove(alternative);
			}

			_alternativeColors.Add(alternative, color);
		}

		#endregion

		#region alternative ranking

		public IEnumerable<Alternative> RankedAlternatives
		{
			get
			{
				// Returns the live internal list after reconciling it with the project, not a
				// copy.
				DoRanking();
				return _rankings;
			}
		}

		public void RankAlternative(Alternative alternative , int rank)
		{
			// Reconciling first makes the count and the indices match the current project.
			DoRanking();

			if (_rankings.Contains(alternative))
			{
				_rankings.Remove(alternative);
			}

			// Indices refer to the list after this alternative's removal. With three others
			// ranked, rank 5 appends at index 3, rank -2 goes to index 0, and rank 1 inserts at
			// index 1, which shifts the later items down.
			if (rank >= _rankings.Count)
			{
				_rankings.Add(alternative);
			}
			else if (rank <= 0)
			{
				_rankings.Insert(0, alternative);
			}
			else
			{
				_rankings.Insert(rank, alternative);
			}
			_container.Resolve<IEventAggregator>().GetEvent<AlternativeRankChanged>().Publish(default(NoPayload));
		}

		public int GetAlternativeRank(Alternative alternative)
		{
			DoRanking();
			if (_rankings.Contains(alternative))
			{
				return _rankings.IndexOf(alternative);
			}
			// After DoRanking, -1 means the alternative is not in the project.
			return -1;
		}

		#endregion
		
		#endregion

		#region INotifyPropertyChange Members

		public event PropertyChangedEventHandler PropertyChanged = delegate { };

		#endregion

		#region private methods

		private void CleanAlternativeColor()
		{
			var repository = _container.Resolve<VersusRepository>();
			var availableAlternatives = new HashSet<Alternative>();
			// Removals are collected first because removing keys while enumerating the dictionary
			// would throw.
			foreach (var alternative in _alternativeColors.Keys)
			{
				if (!repository.Project.Alternatives.Contains(alternative))
				{
					availableAlternatives.Add(alternative);
				}
			}

			foreach (var alternative in availableAlternatives)
			{
				_alternativeColors.Remove(alternative);
			}
		}

		private Color PopNextColor()
		{
			var colorsInUse = _alternativeColors.Values;
			var availableColors = _colorList.Except(colorsInUse);
			if (availableColors.Count() > 0)
			{
				return availableColors.First();
			}
			else
			{
				// Once every palette color is in use, further alternatives all get Pink and so
				// share that color.
				return Colors.Pink;
			}
		}

		private void DoRanking()
		{
			var repository = _container.Resolve<VersusRepository>();
			var alternatives = repository.Project.Alternatives;

			// find newly added alternatives
			var newlyCreatedAlternatives = alternatives.Except(_rankings);
			// remove all alternatives that are not in the Project
			var newlyRemovedAlternatives = _rankings.Except(alternatives);
			// Alternatives still in the project keep their order relative to one another.
			_rankings.RemoveAll(a => newlyRemovedAlternatives.Contains(a));

			// put the new alternatives in the bottom of the list
			_rankings.AddRange(newlyCreatedAlternatives);
		}
		#endregion
	}
}
