/*
 * Base window that carries validation and dirty state as inheritable dependency properties, and
 * can switch every input control in a subtree between read-only and editable. A static constructor
 * registers IsValidatingOK, IsActivePage and IsDirty, and IsSaveable combines the first and the
 * last of these. Each instance creates its own ValidationManager. Outside design mode, the Loaded
 * event attaches a validation error handler and runs a first validation, and SetChildrenReadOnly
 * validates again after it changes the controls.
 */
namespace WPF {
  using System;
  using System.Collections;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Windows;
  using System.Windows.Controls;
  using System.Windows.Controls.Primitives;
  using System.Windows.Navigation;
  using System.Windows.Threading;
  using Utilities;

  /// <summary>
  /// The class still compiles, but callers get an obsolete warning that points them to
  /// StandardAccessRightBaseWindow.
  /// </summary>
  [Obsolete("This class is Obsolete, user StandardAccessRightBaseWindow instead")]
  public class StandardWindow : Window {

    public static readonly DependencyProperty IsActivePageProperty;
    public static readonly DependencyProperty IsValidatingOKProperty;

    public static readonly DependencyProperty IsDirtyProperty;

    public bool IsValidatingOK {
      get { return (bool)this.GetValue(IsValidatingOKProperty); }
      set { this.SetValue(IsValidatingOKProperty, value); }
    }

    public bool IsDirty {
      get { return (bool)this.GetValue(IsDirtyProperty); }
      set { this.SetValue(IsDirtyProperty, value); }
    }

    /// <summary>
    /// True only when there are changes and validation passed. With the defaults (IsDirty false,
    /// IsValidatingOK true) it stays false until something marks the window dirty.
    /// </summary>
    public bool IsSaveable{
      get { return IsDirty && IsValidatingOK; }
    }

    public ValidationManager ValidationManager{get;set;}

    static StandardWindow() {
      // Each registration gets a newly created metadata object; only the variable is reused across
      // all three properties.
      var isValidatingOKPropertyMetadata = new FrameworkPropertyMetadata();
      isValidatingOKPropertyMetadata.DefaultValue = true;
      isValidatingOKPropertyMetadata.AffectsMeasure = true;
      // Inherits lets the value flow down to the elements in the window's tree.
      isValidatingOKPropertyMetadata.Inherits = true;
      // Combining with the still-null callback leaves OnIsValidatingOKPropertyChanged as the only
      // change handler.
      isValidatingOKPropertyMetadata.PropertyChangedCallback = (PropertyChangedCallback)Delegate.Combine(isValidatingOKPropertyMetadata.PropertyChangedCallback,
                                                                                                     (PropertyChangedCallback)OnIsValidatingOKPropertyChanged);

      StandardWindow.IsValidatingOKProperty = DependencyProperty.Register("IsValidatingOK", typeof(Boolean), typeof(StandardWindow), (PropertyMetadata)isValidatingOKPropertyMetadata, null);

      isValidatingOKPropertyMetadata = new FrameworkPropertyMetadata();
      isValidatingOKPropertyMetadata.DefaultValue = true;
      isValidatingOKPropertyMetadata.AffectsMeasure = false;
      isValidatingOKPropertyMetadata.Inherits = true;
      StandardWindow.IsActivePageProperty = DependencyProperty.Register("IsActivePage", typeof(Boolean), typeof(StandardWindow), (PropertyMetadata)isValidatingOKPropertyMetadata, null);

      isValidatingOKPropertyMetadata = new FrameworkPropertyMetadata();
      // IsDirty starts false, unlike the other two properties, which default to true.
      isValidatingOKPropertyMetadata.DefaultValue = false;
      isValidatingOKPropertyMetadata.AffectsMeasure = false;
      isValidatingOKPropertyMetadata.Inherits = true;
      StandardWindow.IsDirtyProperty = DependencyProperty.Register("IsDirty", typeof(Boolean), typeof(StandardWindow), (PropertyMetadata)isValidatingOKPropertyMetadata, null);
    }

    /// <summary>
    /// Forwards the static dependency-property callback to the instance whose value changed.
    /// </summary>
    private static void OnIsValidatingOKPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args) => (obj as StandardWindow).OnIsValidatingOKPropertyChanged(args);

    public Page ParentPage { get; set; }

    public StandardWindow() {
      // Skipping the Loaded hook in the designer keeps validation from running at design time.
      if(!DesignerProperties.GetIsInDesignMode(this))
        this.Loaded += StandardWindow_Loaded;
      // Created in the constructor so it already exists when Loaded calls Validate.
      this.ValidationManager = new ValidationManager();
      UIHelper.SetStandardIcon(this);
    }





    private void NavigationService_Navigating(object sender, NavigatingCancelEventArgs e) {
    }



    protected override void OnInitialized(EventArgs e) {
      // In design mode base.OnInitialized is not called, so the Initialized event is not raised
      // there.
      if(!DesignerProperties.GetIsInDesignMode(this))
        base.OnInitialized(e);
    }


    private void OnIsValidatingOKPropertyChanged(DependencyPropertyChangedEventArgs args) {
    }


    private void StandardWindow_Loaded(object sender, RoutedEventArgs e) {
      // Validation errors raised by bindings inside the window are routed to Error_handler.
      Validation.AddErrorHandler(this, Error_handler);
      this.ValidationManager.Validate(this);
    }


    private void Error_handler(object sender, ValidationErrorEventArgs e) {

    }

    /// <summary>
    /// Runs the recursive walk from the given element, then validates the whole window again.
    /// </summary>
    protected void SetChildrenReadOnly(DependencyObject visual, bool readOnly) {
      this.SetChildrenReadOnly(visual, readOnly, 0);
      this.ValidationManager.Validate(this);
    }

    /// <summary>
    /// Walks the logical tree. Text and combo boxes become read-only, while check and radio buttons
    /// and non-editable combo boxes are disabled instead. Children of a matched control are not visited.
    /// </summary>
    private void SetChildrenReadOnly(DependencyObject visual, bool readOnly, int indent) {
      IEnumerable logicalChildren = LogicalTreeHelper.GetChildren(visual);
      if(logicalChildren != null) {
        foreach(object obj in logicalChildren)
          if(obj is DependencyObject) {
            DependencyObject child = (DependencyObject)obj;
            if (child is TextBoxBase) {
              TextBoxBase txt = (TextBoxBase)child;
              txt.IsReadOnly = readOnly;
            } else if (child is ComboBox) {
              ComboBox cb = (ComboBox)child;
              cb.IsReadOnly = readOnly;
              if (!cb.IsEditable)
                cb.IsEnabled = !readOnly;
            } else if (child is CheckBox) {
              CheckBox chb = (CheckBox)child;
              chb.IsEnabled = !readOnly;
            } else if (child is RadioButton) {
              RadioButton chb = (RadioButton)child;
              chb.IsEnabled = !readOnly;
            } else 
              SetChildrenReadOnly(child, readOnly, indent + 2);
          }
      }
    }









  }
}
