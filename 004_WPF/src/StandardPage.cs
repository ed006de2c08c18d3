/*
 * Serves as a base Page that tracks validation errors, whether a NavigationService is currently
 * showing it, and whether its data is dirty. Its dependency properties are registered in the
 * static constructor. On Loaded it hooks the Validation.Error event and the navigation events. It
 * runs the ValidationManager after loading, before navigating and after read-only changes. The
 * error count kept by the error handler drives IsValidatingOK, which combines with IsDirty to give
 * IsSaveable.
 */
using System.ComponentModel;
using System;
using System.Collections;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows;
using System.Windows.Navigation;

namespace WPF
{
  /// <summary>
  /// Base class for any page that does not use the base template - StandardAccessRightBasePage
  /// </summary>
  [Obsolete("This class is Obsolete, user StandardAccessRightBasePage instead")]
  public class StandardPage : Page
  {
    #region DPs

    public static readonly DependencyProperty ParentPageProperty;

    public static readonly DependencyProperty IsValidatingOKProperty;

    public static readonly DependencyProperty IsActivePageProperty;

    static StandardPage()
    {
      ParentPageProperty = DependencyProperty.Register("ParentPage", typeof(Page), typeof(StandardPage), new UIPropertyMetadata(null));

      // IsValidatingOK inherits down the element tree, defaults to true, and invalidates measure
      // when it changes. Delegate.Combine on the still-null callback leaves just the one handler.
      FrameworkPropertyMetadata metadata = new FrameworkPropertyMetadata();

      metadata.DefaultValue = true;
      metadata.AffectsMeasure = true;
      metadata.Inherits = true;
      metadata.PropertyChangedCallback = 
              (PropertyChangedCallback)Delegate.Combine(metadata.PropertyChangedCallback,
              new PropertyChangedCallback(OnIsValidatingOKPropertyChanged));

      IsValidatingOKProperty = DependencyProperty.Register("IsValidatingOK", typeof(bool), typeof(StandardPage), metadata);

      // A new metadata object is built for each registration, because Register seals the one it
      // receives and it cannot be edited again.
      metadata = new FrameworkPropertyMetadata();

      metadata.DefaultValue = true;
      metadata.AffectsMeasure = false;
      metadata.Inherits = true;

      IsActivePageProperty = DependencyProperty.Register("IsActivePage", typeof(bool), typeof(StandardPage), metadata);

      metadata = new FrameworkPropertyMetadata();

      metadata.DefaultValue = false;
      metadata.AffectsMeasure = false;
      metadata.Inherits = true;

      IsDirtyProperty = DependencyProperty.Register("IsDirty", typeof(bool), typeof(StandardPage), metadata);
    }

    /// <summary>
    /// Forwards the change to the instance method, whose body is empty.
    /// </summary>
    private static void OnIsValidatingOKPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
    {
      (obj as StandardPage).OnIsValidatingOKPropertyChanged(args);
    }

    public Page ParentPage
    {
      get { return (Page)GetValue(ParentPageProperty); }
      set { SetValue(ParentPageProperty, value); }
    }
    #endregion

    public StandardPage()
    {
      // In the designer no Loaded handler is attached, so error handling, navigation hooks and the
      // first validation do not run there. The ValidationManager is created in both cases.
      if (!DesignerProperties.GetIsInDesignMode(this))
      {
        // Moving this to the Loaded event handler to give granularity and 
        // ensure the initialize happens after the app is up and running
        this.Loaded += new RoutedEventHandler(StandardPage_Loaded);
      }
      ValidationManager = new ValidationManager();
    }

    private void NavigationService_Navigating(object sender, NavigatingCancelEventArgs e)
    {
    }

    protected override void OnInitialized(EventArgs e)
    {
      // Because the base call is skipped in the designer, the Initialized event is not raised
      // there.
      if (!DesignerProperties.GetIsInDesignMode(this))
      {
        base.OnInitialized(e);
      }
    }

    private void OnIsValidatingOKPropertyChanged(DependencyPropertyChangedEventArgs args)
    {
    }

    private void StandardPage_Loaded(object sender, RoutedEventArgs e)
    {
      Validation.AddErrorHandler(this, new EventHandler<ValidationErrorEventArgs>(Error_handler));
      
      // GetNavigationService finds the service hosting this page, and comparing its Content with
      // this page sets the first active flag. LoadCompleted then updates that flag after every
      // later navigation.
      NavigationService nav = NavigationService.GetNavigationService(this);
      if (nav != null)
      {
        IsActivePage = nav.Content == this;
        nav.LoadCompleted += NavigationService_LoadCompleted;
      }

      if (NavigationService != null)
      {
        NavigationService.Navigating += NavigationService_Navigating;
      }

      ValidationManager.Validate(this);
    }

    private void NavigationService_LoadCompleted(object sender, NavigationEventArgs e)
    {
      IsActivePage = e.Content == this;
    }

    private int _errorCount;

    private void Error_handler(object sender, ValidationErrorEventArgs e)
    {
      // The page is valid again only when every error that was added has been removed.
      _errorCount += e.Action == ValidationErrorEventAction.Added ? 1 : -1;
      // Example: two errors added give a count of 2 and false. Removing one leaves 1 and still
      // false. Removing the second gives true. An inactive page reports true whatever the count.
      IsValidatingOK = !(IsActivePage && _errorCount > 0);
    }
    #region IsDirty

    public static readonly DependencyProperty IsDirtyProperty;
    public bool IsSaveable
    {
      // Computed on every read from two dependency properties, so it raises no change notification
      // of its own.
      get { return IsDirty && IsValidatingOK; }
    }

    public bool IsDirty
    {
      get { return (bool)GetValue(IsDirtyProperty); }
      set { SetValue(IsDirtyProperty, value); }
    }
    #endregion

    #region IsActivePage
    /// <summary>
    /// Is this the currently displayed page or not?
    /// </summary>
    public bool IsActivePage
    {
      get { return (bool)GetValue(IsActivePageProperty); }
      set { SetValue(IsActivePageProperty, value); }
    }
    #endregion

    public virtual bool Navigate(object page)
    {
      // Short-circuits in order. Without a NavigationService it returns false and does not
      // validate. A failed validation stops before navigating. Otherwise it returns the result of
      // NavigationService.Navigate.
      return (NavigationService != null) && ValidationManager.Validate(this) && NavigationService.Navigate(page);
    }

    #region IsValidatingOK

    public bool IsValidatingOK
    {
      get { return (bool)GetValue(IsValidatingOKProperty); }
      set { SetValue(IsValidatingOKProperty, value); }
    }
    #endregion
    #region ValidationManager

    public ValidationManager ValidationManager { get; set; }

    #endregion
    #region SetChildrenReadOnly()

    /// <summary>
    /// Depending on the value of the readOnly parameter all editable controls 
    /// on the page will be set ReadOnly or not, like TextBoxes and Checkboxes.
    /// </summary>
    /// <param name="visual">Any type of DependencyObject you wish.</param>
    /// <param name="readOnly">Sets the children to read only if true.</param>
    protected void SetChildrenReadOnly(DependencyObject visual, bool readOnly)
    {
      // Validation runs once, after the whole tree has been changed, not once per control.
      SetChildrenReadOnly(visual, readOnly, 0);

      ValidationManager.Validate(this);
    }

    private void SetChildrenReadOnly(DependencyObject visual, bool readOnly, int indent)
    {
      // Walks the logical tree only. Children that are not DependencyObjects, such as plain
      // strings, are skipped.
      IEnumerable childs = LogicalTreeHelper.GetChildren(visual);

      if(childs != null)
      {
        foreach(object child in childs)
        {
          if(child is DependencyObject)
          {
            DependencyObject dpObj = (DependencyObject)child;
            // A recognized editable control is changed but not searched further; every other
            // element is searched recursively.
            if(dpObj is TextBoxBase)
            {
              TextBoxBase tb = (TextBoxBase)dpObj;
              tb.IsReadOnly = readOnly;
            }
            else if (dpObj is ComboBox)
            {
              // ComboBox.IsReadOnly blocks typing in editable combo boxes only, so non-editable
              // ones are disabled instead.
              ComboBox cb = (ComboBox)dpObj;
              cb.IsReadOnly = readOnly;
              if (!cb.IsEditable)
                cb.IsEnabled = !readOnly;
            }
            else if (dpObj is CheckBox)
            {
              // CheckBox and RadioButton have no read-only mode, so they are disabled instead.
              CheckBox cb = (CheckBox)dpObj;
              cb.IsEnabled = !readOnly;
            }
            else if (dpObj is RadioButton)
            {
              RadioButton rb = (RadioButton)dpObj;
              rb.IsEnabled = !readOnly;
            }
            else
            {
              SetChildrenReadOnly(dpObj, readOnly, indent + 2);
            }
          }
        }
      }
    }
    #endregion
  }
}
