/*
 * A modal WPF window runs an IProgress worker's method on another thread while rotating a spinner
 * and showing a percentage. The static ShowDialog overloads build the window, and Init stores the
 * callback, subscribes to Progress, starts a 100 ms timer and then blocks in ShowDialog.
 * ZenvoriaProgressDialog_Loaded starts the work with BeginInvoke. Timer ticks and progress events
 * arrive off the UI thread and are marshalled through the Dispatcher. When the work finishes,
 * NativeCallBackMethod ends the call, runs the caller's callback, stops the timer and closes the
 * window.
 */
using System;
using System.Runtime.Remoting.Messaging;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Utilities;
using System.ComponentModel;
using System.Windows.Threading;
using System.Timers;
using System.Threading;

namespace WPF
{
	/// <summary>
	/// Interaction logic for ZenvoriaProgressDialog.xaml
	/// </summary>
	public partial class ZenvoriaProgressDialog : Window, INotifyPropertyChanged
	{
		private WorkHandler _workHandler;
		private AsyncCallback _callBack;
		private AsyncCallback _nativeCallBack;
		private IProgress _worker;
		private System.Timers.Timer t;
		private string _percentage;

		public static readonly DependencyProperty ZENVORIAProgressDialogFillBrushProperty =
			 DependencyProperty.Register("ZENVORIAProgressDialogFillBrush", typeof(System.Windows.Media.Brush), typeof(ZenvoriaProgressDialog));

		public Brush ZENVORIAProgressDialogFillBrush
		{
			get { return (Brush)GetValue(ZENVORIAProgressDialogFillBrushProperty); }
			set { SetValue(ZENVORIAProgressDialogFillBrushProperty, value); }
		}

		public static readonly DependencyProperty RotateAnglePerTimerTickProperty =
			 DependencyProperty.Register("RotateAnglePerTimerTick", typeof(int), typeof(ZenvoriaProgressDialog));

		public int RotateAnglePerTimerTick
		{
			get { return (int)GetValue(RotateAnglePerTimerTickProperty); }
			set { SetValue(RotateAnglePerTimerTickProperty, value); }
		}

		public string Percentage
		{
			get { return _percentage; }
			set
			{
				_percentage = value;
				PropertyChanged(this, new PropertyChangedEventArgs("Percentage"));
			}
		}

		public event PropertyChangedEventHandler PropertyChanged = delegate { };

		private ZenvoriaProgressDialog(Window ownerWindow)
		{
			// With no owner given, the application's main window becomes the owner.
			Owner = ownerWindow ?? Application.Current.MainWindow;
			InitializeComponent();
			VisualizeTimer();
			// System.Timers.Timer raises Elapsed on a thread-pool thread, so Timer_Elapsed must
			// hand the rotation to the Dispatcher.
			t = new System.Timers.Timer(100);
			t.Elapsed += new ElapsedEventHandler(Timer_Elapsed);
		}

		private void ZenvoriaProgressDialog_Loaded(object sender, RoutedEventArgs e)
		{
			// An unset step defaults to 10 degrees, which at one tick per 100 ms gives 100 degrees
			// per second.
			if (RotateAnglePerTimerTick == 0)
				RotateAnglePerTimerTick = 10;
			// The work starts only after the window has loaded, because Init's ShowDialog call
			// blocks until the window closes.
			_workHandler.BeginInvoke(_nativeCallBack, null);
		}

		private void Timer_Elapsed(object sender, ElapsedEventArgs e)
		{
			Dispatcher.BeginInvoke(DispatcherPriority.Send, (Action)(VisualizeTimer));
		}

		public static void ShowDialog(Window ownerWindow, IProgress worker, AsyncCallback callback)
		{
			var dialog = new ZenvoriaProgressDialog(ownerWindow);
			dialog.Init(callback, worker);
		}

		public static void ShowDialog(Window ownerWindow, IProgress worker)
		{
			ShowDialog(ownerWindow, worker, worker.Callback);
		}

		public static void ShowDialog(IProgress worker)
		{
			ShowDialog(null, worker);
		}

		/// <summary>
		/// Hooks the worker to the dialog, starts the spinner and shows the dialog; the work starts
		/// once the window has loaded.
		/// </summary>
		private void Init(AsyncCallback callBack, IProgress worker)
		{
			_callBack = callBack;
			_worker = worker;
			_workHandler = worker.WorkerMethod;
			_nativeCallBack = NativeCallBackMethod;
			_worker.Progress += _worker_Progress;
			t.Start();
			ShowDialog();
		}

		private void _worker_Progress(ProgressEventArgs e)
		{
			// Invoke is synchronous, so the reporting thread waits until the percentage has been
			// updated.
			Dispatcher.Invoke(DispatcherPriority.Normal, new ProgressUpdater(UpdateProgress), e);
		}

		private delegate void ProgressUpdater(ProgressEventArgs e);

		private void NativeCallBackMethod(IAsyncResult ar)
		{
			var ar2 = ar as AsyncResult;
			try
			{
				if (ar2 != null)
				{
					// EndInvoke rethrows any exception from the worker method; in that case the
					// caller's callback, stopping the timer and closing the window are all
					// skipped.
					if (!ar2.EndInvokeCalled)
						Dispatcher.Invoke(DispatcherPriority.Normal,
							 new System.Action(() => _workHandler.EndInvoke(ar)));
				}
				else _workHandler.EndInvoke(ar);
			}
			catch
			{
				throw;
			}
			// The caller's callback runs on the completion thread, before the window closes.
			if (_callBack != null)
				_callBack(ar);
			t.Enabled = false;
			Dispatcher.Invoke(DispatcherPriority.Normal, (Action)Close);
		}

		private void UpdateProgress(ProgressEventArgs e)
		{
			// When TotalSteps is zero or less, the text is cleared instead of dividing; the P
			// format shows a ratio multiplied by 100.
			if (e.TotalSteps > 0)
				Percentage = string.Format("{0:P}", (e.CurrentStep / e.TotalSteps));
			else Percentage = "";
		}

		private void VisualizeTimer()
		{
			_rotateTransform.Angle += RotateAnglePerTimerTick;
		}
	}
}
