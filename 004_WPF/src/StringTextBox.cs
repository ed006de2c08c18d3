/*
 * Extends TextBox with a length check that runs through WPF data binding, not through the control
 * itself. Each of the five settings' setters pushes its value into one shared
 * StringRangeValidationRule through UpdateValidationRule. The Loaded handler then attaches that
 * same instance to whatever Binding is on Text. Because the rule is updated in place, settings
 * changed after loading still reach the attached rule, but a Text with no Binding is never
 * validated. Focusing the box selects all of its text.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace WPF
{
  public class StringTextBox : System.Windows.Controls.TextBox
  {
    /// <summary>
    /// One rule instance shared by all setters; it is first created by the MaxLength setter in the
    /// constructor, when this field is still null.
    /// </summary>
    private StringRangeValidationRule _stringRangeValidationRule;

    /// <summary>
    /// Overwritten on every Loaded with the Binding currently on Text, or with null if there is
    /// none.
    /// </summary>
    public Binding Binding {get; set;}

    private bool _validatesOnTargetUpdated;
    public bool ValidatesOnTargetUpdated
    {
      get { return _validatesOnTargetUpdated; }
      set { _validatesOnTargetUpdated = value; _stringRangeValidationRule = UpdateValidationRule(_stringRangeValidationRule);}
    }

    private int _minLength;
    public int MinLength 
    {
      get { return _minLength; }
      set { _minLength = value; _stringRangeValidationRule = UpdateValidationRule(_stringRangeValidationRule);}
    }

    private int _maxLength;
    /// <summary>
    /// Has the same name as TextBox.MaxLength and hides it, so a value set here only feeds the rule
    /// and does not cap typing through this property.
    /// </summary>
    public int MaxLength
    {
      get { return _maxLength; }
      set { _maxLength = value; _stringRangeValidationRule = UpdateValidationRule(_stringRangeValidationRule);}
    }

    private bool _isNullable;
    public bool IsNullable
    {
      get { return _isNullable; }
      set{ _isNullable = value; _stringRangeValidationRule = UpdateValidationRule(_stringRangeValidationRule);}
    }

    private object _errorContent;
    public object ErrorContent
    {
      get{ return _errorContent; }
      set{ _errorContent = value; _stringRangeValidationRule = UpdateValidationRule(_stringRangeValidationRule);}
    }

    public StringTextBox()
    {
      this.MaxLength = Int32.MaxValue;
      this.MinLength = 0;
      this.IsNullable = true;
      // The setters above have already built a rule; passing null swaps in a fresh instance with
      // the same settings before any binding can hold the old one.
      _stringRangeValidationRule = UpdateValidationRule(null);
      this.Loaded += new RoutedEventHandler(StringTextBox_Loaded);
      this.GotFocus += new RoutedEventHandler(StringTextBox_GotFocus);
    }

    private void StringTextBox_GotFocus(object sender, RoutedEventArgs e)
    {
      this.SelectAll();
    }


    private void StringTextBox_Loaded(object sender, RoutedEventArgs e)
    {
      // Resolves the Text dependency property by name so its binding can be read; GetBinding
      // returns only a plain Binding, so a MultiBinding or PriorityBinding leaves the rule
      // unattached.
      var descriptor = System.ComponentModel.DependencyPropertyDescriptor.FromName(
                       "Text", typeof (System.Windows.Controls.TextBox), typeof (System.Windows.Controls.TextBox)
      );

      if (descriptor != null && descriptor.DependencyProperty != null)
      {
        this.Binding = BindingOperations.GetBinding(this, descriptor.DependencyProperty);
        // Loaded can fire again when the control re-enters the tree, and the Contains check keeps
        // the rule from being added a second time.
        if (this.Binding != null && _stringRangeValidationRule != null && this.Binding.ValidationRules != null && !this.Binding.ValidationRules.Contains(_stringRangeValidationRule))
        {
          this.Binding.ValidationRules.Add(_stringRangeValidationRule);
        }
      }
    }

    /// <summary>
    /// Creates the rule when given null, then copies every current setting into it. Without an
    /// ErrorContent the error text is rebuilt from MinLength and MaxLength on each call.
    /// </summary>
    private StringRangeValidationRule UpdateValidationRule(StringRangeValidationRule validationRule) 
    { 
      if (validationRule == null) {
        validationRule = new StringRangeValidationRule();
      }
      validationRule.MaximumLength = this.MaxLength;
      validationRule.MinimumLength = this.MinLength;
      validationRule.ErrorContent = this.ErrorContent ?? string.Format("Teksten må være mellom {0} og {1} tegn lang.", this.MinLength, this.MaxLength);
      validationRule.Nullable = this.IsNullable;
      validationRule.ValidatesOnTargetUpdated = this.ValidatesOnTargetUpdated;

      return validationRule;
    }
  }
}
