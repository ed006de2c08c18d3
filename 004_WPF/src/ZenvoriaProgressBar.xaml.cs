/*
 * Shows a modal progress window that runs a worker's method asynchronously and closes when the
 * work ends. A static ShowDialog overload builds the window and calls Init, which subscribes to
 * the worker's Progress event and blocks in the modal ShowDialog. Once the window has loaded, the
 * worker method starts through BeginInvoke, and each progress event is queued onto the UI thread
 * to update the label and bar. On completion EndInvoke runs, then the caller's callback, then the
 * window closes.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Utilities;

namespace WPF
{
    /// <summary>
    /// ZenvoriaProgressBar should not be instantiated from the code.  ShowDialog()
    /// methods should be used instead for progress reports.
    /// </summary>
    public partial class ZenvoriaProgressBar : Window
    {
        /// <summary>
        /// Delegate type used to queue progress updates onto the UI thread.
        /// </summary>
        private delegate void ProgressUpdater(ProgressEventArgs e);

        /// <summary>
        /// Set by Init; the Loaded handler needs it in place before it starts the work.
        /// </summary>
        private WorkHandler _workHandler;
        private AsyncCallback _callBack;
        /// <summary>
        /// Wraps the caller's callback so that EndInvoke always runs before it.
        /// </summary>
        private AsyncCallback _nativeCallBack;
        private IProgress _worker;

        #region Public Properties
        public static readonly DependencyProperty LabelStyleProperty =
			DependencyProperty.Register("LabelStyle", typeof(Style), typeof(ZenvoriaProgressBar),
				new UIPropertyMetadata(null));

        public static readonly DependencyProperty ProgressBarStyleProperty =
			DependencyProperty.Register("ProgressBarStyle", typeof(Style), typeof(ZenvoriaProgressBar),
				new UIPropertyMetadata(null));

        public static readonly DependencyProperty ZENVORIAProgressbarFillBrushProperty =
			DependencyProperty.Register("ZENVORIAProgressbarFillBrush", typeof(Brush), typeof(ZenvoriaProgressBar),
				new UIPropertyMetadata(null));

		/// <summary>
		/// These four properties forward to the inner ProgressBar, so they work only after
		/// InitializeComponent has run.
		/// </summary>
		public double Minimum
		{
			get { return _progressBar.Minimum; }
			set { _progressBar.Minimum = value; }
		}

		public double Maximum
		{
			get { return _progressBar.Maximum; }
			set { _progressBar.Maximum = value; }
		}
		public double SmallChange
		{
			get { return _progressBar.SmallChange; }
			set { _progressBar.SmallChange = value; }
		}
		public double LargeChange
		{
			get { return _progressBar.LargeChange; }
			set { _progressBar.LargeChange = value; }
		}

		public Style LabelStyle
		{
			get { return (Style)GetValue(LabelStyleProperty); }
			set { SetValue(LabelStyleProperty, value); }
		}

		public Style ProgressBarStyle
		{
			get { return (Style)GetValue(ProgressBarStyleProperty); }
			set { SetValue(ProgressBarStyleProperty, value); }
		}

		public Brush ZENVORIAProgressbarFillBrush
		{
			get { return (Brush)GetValue(ZENVORIAProgressbarFillBrushProperty); }
			set { SetValue(ZENVORIAProgressbarFillBrushProperty, value); }
		}

        #endregion Public Properties

        #region Construction and Destruction
		protected ZenvoriaProgressBar(Window ownerWindow)
        {

            // A null owner falls back to the application's main window.
            Owner = ownerWindow ?? Application.Current.MainWindow;
            InitializeComponent();

			// These defaults are replaced by the object initializer in ShowDialog, which runs
			// after the constructor.
			Minimum = 0;
			Maximum = 100;
			SmallChange = 1;
			LargeChange = 5;
        }
        #endregion Construction and Destruction

        #region Event Handling Methods

		/// <summary>
		/// Starting the work on Loaded means the window is already on screen before the first
		/// progress event arrives.
		/// </summary>
		void ZenvoriaProgressDialog_Loaded(object sender, RoutedEventArgs e)
		{
			// using Native Callback instead of a direct one to deal with an exception 
			//		that might get raised during the data retrieval
			_workHandler.BeginInvoke(_nativeCallBack, null);
		}
		#endregion Event Handling Methods

        #region Public / Protected Methods

        /// <summary>
        /// Does not return until the window closes, because Init ends in the modal ShowDialog and
        /// finishing the work closes the window.
        /// </summary>
        public static void ShowDialog(Window ownerWindow, AsyncCallback callBack, IProgress worker, double min, double max, double smallChange, double largeChange)
        {
            ZenvoriaProgressBar pd = new ZenvoriaProgressBar(ownerWindow) { Minimum = min, Maximum = max, SmallChange = smallChange, LargeChange = largeChange};
            pd.Init(callBack, worker);
        }
        public static void ShowDialog(Window ownerWindow, AsyncCallback callBack, IProgress worker, double min, double max)
        {
            ShowDialog(ownerWindow, callBack, worker, min, max, 1, 1);
        }
        public static void ShowDialog(Window ownerWindow, AsyncCallback callBack, IProgress worker)
        {
            // With an owner but no range the bar spans 0 to 1, while the overload without an owner
            // spans 0 to 100.
            ShowDialog(ownerWindow, callBack, worker, 0, 1, 1, 1);
        }
        public static void ShowDialog(AsyncCallback callBack, IProgress worker, double min, double max, double smallChange, double largeChange)
        {
            ShowDialog(null, callBack, worker, min, max, smallChange, largeChange);
        }
        public static void ShowDialog(AsyncCallback callBack, IProgress worker, double min, double max)
        {
            ShowDialog(null, callBack, worker, min, max, 1, 1);
        }
        public static void ShowDialog(AsyncCallback callBack, IProgress worker)
        {
            ShowDialog(null, callBack, worker, 0, 100, 1, 1);
        }
        /// <summary>
        /// Hooks the worker to the dialog and shows it; the work starts once the window has loaded.
        /// </summary>
        private void Init(AsyncCallback callBack, IProgress worker)
        {
            _callBack = callBack;
            _worker = worker;
            _workHandler = worker.WorkerMethod;
            _nativeCallBack = NativeCallBackMethod;
            _worker.Progress += _worker_Progress;
            // Loaded must be hooked before ShowDialog, which blocks until the window closes.
            Loaded += ZenvoriaProgressDialog_Loaded;
            ShowDialog();
        }

        private void _worker_Progress(ProgressEventArgs e)
        {
            // Progress is raised on the worker's thread; BeginInvoke queues the update without
            // making the worker wait.
            this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new ProgressUpdater(UpdateProgress), e);
        }

		private void NativeCallBackMethod(IAsyncResult ar)
		{
			// this will raise the exception that occurred during the DataRetrieval -not doing this will
			// cause the exception to go into limbo
			_workHandler.EndInvoke(ar);

			// The caller's callback runs on the thread that completed the work, before the window
			// closes, so it must marshal any UI access itself.
			if (_callBack != null) 
			{
				_callBack(ar);
			}
            // Invoke makes the worker thread wait until Close has run on the UI thread, which ends
            // the modal loop.
            this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new System.Windows.Forms.MethodInvoker(Close));
  		}

        private void UpdateProgress(ProgressEventArgs e)
        {
            _progressInfo.Content = e.Info;
            _progressBar.Value = e.CurrentStep;
            // TotalSteps from the worker replaces the maximum whenever it differs, so with a
            // minimum of 0 and TotalSteps 40, step 20 shows the bar half full whatever range
            // ShowDialog set.
            if (e.TotalSteps != _progressBar.Maximum)
            {
                _progressBar.Maximum = e.TotalSteps;
            }
        }
        #endregion Public methods
    }
}
