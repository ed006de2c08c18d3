using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace WPF
{
    /// <summary>
    /// TextBox for Int32, Double or Decimal input. It reformats its text whenever focus leaves, and
    /// adds a range-checking ValidationRule to its Text binding on load.
    /// </summary>
    public class NumberTextBox : TextBox
    {
        /// <summary>
        /// Records that NumberType was assigned, so Loaded does not overwrite it with Int32.
        /// </summary>
        private bool _typeSet = false;
        /// <summary>
        /// Taken from the Text binding's ConverterParameter. When null, LostFocus picks a default
        /// format.
        /// </summary>
        private string _formatString;


        private ValidationRule _validationRule;

        #region New Properties

        private TypeCode _typeCode;
        public bool ValidatesOnTargetUpdated { get; set; }




        /// <summary>
        /// Enum describing whether this field accepts integers or doubles
        /// </summary>
        public TypeCode NumberType
        {
            get
            {
                return _typeCode;
            }

            set
            {
                if (value != _typeCode)
                {
                    _typeCode = value;

                    _typeSet = true;

                    // Limits are re-checked for the new type before the rule is rebuilt, so the
                    // rule receives limits for that type.
                    SetDefaultMinMaxIfOutOfBounds(_typeCode);

                    // An existing rule is reused only when it belongs to the same type family as
                    // the new type.
                    _validationRule = UpdateValidationRule(_typeCode, _validationRule);
                }
            }
        }

        private object maxValue;
        public object MaxValue
        {
            get
            {
                return maxValue;
            }
            set
            {
                // True marks the upper limit, matching the call in SetDefaultMinMaxIfOutOfBounds.
                maxValue = Utilities.NumberUtilities.SetDefaultIfOutOfBounds(NumberType, true, value);

                // Updates the existing rule instance in place, so a rule already on the binding
                // picks up the new limit.
                UpdateValidationRule(NumberType, _validationRule);
            }
        }

        private object minValue;
        public object MinValue
        {
            get
            {
                return minValue;
            }
            set
            {
                minValue = Utilities.NumberUtilities.SetDefaultIfOutOfBounds(NumberType, false, value);

                UpdateValidationRule(NumberType, _validationRule);
            }
        }

        public bool IsNullable { get; set; }

        public object ErrorContent { get; set; }

        public byte NumberOfDecimals { get; set; }

        public System.Globalization.CultureInfo OverrideCultureInfo { get; set; }


        #endregion

        /// <summary>
        /// Input is nullable by default; empty text passes validation.
        /// </summary>
        public NumberTextBox()
        {
            IsNullable = true;
            ErrorContent = "Tallet er ikke gyldig!";
            this.Loaded += new RoutedEventHandler(NumberTextBox_Loaded);
            this.GotFocus += new RoutedEventHandler(NumberTextBox_GotFocus);
            this.LostFocus += new RoutedEventHandler(NumberTextBox_LostFocus);
            OverrideCultureInfo = System.Globalization.CultureInfo.CurrentCulture;
        }

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
        }

        /// <summary>
        /// Order matters: the type defaults first, the format and rule come from the binding next,
        /// and the current text is formatted last.
        /// </summary>
        void NumberTextBox_Loaded(object sender, RoutedEventArgs e)
        {
            if (!_typeSet)
                NumberType = TypeCode.Int32;

            if (OverrideCultureInfo == null)
                OverrideCultureInfo = System.Globalization.CultureInfo.CurrentCulture;

            // Copies the current settings into the rule, since they may be set after the type.
            UpdateValidationRule(NumberType, _validationRule);

            // Dette henter ut og setter riktig Binding for aktuelt "mål", pga. datagrid som returnerer DataGridTextBox som Target
            var myTextBoxStringProperty = System.ComponentModel.DependencyPropertyDescriptor.FromName("Text", typeof(TextBox), typeof(TextBox));
            if (myTextBoxStringProperty != null && myTextBoxStringProperty.DependencyProperty != null)
            {
                var bindingExpressionBase = BindingOperations.GetBinding(this, myTextBoxStringProperty.DependencyProperty);
                if (bindingExpressionBase != null)
                {
                    if (bindingExpressionBase.ConverterParameter != null)
                        _formatString = bindingExpressionBase.ConverterParameter.ToString();

                    // The Contains check keeps the rule from being added twice when Loaded fires
                    // again.
                    if (_validationRule != null && bindingExpressionBase.ValidationRules != null)
                        if (!bindingExpressionBase.ValidationRules.Contains(_validationRule))
                            bindingExpressionBase.ValidationRules.Add(_validationRule);
                }
            }
            // Formats the initial value the same way as leaving the field does.
            NumberTextBox_LostFocus(this, e);
        }

        /// <summary>
        /// Setting up the converter appropriate for the numeric type this control is meant to handle
        /// </summary>
        /// <param name="binding"></param>
        private void SetupConverter(Binding binding)
        {
            // Only Int32, Double and Decimal get a converter; any other type sets Converter to
            // null.
            IValueConverter converter = null;

            switch (NumberType)
            {
                case TypeCode.Int32:
                    converter = new IntToStringConverter();
                    break;
                case TypeCode.Double:
                    converter = new DoubleConverter();
                    break;
                case TypeCode.Decimal:
                    converter = new DecimalToStringConverter();
                    break;
            }

            binding.Converter = converter;
        }


        /// <summary>
        /// Method that replicates a binding. This is necessary since you cannot bind a binding to another element, whereas you can bind a property 
        /// which may contain a Binding instance.
        /// </summary>
        /// <param name="binding"></param>
        /// <returns></returns>
        private Binding CloneBinding(Binding binding)
        {
            if (binding == null)
            {
                return null;
            }

            // Copies only path and source. Converter, mode, validation rules and other settings
            // are not carried over.
            Binding newBinding = new Binding(binding.Path.Path) { Source = binding.Source };

            return newBinding;
        }

        /// <summary>
        /// Method that makes sure the number is displayed with the correct number of decimals whenever the Textbox is left
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void NumberTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            // "G" on a byte gives plain digits, e.g. 2 gives "2", used to build "C2" or "N2".
            string formatDecimals = NumberOfDecimals.ToString("G");

            // Disabled or read-only boxes keep their text exactly as given.
            if (!this.IsEnabled || this.IsReadOnly) return;

            switch (NumberType)
            {
                case TypeCode.Decimal:
                    decimal decResult;
                    // Currency style accepts text with a currency symbol, so a value already
                    // formatted with "C" parses back.
                    if (decimal.TryParse(this.Text, System.Globalization.NumberStyles.Currency, OverrideCultureInfo.NumberFormat, out decResult))
                    {
                        // The computed format is stored in _formatString, so a later change to
                        // NumberOfDecimals has no effect on decimals.
                        if (string.IsNullOrEmpty(_formatString))
                            _formatString = NumberOfDecimals == 0 ? "C" : string.Format("C{0}", formatDecimals);
                        this.Text = decResult.ToString(_formatString, OverrideCultureInfo);
                    }
                    break;

                case TypeCode.Double:
                    double dblResult;
                    // Doubles ignore _formatString. With two decimals and en-US, 1234.567 becomes
                    // "1,234.57".
                    if (double.TryParse(this.Text, System.Globalization.NumberStyles.Number, OverrideCultureInfo.NumberFormat, out dblResult))
                        this.Text = dblResult.ToString(string.Format("N{0}", formatDecimals), OverrideCultureInfo);
                    break;
                default:
                    // Evt. int, Forsøk først som ULong, hvis feiler som Long
                    ulong ulngResult;
                    long lngResult;
                    // Trying ulong first covers values above long.MaxValue; negative numbers go to
                    // long. No decimal point is allowed, so text that fails both parses stays as
                    // typed.
                    if (ulong.TryParse(this.Text, System.Globalization.NumberStyles.AllowLeadingWhite | System.Globalization.NumberStyles.AllowTrailingWhite | System.Globalization.NumberStyles.AllowLeadingSign | System.Globalization.NumberStyles.AllowThousands, OverrideCultureInfo.NumberFormat, out ulngResult))
                    {
                        if (_formatString != null)
                            this.Text = ulngResult.ToString(_formatString, OverrideCultureInfo);
                        else
                            this.Text = ulngResult.ToString("N0", OverrideCultureInfo);
                    }
                    else if (long.TryParse(this.Text, System.Globalization.NumberStyles.AllowLeadingWhite | System.Globalization.NumberStyles.AllowTrailingWhite | System.Globalization.NumberStyles.AllowLeadingSign | System.Globalization.NumberStyles.AllowThousands, OverrideCultureInfo.NumberFormat, out lngResult))
                    {
                        if (_formatString != null)
                            this.Text = lngResult.ToString(_formatString, OverrideCultureInfo);
                        else
                            this.Text = lngResult.ToString("N0", OverrideCultureInfo);
                    }
                    break;
            }
        }

        /// <summary>
        /// Selects all the text in the textbox once the textbox gets focus.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void NumberTextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            this.SelectAll();
        }

        /// <summary>
        /// Goes through the properties, so each limit also updates the current rule.
        /// </summary>
        private void SetDefaultMinMaxIfOutOfBounds(TypeCode numericType)
        {
            MaxValue = Utilities.NumberUtilities.SetDefaultIfOutOfBounds(NumberType, true, MaxValue);
            MinValue = Utilities.NumberUtilities.SetDefaultIfOutOfBounds(NumberType, false, MinValue);
        }

        #region Validation related methods



        /// <summary>
        /// Instantiates and initializes a Validation Rule that checks the validity of the input 
        /// as well as making sure it is within the specified proximity of the min and max thresholds.
        /// </summary>
        /// <param name="numericType">The numeric type.</param>
        /// <returns></returns>
        private ValidationRule InitializeValidationRule(TypeCode numericType)
        {
            return UpdateValidationRule(numericType, null);
        }

        /// <summary>
        /// Method that updates the ValidationRule or instantiates a new one if it does not already exist
        /// </summary>
        /// <param name="numericType">Numeric type; could be float, int, long, double, etc.</param>
        /// <param name="validationRule">Existing instance of a ValidationRule which we can use if this belongs to the same family of types as the new numericType</param>
        /// <returns></returns>
        private ValidationRule UpdateValidationRule(TypeCode numericType, ValidationRule validationRule)
        {
            // Integer types up to Int64 share the long-based rule, and Single uses the double
            // rule. Any other type code returns null.
            ValidationRule returnValue = null;
            switch (numericType)
            {
                case TypeCode.SByte:
                case TypeCode.Byte:
                case TypeCode.Int16:
                case TypeCode.UInt16:
                case TypeCode.Int32:
                case TypeCode.UInt32:
                case TypeCode.Int64:
                    var intValidationRule = validationRule as NumberTextboxIntValidationRule;
                    if (intValidationRule == null)
                        intValidationRule = new NumberTextboxIntValidationRule();

                    intValidationRule.Nullable = IsNullable;
                    intValidationRule.ErrorContent = ErrorContent;
                    intValidationRule.OverrideCultureInfo = OverrideCultureInfo;

                    // Convert.ToInt64 turns a null limit into 0 and throws OverflowException for a
                    // value outside long.
                    intValidationRule.Min = Convert.ToInt64(MinValue);
                    intValidationRule.Max = Convert.ToInt64(MaxValue);
                    returnValue = intValidationRule;
                    break;
                case TypeCode.Single:
                case TypeCode.Double:
                    var doubleValidationRule = validationRule as NumberTextboxDoubleValidationRule;
                    if (doubleValidationRule == null)
                        doubleValidationRule = new NumberTextboxDoubleValidationRule();

                    doubleValidationRule.Nullable = IsNullable;
                    doubleValidationRule.ErrorContent = ErrorContent;
                    doubleValidationRule.OverrideCultureInfo = OverrideCultureInfo;
                    doubleValidationRule.Min = Convert.ToDouble(MinValue);
                    doubleValidationRule.Max = Convert.ToDouble(MaxValue);
                    returnValue = doubleValidationRule;
                    break;
                case TypeCode.Decimal:
                    var decimalValidationRule = validationRule as NumberTextboxDecimalValidationRule;
                    if (decimalValidationRule == null)
                        decimalValidationRule = new NumberTextboxDecimalValidationRule();

                    decimalValidationRule.Nullable = IsNullable;
                    decimalValidationRule.ErrorContent = ErrorContent;
                    decimalValidationRule.OverrideCultureInfo = OverrideCultureInfo;
                    decimalValidationRule.Min = Convert.ToDecimal(MinValue);
                    decimalValidationRule.Max = Convert.ToDecimal(MaxValue);
                    returnValue = decimalValidationRule;
                    break;
            }

            // Copied on every update, so the control's setting always wins over the rule's own.
            if (returnValue != null)
                returnValue.ValidatesOnTargetUpdated = this.ValidatesOnTargetUpdated;

            return returnValue;
        }

        #endregion
    }
}
