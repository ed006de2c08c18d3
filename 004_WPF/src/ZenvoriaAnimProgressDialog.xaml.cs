/*
 * A WPF progress window that shows one line of text, either fixed, a cycling "waiting" text with
 * trailing dots, or a percentage. On load it starts a looping storyboard that animates
 * CurrentAngle from 0 to 360 every four seconds. Each angle change passes through
 * OnPropertyChanged, which in Undefined mode appends dots as the angle passes 90, 180 and 270.
 * UpdatePercentage sets the text directly, and Dispose closes the window, whose Closed handler
 * stops the storyboard.
 */
using System;
using System.Windows;
using System.Windows.Media.Animation;

namespace WPF
{
    /// <summary>
    /// Interaction logic for ZenvoriaAnimProgressDialog.xaml
    /// </summary>
    public partial class ZenvoriaAnimProgressDialog 
      : Window, IDisposable
    {
        #region --- Dependency Properties ---

        public static readonly DependencyProperty ZENVORIAProgressDialogFillBrushProperty =
            DependencyProperty.Register("ZENVORIAProgressDialogFillBrush", typeof(System.Windows.Media.Brush), typeof(ZenvoriaAnimProgressDialog), new PropertyMetadata(null));

        /// <summary>
        /// Animated angle in degrees, swept from 0 to 360 by the storyboard.
        /// </summary>
        public static readonly DependencyProperty CurrentAngleProperty =
            DependencyProperty.Register("CurrentAngle", typeof(double), typeof(ZenvoriaAnimProgressDialog), new UIPropertyMetadata(0.0));

        public static readonly DependencyProperty TextProperty =
               DependencyProperty.Register("Text", typeof(string), typeof(ZenvoriaAnimProgressDialog), new UIPropertyMetadata(null));

        public System.Windows.Media.Brush ZENVORIAProgressDialogFillBrush
        {
            get { return (System.Windows.Media.Brush)GetValue(ZENVORIAProgressDialogFillBrushProperty); }
            set { SetValue(ZENVORIAProgressDialogFillBrushProperty, value); }
        }
        /// <summary>
        /// Plain CLR property, read in the constructor and on every CurrentAngle change.
        /// </summary>
        public ProgressMode Mode { get; set; }

        public double CurrentAngle
        {
            get { return (double)GetValue(CurrentAngleProperty); }
            set { SetValue(CurrentAngleProperty, value); }
        }

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        #endregion

        private string _baseText;
        /// <summary>
        /// Angle that CurrentAngle must exceed before the next dot is added.
        /// </summary>
        private double _nextAngleChange;
        private bool _isDisposing;

        public ZenvoriaAnimProgressDialog(string baseText, ProgressMode mode)
        {
            InitializeComponent();
            _baseText = baseText;
            Mode = mode;
            // Only StaticText sets the text here; other modes get it from the angle handler or
            // UpdatePercentage.
            if (mode == ProgressMode.StaticText)
                Text = baseText;
        }

        private void _window_Loaded(object sender, RoutedEventArgs e)
        {
            // SetTargetName resolves names through a NameScope, so the window registers itself as
            // "_window" to be the animation target.
            NameScope.SetNameScope(this, new NameScope());
            this.RegisterName("_window", this);
            Storyboard storyboard = new Storyboard();

            storyboard.RepeatBehavior = RepeatBehavior.Forever;

            DoubleAnimation da = new DoubleAnimation();
            da.From = 0;
            da.To = 360;
            da.Duration = new Duration(new TimeSpan(0, 0, 4));

            Storyboard.SetTargetName(da, "_window");
            Storyboard.SetTargetProperty(da, new PropertyPath(ZenvoriaAnimProgressDialog.CurrentAngleProperty));

            storyboard.Children.Add(da);
            // Passing true makes the storyboard controllable, which the Stop call in the Closed
            // handler needs.
            storyboard.Begin(_window, true);
            this.Closed += (s, args) => storyboard.Stop(_window);
        }

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            if (e.Property == CurrentAngleProperty && Mode == ProgressMode.Undefined)
            {
                // An angle below 20 means a new turn has started, so the base text returns and the
                // threshold goes back to 90.
                if (CurrentAngle < 20)
                {
                    Text = _baseText;
                    _nextAngleChange = 90;
                }

                // At 95 the text gets one dot and the threshold becomes 180. At 185 it gets two
                // dots and the threshold becomes 270. Past 270 it gets three dots, and the
                // threshold stays there until the angle wraps below 20.
                if (CurrentAngle > _nextAngleChange)
                {
                    if (_nextAngleChange == 90d)
                    {
                        Text = string.Format("{0}.", _baseText);
                        _nextAngleChange = 180d;
                    }
                    else if (_nextAngleChange == 180d)
                    {
                        Text = string.Format("{0}..", _baseText);
                        _nextAngleChange = 270d;
                    }
                    else if (_nextAngleChange == 270d)
                    {
                        Text = string.Format("{0}...", _baseText);
                    }
                }

            }
        }

        public void UpdatePercentage(double percentage)
        {
            // For example, 42.5 becomes "42.5 %", formatted with the current culture.
            this.Text = string.Format("{0} %", percentage);
        }

        #region IDisposable Members

        public void Dispose()
        {
            // Only the first call closes the window; any later calls do nothing.
            if (!_isDisposing)
            {
                _isDisposing = true;
                this.Close();
            }
        }

        #endregion
    }
}
