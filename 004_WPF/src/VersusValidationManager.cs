using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace WPF
{
  #region Helper class - VersusValidationManager

  /// <summary>
  /// Part of an alternative to binding-validation. 
  /// System.Windows.Controls.Validation is efficient only when Rule.ValidateOnTargetUpdated property is set to true.
  /// Horisontal validation, required for instance to validate a pair of two controls (such that A <= B), is not possible.
  /// Use of a validation manager and/or a validation manager implemented in a view model as an attached property may do the trick.
  /// </summary>
  public class VersusValidationManager
  {
    #region Properties && membervariables

    /// <summary>
    /// Set semantics: observing the same object twice keeps a single entry.
    /// </summary>
    HashSet<DependencyObject> _observedObjects;
    public HashSet<DependencyObject> ObservedObjects
    {
      get
      {
        return _observedObjects;
      }
      private set
      {
        _observedObjects = value;
      }
    }

    /// <summary>
    /// Determines if some observed objects have errors.
    /// The need for this property is somehow arbitrary, it was added by convenience. 
    /// By the use of an { Binding }, the view model can react by sending messages to its view, when an error is detected.
    /// The observed objects, child objects, must be added at the loaded event.
    /// </summary>
    public bool HasError
    {
      // Walks the whole set on every read; an empty set reports false. Only errors that WPF
      // validation reports through Validation.HasError count.
      get
      {
        foreach(DependencyObject obj in _observedObjects)
        {
          bool hasError = (bool)obj.GetValue(Validation.HasErrorProperty);
          if(hasError)
            return true;
        }
        return false;
      }
    }
    #endregion

    #region Ctors

    public VersusValidationManager()
    {
      _observedObjects = new HashSet<DependencyObject>();
    }
    #endregion

    #region Methods

    public void ObserveObject(DependencyObject obj)
    {
      _observedObjects.Add(obj);
      // Only FrameworkElement and FrameworkContentElement raise Unloaded; any other object stays
      // observed until ForgetObject is called for it.
      if(obj is FrameworkElement)
      {
        FrameworkElement o = obj as FrameworkElement;
        // Drops the element once it leaves the tree, so HasError no longer counts controls that
        // are not shown.
        o.Unloaded += ObservedObjectUnloadedFromGUI;
      }
      else
      {
        if(obj is FrameworkContentElement)
        {
          FrameworkContentElement o = obj as FrameworkContentElement;
          o.Unloaded += ObservedObjectUnloadedFromGUI;
        }
      }
    }


    /// <summary>
    /// Forgetting an object that is not observed leaves the set unchanged.
    /// </summary>
    public void ForgetObject(DependencyObject obj)
    {
      _observedObjects.Remove(obj);
      if(obj is FrameworkElement)
      {
        FrameworkElement o = obj as FrameworkElement;
        o.Unloaded -= ObservedObjectUnloadedFromGUI;
      }
      else
      {
        if(obj is FrameworkContentElement)
        {
          FrameworkContentElement o = obj as FrameworkContentElement;
          o.Unloaded -= ObservedObjectUnloadedFromGUI;
        }
      }
    }

    /// <summary>
    /// Once unloaded, an element is observed again only if it is observed anew, for instance
    /// through ObserveAllValidationChilds on Loaded.
    /// </summary>
    void ObservedObjectUnloadedFromGUI(object sender, RoutedEventArgs e)
    {
      ForgetObject(sender as DependencyObject);
    }

    /// <summary>
    /// Attached property holding the VersusValidationManager that observes the element.
    /// </summary>
    public static readonly DependencyProperty VersusValidationManagerProperty = DependencyProperty.RegisterAttached("VersusValidationManager", typeof(VersusValidationManager), typeof(VersusValidationManager), 
      new UIPropertyMetadata((object)null, new PropertyChangedCallback(OnVersusValidationManagerChanged)));

    /// <summary>
    /// Observes all logical children that are attached to the given manager.
    /// </summary>
    /// <param name="manager">VersusValidationManager manager</param>
    /// <param name="dependencyObject">DependencyObject dependencyObject</param>
    public static void ObserveAllValidationChilds(VersusValidationManager manager, DependencyObject dependencyObject)
    {
      // Depth-first over the logical tree; the start object itself is not checked, only its
      // descendants.
      if(manager != null && dependencyObject != null)
      {
        DependencyObject childeObject;
        foreach(var child in LogicalTreeHelper.GetChildren(dependencyObject))
        {
          childeObject = child as DependencyObject;
          if(childeObject != null)
          {
            ObserveAllValidationChilds(manager, childeObject);
            // Only children whose attached property points to this same manager are taken. The
            // Contains check keeps the Unloaded handler from being subscribed again for an object
            // already observed.
            if(!manager._observedObjects.Contains(childeObject) && childeObject.GetValue(VersusValidationManagerProperty) == manager)
            {
              manager.ObserveObject(childeObject);
            }
          }
        }
      }
    }

    /// <summary>
    /// Forgets all logical children that are attached to the given manager.
    /// </summary>
    /// <param name="manager">VersusValidationManager manager</param>
    /// <param name="dependencyObject">DependencyObject dependencyObject</param>
    public static void FrogetAllValidationChilds(VersusValidationManager manager, DependencyObject dependencyObject)
    {
      // With an empty set there is nothing to forget, so the walk is skipped.
      if(manager != null && manager._observedObjects.Count > 0 && dependencyObject != null)
      {
        DependencyObject childeObject;
        foreach(var child in LogicalTreeHelper.GetChildren(dependencyObject))
        {
          childeObject = child as DependencyObject;
          if(childeObject != null)
          {
            FrogetAllValidationChilds(manager, childeObject);
            if(manager._observedObjects.Contains(childeObject) && childeObject.GetValue(VersusValidationManagerProperty) == manager)
            {
              manager.ForgetObject(childeObject);
            }
          }
        }
      }
    }


    /// <summary>
    /// Short cuts a get invocation for an attached property.
    /// </summary>
    /// <param name="obj">DependencyObject obj</param>
    /// <returns>VersusValidationManager</returns>
    public static VersusValidationManager GetVersusValidationManager(DependencyObject obj)
    {
      return (VersusValidationManager)obj.GetValue(VersusValidationManagerProperty);
    }

    /// <summary>
    /// Short cuts a set invocation for an attached property.
    /// </summary>
    /// <param name="obj">DependencyObject obj</param>
    /// <param name="value">VersusValidationManager</param>
    public static void SetVersusValidationManager(DependencyObject obj, VersusValidationManager value)
    {
      obj.SetValue(VersusValidationManagerProperty, value);
    }

    /// <summary>
    /// Feeds a callback for VersusValidationManagerProperty
    /// </summary>
    /// <param name="dpo">DependencyObject dpo</param>
    /// <param name="args">DependencyPropertyChangedEventArgs args</param>
    private static void OnVersusValidationManagerChanged(DependencyObject dpo, DependencyPropertyChangedEventArgs args)
    {
      // A non-null new value makes the new manager observe the element, and a non-null old value
      // makes the old manager forget it.
      VersusValidationManager manager = args.NewValue as VersusValidationManager;
      if(manager != null)
      {
        manager.ObserveObject(dpo);
      }
      manager = args.OldValue as VersusValidationManager;
      if(manager != null)
        manager.ForgetObject(dpo);
    }
    #endregion
  }

  #endregion
}
