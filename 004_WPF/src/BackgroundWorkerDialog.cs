/*
 * Shows a modal progress dialog while an Action runs in the background, and hides the dialog when
 * the work completes. Most constructors set up a BackgroundWorker whose DoWork calls the Action
 * and whose RunWorkerCompleted hides the dialog and sets _finished. Run starts the worker and then
 * blocks the caller in ShowDialog. The IProgress constructor puts the dialog in percentage mode
 * and passes the worker's step events on through ReportProgress. The Dispatcher constructor
 * instead queues the Action on a given Dispatcher and closes the dialog once that dispatcher goes
 * idle. Dispose releases the dialog and the busy cursor.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Threading;
using Utilities;

namespace WPF
{
    public class BackgroundWorkerDialog : IDisposable
    {
        #region Private Fields

        private BackgroundWorker _backgroundWorker;
        private ZenvoriaAnimProgressDialog _dialog;
        private BusyCursor _busyCursor;
        /// <summary>
        /// Set once the work has completed. UnHide reads it so that a finished dialog is not shown
        /// again.
        /// </summary>
        private bool _finished;
        private Action _action;

        #endregion Private Fields

        #region Public Properties

        /// <summary>
        /// Gets or sets the action that should be performed when the BackgroundWorker DoWork event fires.
        /// This method is blocking until finished.
        /// </summary>
        public Action Action
        {
            get
            {
                return _action;
            }
            set
            {
                if (value != _action)
                {
                    // Removing the handler before adding it keeps exactly one DoWork subscription,
                    // however often Action is changed. DoWork reads Action when it fires, so the
                    // latest value is the one that runs.
                    _backgroundWorker.DoWork -= DoWork;
                    _action = value;
                    _backgroundWorker.DoWork += DoWork;
                }
            }
        }

        #endregion Public Properties

        #region Private Methods

        private void DoWork(object sender, DoWorkEventArgs e)
        {
            Action.Invoke();
        }

        #endregion Private Methods

        #region Public Constructors

        /// <param name="owner">The owner window of the dialog.</param>
        /// <param name="baseText">The base text displayed. 0, 1, 2 or 3 dots are added to this string as the dialog is running</param>
        public BackgroundWorkerDialog(Window owner, string baseText)
        {
            _finished = false;
            _dialog = new ZenvoriaAnimProgressDialog(baseText, ProgressMode.StaticText);
            _dialog.Owner = owner;

            _dialog.Topmost = true;
            _backgroundWorker = new BackgroundWorker();
            _backgroundWorker.RunWorkerCompleted += (sender, e) =>
                {
                    Hide();
                    _finished = true;
                    // A failed Action is surfaced by wrapping e.Error and throwing it from this
                    // handler. By then the dialog has already been hidden and marked finished.
                    if (e.Error != null)
                        throw new InvalidOperationException("The background operation failed.", e.Error);
                };
        }

        /// <param name="owner">The owning/parent Window</param>
        /// <param name="action">The blocking action to be performed on a background thread</param>
        /// <param name="autoRun">Should the action be executed at once on another thread? If false, it is possible to do it later</param>
        /// <param name="baseText">The text in the dialog.</param>
        public BackgroundWorkerDialog(Window owner, Action action, string baseText, bool autoRun)
            : this(owner, baseText)
        {
            Action = action;
            if (autoRun)
                Run();
        }

        public BackgroundWorkerDialog(Window owner, Action action, string baseText, bool autoRun, Dispatcher dispatcherUsed)
            : this(owner, action, baseText, false)
        {

            _busyCursor = new BusyCursor();

            _backgroundWorker = null;

            // Once the dispatcher has no more queued work, such as after the action queued below,
            // the dialog is closed and marked finished.
            dispatcherUsed.Hooks.DispatcherInactive += (sender, e) =>
            {
                _dialog.Close();
                _finished = true;
            };

            // BeginInvoke only queues the action, so ShowDialog is reached at once. It blocks
            // until the inactive hook closes the dialog.
            dispatcherUsed.BeginInvoke(action);
            _dialog.ShowDialog();
        }

        public BackgroundWorkerDialog(Window owner, IProgress worker, bool autoRun)
        {
            _finished = false;
            _dialog = new ZenvoriaAnimProgressDialog(string.Empty, ProgressMode.Percentage);
            _dialog.Owner = owner;
            
            _dialog.Topmost = true;
            worker.Progress += new ProgressHandler(worker_Progress);
            _backgroundWorker = new BackgroundWorker();
            _backgroundWorker.WorkerReportsProgress = true;
            _backgroundWorker.ProgressChanged += new ProgressChangedEventHandler(backgroundWorker_ProgressChanged);
            _backgroundWorker.RunWorkerCompleted += (sender, e) =>
                {
                    Hide();
                    _finished = true;
                    if (e.Error != null)
                        throw new InvalidOperationException("The background operation failed.", e.Error);
                };
            // Action is assigned only after the worker exists, because the setter subscribes
            // DoWork on _backgroundWorker.
            Action = worker.WorkerMethod;

            if (autoRun)
                Run();
        }

        #endregion Public Constructors

        #region Private Methods

        void backgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            _dialog.UpdatePercentage(e.ProgressPercentage);
        }

        void worker_Progress(ProgressEventArgs e)
        {
            // Guards against a zero step total before dividing. ReportProgress raises
            // ProgressChanged, which passes the percentage to the dialog.
            if (e.TotalSteps > 0)
            {
                _backgroundWorker.ReportProgress((int)(e.CurrentStep / e.TotalSteps * 100));
            }
        }

        #endregion Private Methods

        #region Public Methods
        public void Run()
        {
            // The worker is started before ShowDialog because ShowDialog blocks the caller until
            // the dialog goes away.
            _busyCursor = new BusyCursor();
            _backgroundWorker.RunWorkerAsync();
            _dialog.ShowDialog();
        }

        public void Hide()
        {
            if (_dialog != null)
                _dialog.Hide();
        }

        public void UnHide()
        {
            if (_dialog != null && !_finished)
                _dialog.Show();
        }

        public void Dispose()
        {
            if (_dialog != null)
                _dialog.Dispose();
            if (_busyCursor != null)
                _busyCursor.Dispose();
        }

        #endregion Public Methods
    }
}
