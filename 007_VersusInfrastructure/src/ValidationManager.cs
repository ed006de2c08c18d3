/*
 * Tracks a set of elements attached through the ValidationManager attached property and reports,
 * across all of them, whether any has a validation error. Setting the property subscribes the
 * element to the routed Validation.Error, SourceUpdated and TargetUpdated events. A source update,
 * or an error being added, rechecks the whole set and raises ValidationErrorsDetected or
 * ValidationErrorsResolved. Unloading an element drops it from the set and arms a one-shot Loaded
 * handler. That handler puts the element back when it reloads, so HasError only considers loaded
 * elements.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Versus.Infrastructure
{
    public class ValidationManager
    {
        /// <summary>
        /// Holds the elements whose Validation.HasError feeds HasError. A HashSet keeps each
        /// element at most once.
        /// </summary>
        private HashSet<DependencyObject> _observedObjects;

        public ValidationManager()
        {
            _observedObjects = new HashSet<DependencyObject>();

            ValidationErrorsDetected += (obj, args) => { System.Console.WriteLine("detected"); };
            ValidationErrorsResolved += (obj, args) => { System.Console.WriteLine("resolved"); };
        }

        /// <summary>
        /// Reads only each observed element's own HasError and stops at the first error. An empty
        /// set yields false.
        /// </summary>
        public bool HasError
        {
            get
            {
                foreach (DependencyObject obj in _observedObjects)
                {
                    bool hasError = Validation.GetHasError(obj);

                    if (hasError) return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Initialising the events with empty delegates means they always have a handler, so
        /// raising them never hits null.
        /// </summary>
        public event EventHandler ValidationErrorsDetected = (obj, args) => { };
        public event EventHandler ValidationErrorsResolved = (obj, args) => { };

        /// <summary>
        /// The default is null, and every change runs OnValidationManagerChanged. Setting this
        /// property on an element in XAML is what wires that element to a manager.
        /// </summary>
        public static readonly DependencyProperty ValidationManagerProperty = DependencyProperty.RegisterAttached("ValidationManager", typeof(ValidationManager), typeof(ValidationManager), new UIPropertyMetadata(null, OnValidationManagerChanged));

        public static ValidationManager GetValidationManager(DependencyObject obj)
        {
            return (ValidationManager)obj.GetValue(ValidationManagerProperty);
        }

        public static void SetValidationManager(DependencyObject obj, ValidationManager value)
        {
            obj.SetValue(ValidationManagerProperty, value);
        }

        private static void OnValidationManagerChanged(DependencyObject dpo, DependencyPropertyChangedEventArgs args)
        {
            // this is actually a setter. It's a shame we can't register one
            // and have to clutter up our DependencyProperty definition above!

            ValidationManager manager = args.NewValue as ValidationManager;

            // A new manager takes over observation, and the old manager, if any, forgets the
            // element.
            if (manager != null)
            {
                manager.ObserveObject(dpo);
            }

            ValidationManager oldManager = args.OldValue as ValidationManager;
            if (oldManager != null)
            {
                oldManager.ForgetObject(dpo);
            }
        }

        /// <summary>
        /// Elements that are neither FrameworkElement nor FrameworkContentElement have no Unloaded
        /// event, so they get only the validation and binding handlers. In WPF, SourceUpdated
        /// reaches these handlers only for bindings with NotifyOnSourceUpdated set.
        /// Validation.Error reaches them only for bindings with NotifyOnValidationError set.
        /// </summary>
        public void ObserveObject(DependencyObject obj)
        {
            // don't bother if it's already under our control
            if (!_observedObjects.Contains(obj))
            {
                // observe it
                _observedObjects.Add(obj);

                if (obj is FrameworkElement)
                {
                    FrameworkElement control = obj as FrameworkElement;
                    control.Unloaded += Unloaded;
                }
                else if (obj is FrameworkContentElement)
                {
                    FrameworkContentElement control = obj as FrameworkContentElement;
                    control.Unloaded += Unloaded;
                }

                Validation.AddErrorHandler(obj, ValidationErrorEventHandler);
                Binding.AddSourceUpdatedHandler(obj, SourceUpdatedHandler);
                Binding.AddTargetUpdatedHandler(obj, TargetUpdatedHandler);
            }
        }

        /// <summary>
        /// Loaded is removed as well, because Unloaded may have subscribed it. Removing a handler
        /// that was never added does nothing.
        /// </summary>
        public void ForgetObject(DependencyObject obj)
        {
            if (_observedObjects.Contains(obj))
            {
                if (obj is FrameworkElement)
                {
                    FrameworkElement control = obj as FrameworkElement;
                    control.Loaded -= Loaded;
                    control.Unloaded -= Unloaded;
                }
                else if (obj is FrameworkContentElement)
                {
                    FrameworkContentElement control = obj as FrameworkContentElement;
                    control.Loaded -= Loaded;
                    control.Unloaded -= Unloaded;
                }

                Validation.RemoveErrorHandler(obj, ValidationErrorEventHandler);

                Binding.RemoveSourceUpdatedHandler(obj, SourceUpdatedHandler);
                Binding.RemoveTargetUpdatedHandler(obj, TargetUpdatedHandler);
                _observedObjects.Remove(obj);
            }
        }

        /// <summary>
        /// Each source update rechecks the whole set. Depending on HasError, either Detected or
        /// Resolved is raised, so handlers can receive repeated notifications.
        /// </summary>
        private void SourceUpdatedHandler(object sender, DataTransferEventArgs args)
        {
            //validation error check
            CheckForValidationErrorsAndRaiseAppropriateEvents();
        }

        private void TargetUpdatedHandler(object sender, DataTransferEventArgs args)
        {
        }

        /// <summary>
        /// This is the counterpart of Unloaded. It returns the element to the set and removes
        /// itself so it runs once per unload. It also restores the error handler that Unloaded
        /// removed.
        /// </summary>
        private void Loaded(object sender, RoutedEventArgs e)
        {
            _observedObjects.Add(sender as DependencyObject);
            if (sender is FrameworkElement)
            {
                FrameworkElement control = sender as FrameworkElement;
                control.Loaded -= Loaded;
            }
            else if (sender is FrameworkContentElement)
            {
                FrameworkContentElement control = sender as FrameworkContentElement;
                control.Loaded -= Loaded;
            }

            if (sender is DependencyObject)
            {
                Validation.AddErrorHandler(sender as DependencyObject, ValidationErrorEventHandler);
            }
        }

        /// <summary>
        /// Removing the element makes HasError ignore it while unloaded. Unloaded stays subscribed,
        /// so each later unload repeats this cycle.
        /// </summary>
        private void Unloaded(object sender, RoutedEventArgs e)
        {
            _observedObjects.Remove(sender as DependencyObject);
            if (sender is FrameworkElement)
            {
                FrameworkElement control = sender as FrameworkElement;
                control.Loaded += Loaded;
            }
            else if (sender is FrameworkContentElement)
            {
                FrameworkContentElement control = sender as FrameworkContentElement;
                control.Loaded += Loaded;
            }

            if (sender is DependencyObject)
            {
                Validation.RemoveErrorHandler(sender as DependencyObject, ValidationErrorEventHandler);
            }
        }

        private void ValidationErrorEventHandler(object source, ValidationErrorEventArgs args)
        {
            // Only an added error triggers a check. When an error is removed, Resolved is not
            // raised here; it waits for the next source update.
            if (args.Action == ValidationErrorEventAction.Added)
            {
                CheckForValidationErrorsAndRaiseAppropriateEvents();
            }
        }

        /// <summary>
        /// For example, if two elements are observed and one has an error, Detected is raised. Once
        /// neither has an error, Resolved is raised. Both events pass null event args.
        /// </summary>
        private void CheckForValidationErrorsAndRaiseAppropriateEvents()
        {
            bool hasError = HasError;

            if (hasError)
            {
                ValidationErrorsDetected(this, null);
                return;
            }
            ValidationErrorsResolved(this, null);
        }
    }
}
