using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows;
using System.Reflection;
using System.Windows.Data;
using System.Collections.ObjectModel;
using System.Threading;

namespace WPF
{
	/// <summary>
	/// Walks a logical tree, runs the validation rules of every bound dependency property, and
	/// collects the framework elements left with errors. InvalidElements holds the result of the
	/// most recent Validate call.
	/// </summary>
	public class ValidationManager
	{
		private List<FrameworkElement> _invalidElements;

		#region Public Properties

		// The public property for the list of invalid elements
		public List<FrameworkElement> InvalidElements
		{
			get { return _invalidElements; }
			private set { _invalidElements = value; }
		}

		#endregion

		#region Public Methods

		public ValidationManager()
		{
			// build initial list of invalid elements
			_invalidElements = new List<FrameworkElement>();
		}
		// Performs the validation
		// dep - the container for the elements to validate
		public bool Validate(DependencyObject dep)
		{
			bool valid = true;
			// clear the list of erroneous elements so
			// we don't double count them
			_invalidElements.Clear();
			// check each element in the control tree
			ExecuteValidationRules(dep);

			// if there was an invalid element found
			// focus it
			if (GetFirstInvalidElement() != null)
			{
				// Focus goes to the first invalid element reached depth-first from dep, because
				// elements are added before their children.
				GetFirstInvalidElement().Focus();

				valid = false;
			}
			return valid;
		}

		#endregion

		/// <returns>Returns the first element that generated an error.</returns>
		public FrameworkElement GetFirstInvalidElement()
		{
			if (_invalidElements.Count > 0)
				return _invalidElements[0];
			return null;
		}

		#region Private Utility Methods

		// Executes the validation rules associated with
		// each element
		private void ExecuteValidationRules(DependencyObject element)
		{
            // get all of the classes members to look for dependency properties
            MemberInfo[] members = element.GetType().GetMembers(BindingFlags.Public | BindingFlags.Static |
                        BindingFlags.FlattenHierarchy);

			// Only public static fields and properties typed DependencyProperty yield a dp. Every
			// other member is skipped.
			foreach (MemberInfo member in members)
			{
				DependencyProperty dp = null;
				dp = GetDependencyProperty(member, element);

				if (dp != null)
				{
					// if the dependency property has a binding
					Binding binding = BindingOperations.GetBinding(element, dp);
					ValidationResult valResult;
					valResult = null;
					// if it has a binding
					if (binding != null)
					{
						// retrieve the validation rules
						Collection<ValidationRule> rules = binding.ValidationRules;

						// if there are rules to fire
						foreach (ValidationRule rule in rules)
						{
							// ExceptionValidationRule is left out because it reports exceptions
							// raised while updating the source, not a check on a value.
							if (rule.GetType() != typeof(ExceptionValidationRule))
							{
								// retrieve the validation result of the
								// list item
								valResult = rule.Validate(element.GetValue(dp), Thread.CurrentThread.CurrentCulture);

								if (!valResult.IsValid)
								{
									BindingExpression expr = BindingOperations.GetBindingExpression(element, dp);
									ValidationError validationError =
										new ValidationError(rule, expr, valResult.ErrorContent, null);

									Validation.MarkInvalid(expr, validationError);
								}
							}
						}
						// Only FrameworkElements are collected. The Contains check keeps an
						// element with several invalid properties from being listed more than
						// once.
						if (element is FrameworkElement)
						{
							FrameworkElement control = element as FrameworkElement;

							// if there is a list of errors being returned and
							// the list does not already contain it
							if (Validation.GetErrors(element).Count > 0 &&
								!_invalidElements.Contains(control))
							{
								// add it to our list
								_invalidElements.Add((FrameworkElement)control);
							}
						}
					}
				}
			}

			// recursively tunnel to all elements
			if ((element is FrameworkElement) || (element is FrameworkContentElement))
			{
				// now recursively call this method for each child
				foreach (object child in LogicalTreeHelper.GetChildren(element))
				{
					if (child is DependencyObject)
					{
						// Children are visited after their parent, so the list is in depth-first
						// preorder.
						ExecuteValidationRules((DependencyObject)child);
					}
				}
			}
		}

		/// <summary>
		/// Adds an error carrying errorMessage to every bound dependency property of element and of
		/// all its logical descendants. These elements are not added to InvalidElements.
		/// </summary>
		public void MarkFieldAsInvalid(DependencyObject element, string errorMessage)
		{
            // get all of the classes members to look for dependency properties
            MemberInfo[] members = element.GetType().GetMembers(BindingFlags.Public | BindingFlags.Static |
                        BindingFlags.FlattenHierarchy);

			foreach (MemberInfo member in members)
			{
				DependencyProperty dp = null;
				dp = GetDependencyProperty(member, element);

				if (dp != null)
				{
					// if the dependency property has a binding
					Binding binding = BindingOperations.GetBinding(element, dp);
					// if it has a binding
					if (binding != null)
					{
						// The rule only serves as the source of the error. Validate skips this
						// rule type when it runs rules.
						ExceptionValidationRule rule = new ExceptionValidationRule();
						BindingExpression expr = BindingOperations.GetBindingExpression(element, dp);
						ValidationError validationError = new ValidationError(rule, expr,
							errorMessage, null);
						Validation.MarkInvalid(expr, validationError);
					}
				}
			}

			// recursively tunnel to all elements
			if ((element is FrameworkElement) || (element is FrameworkContentElement))
			{
				// now recursively call this method for each child
				foreach (object child in LogicalTreeHelper.GetChildren(element))
				{
					if (child is DependencyObject)
					{
						MarkFieldAsInvalid((DependencyObject)child, errorMessage);
					}
				}
			}
		}

		// Identifies if a class member has a dependency property
		// associated with it
		private DependencyProperty GetDependencyProperty(
			MemberInfo member, DependencyObject element)
		{
			DependencyProperty dp = null;

			// if it is a field
			if (member.MemberType == MemberTypes.Field)
			{
				// if the type of dependency property
				FieldInfo memberFieldInfo = (FieldInfo)member;
				if (memberFieldInfo != null && typeof(DependencyProperty).
					IsAssignableFrom(memberFieldInfo.FieldType))
				{
					// For a static field the instance argument is ignored, so element only
					// satisfies the signature.
					dp = (DependencyProperty)memberFieldInfo.GetValue(element);
				}
			}
			else if (member.MemberType == MemberTypes.Property)
			{
				// if type of dependency property
				PropertyInfo memberInfo = (PropertyInfo)member;
				if (memberInfo != null && typeof(DependencyProperty).
					IsAssignableFrom(memberInfo.PropertyType))
				{
					dp = (DependencyProperty)memberInfo.GetValue(element, null);
				}
			}

			return dp;
		}
		#endregion
	}


}
