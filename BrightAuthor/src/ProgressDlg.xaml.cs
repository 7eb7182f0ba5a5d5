namespace BrightAuthor
{
    using System;
    using System.ComponentModel;
    using System.Threading;
    using System.Windows;
    using System.Windows.Threading;

    /// <summary>
    /// Interaction logic for ProgressDlg.xaml
    /// </summary>
    public partial class ProgressDlg : Window
    {
        /// <summary>
        /// Indicates whether the background operation is still running.
        /// </summary>
        private volatile bool _isBusy;

        /// <summary>
        /// Gets or sets the worker.
        /// </summary>
        /// <value>The worker.</value>
        private BackgroundWorker _worker;

        /// <summary>
        /// Gets or sets the label.
        /// </summary>
        /// <value>The label.</value>
        public string Label 
        {
            get 
            {
                return this.TextLabel.Text;  
            }
            set 
            {
                this.TextLabel.Text = value;
            }
        }

        /// <summary>
        /// Gets or sets the sub label.
        /// </summary>
        /// <value>The sub label.</value>
        public string SubLabel
        {
            get
            {
                return this.SubTextLabel.Text;
            }
            set
            {
                this.SubTextLabel.Text = value;
            }
        }

        /// <summary>
        /// Gets the result of the operation
        /// </summary>
        /// <value>The result.</value>
        internal ProgressDlgResult Result { get; private set; }

        /// <summary>
        /// Initialises a new instance of the <see cref="ProgressDlg"/> class.
        /// </summary>
        public ProgressDlg(ProgressDlgSettings settings)
        {
            this.InitializeComponent();

            // A null settings object falls back to the label-only layout, so callers may pass null
            // freely.
            if (settings == null)
            {
                settings = ProgressDlgSettings.WithLabelOnly;
            }

            // The progress bar moves down to clear the sub label, which sits 18 below the main
            // label in the XAML. The window grows by 10 to keep the bottom spacing.
            double topPadding;
            if (settings.ShowSubLabel)
            {
                topPadding = 38;
                this.Height = 110;
                this.SubTextLabel.Visibility = Visibility.Visible;
            }
            else
            {
                topPadding = 22;
                this.Height = 100;
                this.SubTextLabel.Visibility = Visibility.Collapsed;
            }

            // The right margin of 74 leaves room for the 68-wide cancel button plus a 6 gap.
            // Without the button, the bar spans the full width.
            double rightPadding;
            if (settings.ShowCancelButton)
            {
                rightPadding = 74;
                this.CancelButton.Visibility = Visibility.Visible;
            }
            else
            {
                rightPadding = 0;
                this.CancelButton.Visibility = Visibility.Collapsed;
            }

            this.ProgressBar.Margin = new Thickness(0, topPadding, rightPadding, 0);
            this.ProgressBar.IsIndeterminate = settings.ShowProgressBarIndeterminate;
        }

        /// <summary>
        /// Executes the specified workload.
        /// </summary>
        /// <param name="operation">The operation.</param>
        internal ProgressDlgResult Execute(object operation)
        {
            // Checked before any worker is created, so a null operation throws at the call site
            // and never shows the window.
            if (operation == null)
            {
                throw new ArgumentNullException("operation");
            }

            // Assigned by the completion handler before the close is queued, so it already holds
            // the outcome when ShowDialog returns.
            ProgressDlgResult result = null;

            // Set before the window is shown, so OnClosing refuses every close, including the
            // title bar button, until the worker finishes.
            this._isBusy = true;
            this._worker = new BackgroundWorker();

            // allows background to report on the progress
            this._worker.WorkerReportsProgress = true;
            // Required for the cancel button: BackgroundWorker.CancelAsync throws
            // InvalidOperationException when this is false.
            this._worker.WorkerSupportsCancellation = true;

            // Runs on a thread pool thread. The operation is matched against each supported
            // delegate type in turn. An unsupported type, or any exception from the operation, is
            // caught by BackgroundWorker and reported as the result's Error rather than thrown to
            // the caller.
            this._worker.DoWork += (s, e) =>
            {
                var action = operation as Action;
                if (action != null)
                {
                    action();
                    return;
                }

                var actionWithWorker = operation as Action<BackgroundWorker>;
                if (actionWithWorker != null)
                {
                    actionWithWorker(s as BackgroundWorker);
                    return;
                }

                var actionWithWorkerAndArgs = operation as Action<BackgroundWorker, DoWorkEventArgs>;
                if (actionWithWorkerAndArgs != null)
                {
                    // Operations that receive the event args can set e.Cancel, which makes the
                    // completed result report Cancelled instead of a value.
                    actionWithWorkerAndArgs(s as BackgroundWorker, e);
                    return;
                }

                var function = operation as Func<object>;
                if (function != null)
                {
                    e.Result = function();
                    return;
                }

                var functionWithWorker = operation as Func<BackgroundWorker, object>;
                if (functionWithWorker != null)
                {
                    e.Result = functionWithWorker(s as BackgroundWorker);
                    return;
                }

                var functionWithWorkerAndArgs = operation as Func<BackgroundWorker, DoWorkEventArgs, object>;
                if (functionWithWorkerAndArgs != null)
                {
                    e.Result = functionWithWorkerAndArgs(s as BackgroundWorker, e);
                    return;
                }

                throw new InvalidOperationException("Operation type is not supported");
            };

            // Raised on the UI thread. _isBusy is cleared inside the posted callback, immediately
            // before Close, because OnClosing would otherwise veto the close.
            this._worker.RunWorkerCompleted += (s, e) =>
            {
                // capture details of the result
                result = new ProgressDlgResult(e);

                // close the window
                this.Dispatcher.BeginInvoke(DispatcherPriority.Send, new SendOrPostCallback(_ =>
                {
                    this._isBusy = false;
                    this.Close();
                }), null);
            };

            // Raised on the UI thread. Updates stop once cancellation is requested, so the
            // cancelling message set by the cancel button stays visible.
            this._worker.ProgressChanged += (s, e) =>
            {
                if (!this._worker.CancellationPending)
                {
                    // only signal a progress update if we haven't started to cancel operation
                    this.SubLabel = e.UserState as string ?? String.Empty;
                    // Message-only Report overloads pass 0, so using them resets the bar to empty.
                    this.ProgressBar.Value = e.ProgressPercentage;
                }
            };

            // The worker starts before the window is shown. Progress and completion are posted to
            // the UI thread's dispatcher, so they run once ShowDialog is pumping messages.
            // ShowDialog then blocks until the completion handler closes the window.
            this._worker.RunWorkerAsync();

            // show dialog while background process is running
            this.ShowDialog();

            return result;
        }

        /// <summary>
        /// Handles the <see cref="CancelButton.Click"/> event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void OnCancelButtonClick(object sender, RoutedEventArgs e)
        {
            // CancelAsync only sets CancellationPending. The operation must poll for it, and the
            // window stays open until the worker actually ends. The button is disabled so
            // cancellation is requested once.
            if (this._worker != null && this._worker.WorkerSupportsCancellation)
            {
                this.SubLabel = BrightAuthorUtils.GetLocalizedString("ProgressDlgCancelMsg");
                this.CancelButton.IsEnabled = false;
                this._worker.CancelAsync();
            }
        }

        /// <summary>
        /// Handles the <see cref="Windows.Closing"/> event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.ComponentModel.CancelEventArgs"/> instance containing the event data.</param>
        private void OnClosing(object sender, CancelEventArgs e)
        {
            // if the background operation has been cancelled then allow window to close
            e.Cancel = this._isBusy;
        }

        /// <summary>
        /// Executes the specified workload on a background thread while showing a progress window.
        /// </summary>
        /// <param name="owner">The owner.</param>
        /// <param name="title">The title.</param>
        /// <param name="label">The label.</param>
        /// <param name="operation">The operation.</param>
        /// <returns>The result of the background operation</returns>
        internal static ProgressDlgResult Execute(
            Window owner,
            string title,
            string label,
            Action operation)
        {
            // Each typed overload forwards to ExecuteInternal. The static delegate type chosen
            // here decides which DoWork branch runs the operation.
            return ExecuteInternal(owner, title, label, operation, null);
        }

        /// <summary>
        /// Executes the specified workload on a background thread while showing a progress window.
        /// </summary>
        /// <param name="owner">The owner.</param>
        /// <param name="title">The title.</param>
        /// <param name="label">The label.</param>
        /// <param name="operation">The operation.</param>
        /// <param name="settings">The progress dlg settings.</param>
        /// <returns>The result of the background operation</returns>
        internal static ProgressDlgResult Execute(
            Window owner,
            string title,
            string label,
            Action operation,
            ProgressDlgSettings settings)
        {
            return ExecuteInternal(owner, title, label, operation, settings);
        }

        /// <summary>
        /// Executes the specified workload on a background thread while showing a progress window.
        /// </summary>
        /// <param name="owner">The owner.</param>
        /// <param name="title">The title.</param>
        /// <param name="label">The label.</param>
        /// <param name="operation">The operation.</param>
        /// <returns>The result of the background operation</returns>
        internal static ProgressDlgResult Execute(
            Window owner,
            string title,
            string label,
            Action<BackgroundWorker> operation)
        {
            return ExecuteInternal(owner, title, label, operation, null);
        }

        /// <summary>
        /// Executes the specified workload on a background thread while showing a progress window.
        /// </summary>
        /// <param name="owner">The owner.</param>
        /// <param name="title">The title.</param>
        /// <param name="label">The label.</param>
        /// <param name="operation">The operation.</param>
        /// <param name="settings">The progress dlg settings.</param>
        /// <returns>The result of the background operation</returns>
        internal static ProgressDlgResult Execute(
            Window owner,
            string title,
            string label,
            Action<BackgroundWorker> operation,
            ProgressDlgSettings settings)
        {
            return ExecuteInternal(owner, title, label, operation, settings);
        }

        /// <summary>
        /// Executes the specified workload on a background thread while showing a progress window.
        /// </summary>
        /// <param name="owner">The owner.</param>
        /// <param name="title">The title.</param>
        /// <param name="label">The label.</param>
        /// <param name="operation">The operation.</param>
        /// <returns>The result of the background operation</returns>
        internal static ProgressDlgResult Execute(
            Window owner,
            string title,
            string label,
            Action<BackgroundWorker, DoWorkEventArgs> operation)
        {
            return ExecuteInternal(owner, title, label, operation, null);
        }

        /// <summary>
        /// Executes the specified workload on a background thread while showing a progress window.
        /// </summary>
        /// <param name="owner">The owner.</param>
        /// <param name="title">The title.</param>
        /// <param name="label">The label.</param>
        /// <param name="operation">The operation.</param>
        /// <param name="settings">The progress dlg settings.</param>
        /// <returns>The result of the background operation</returns>
        internal static ProgressDlgResult Execute(
            Window owner,
            string title,
            string label,
            Action<BackgroundWorker, DoWorkEventArgs> operation,
            ProgressDlgSettings settings)
        {
            return ExecuteInternal(owner, title, label, operation, settings);
        }

        /// <summary>
        /// Executes the specified workload on a background thread while showing a progress window.
        /// </summary>
        /// <param name="owner">The owner.</param>
        /// <param name="title">The title.</param>
        /// <param name="label">The label.</param>
        /// <param name="operationWithResult">The operation.</param>
        /// <returns>The result of the background operation</returns>
        internal static ProgressDlgResult Execute(
            Window owner,
            string title,
            string label,
            Func<object> operationWithResult)
        {
            return ExecuteInternal(owner, title, label, operationWithResult, null);
        }

        /// <summary>
        /// Executes the specified workload on a background thread while showing a progress window.
        /// </summary>
        /// <param name="owner">The owner.</param>
        /// <param name="title">The title.</param>
        /// <param name="label">The label.</param>
        /// <param name="operationWithResult">The operation.</param>
        /// <param name="settings">The progress dlg settings.</param>
        /// <returns>The result of the background operation</returns>
        internal static ProgressDlgResult Execute(
            Window owner,
            string title,
            string label,
            Func<object> operationWithResult,
            ProgressDlgSettings settings)
        {
            return ExecuteInternal(owner, title, label, operationWithResult, settings);
        }

        /// <summary>
        /// Executes the specified workload on a background thread while showing a progress window.
        /// </summary>
        /// <param name="owner">The owner.</param>
        /// <param name="title">The title.</param>
        /// <param name="label">The label.</param>
        /// <param name="operationWithResult">The operation.</param>
        /// <returns>The result of the background operation</returns>
        internal static ProgressDlgResult Execute(
            Window owner,
            string title,
            string label,
            Func<BackgroundWorker, object> operationWithResult)
        {
            return ExecuteInternal(owner, title, label, operationWithResult, null);
        }

        /// <summary>
        /// Executes the specified workload on a background thread while showing a progress window.
        /// </summary>
        /// <param name="owner">The owner.</param>
        /// <param name="title">The title.</param>
        /// <param name="label">The label.</param>
        /// <param name="operationWithResult">The operation.</param>
        /// <param name="settings">The progress dlg settings.</param>
        /// <returns>The result of the background operation</returns>
        internal static ProgressDlgResult Execute(
            Window owner,
            string title,
            string label,
            Func<BackgroundWorker, object> operationWithResult,
            ProgressDlgSettings settings)
        {
            return ExecuteInternal(owner, title, label, operationWithResult, settings);
        }

        /// <summary>
        /// Executes the specified workload on a background thread while showing a progress window.
        /// </summary>
        /// <param name="owner">The owner.</param>
        /// <param name="title">The title.</param>
        /// <param name="label">The label.</param>
        /// <param name="operationWithResult">The operation.</param>
        /// <returns>The result of the background operation</returns>
        internal static ProgressDlgResult Execute(
            Window owner,
            string title,
            string label,
            Func<BackgroundWorker, DoWorkEventArgs, object> operationWithResult)
        {
            return ExecuteInternal(owner, title, label, operationWithResult, null);
        }

        /// <summary>
        /// Executes the specified workload on a background thread while showing a progress window.
        /// </summary>
        /// <param name="owner">The owner.</param>
        /// <param name="title">The title.</param>
        /// <param name="label">The label.</param>
        /// <param name="operationWithResult">The operation.</param>
        /// <param name="settings">The progress dlg settings.</param>
        /// <returns>The result of the background operation</returns>
        internal static ProgressDlgResult Execute(
            Window owner,
            string title,
            string label,
            Func<BackgroundWorker, DoWorkEventArgs, object> operationWithResult,
            ProgressDlgSettings settings)
        {
            return ExecuteInternal(owner, title, label, operationWithResult, settings);
        }

        /// <summary>
        /// Executes the specified workload on a background thread while showing a progress window.
        /// </summary>
        /// <param name="owner">The owner.</param>
        /// <param name="title">The title.</param>
        /// <param name="label">The label.</param>
        /// <param name="operation">The operation.</param>
        /// <param name="successOperation">Result to call on operation success</param>
        /// <param name="failureOperation">Result to call on operation failure</param>
        /// <param name="cancelledOperation">Result to call on operation cancellation</param>
        internal static void Execute(
            Window owner,
            string title,
            string label,
            Action operation,
            Action<ProgressDlgResult> successOperation,
            Action<ProgressDlgResult> failureOperation = null,
            Action<ProgressDlgResult> cancelledOperation = null)
        {
            // Cancellation is tested before failure. If the matching callback is null, control
            // falls through to successOperation, which can therefore receive a cancelled or failed
            // result.
            var result = ProgressDlg.ExecuteInternal(owner, title, label, operation, null);

            if (result.Cancelled && cancelledOperation != null)
            {
                cancelledOperation(result);
                return;
            }

            if (result.OperationFailed && failureOperation != null)
            {
                failureOperation(result);
                return;
            }

            // successOperation may also be null, in which case the outcome is discarded.
            successOperation?.Invoke(result);
        }

        /// <summary>
        /// Executes the specified workload on a background thread while showing a progress window.
        /// </summary>
        /// <param name="owner">The owner.</param>
        /// <param name="title">The title.</param>
        /// <param name="label">The label.</param>
        /// <param name="operation">The operation.</param>
        /// <returns>The result of the background operation</returns>
        internal static ProgressDlgResult ExecuteInternal(
            Window owner, 
            string title, 
            string label,
            object operation,
            ProgressDlgSettings settings)
        {
            // Owner may be null. The XAML centres the window on its owner when one is set.
            var progressWindow = new ProgressDlg(settings) { Owner = owner };

            // An empty title or label keeps the XAML defaults: the title "Progress" and a blank
            // label.
            if (!string.IsNullOrEmpty(title))
            {
                progressWindow.Title = title;    
            }

            if (!string.IsNullOrEmpty(label))
            {
                progressWindow.Label = label;
            }

            // Blocks on the calling thread until the operation has finished and the window has
            // closed.
            return progressWindow.Execute(operation);
        }

        /// <summary>
        /// Checks for pending cancellation and signals DoWork event arg if cancellation is pending
        /// </summary>
        /// <param name="worker">The Worker.</param>
        /// <param name="e">The DoWork event arge.</param>
        /// <returns>
        /// true if a cancellation was pending
        /// </returns>
        internal static bool CheckForPendingCancellation(BackgroundWorker worker, DoWorkEventArgs e)
        {
            // e.Cancel is only ever set here, never cleared, so once true the method keeps
            // returning true. The caller should return from DoWork, so completion reports
            // Cancelled.
            if (worker.WorkerSupportsCancellation && worker.CancellationPending)
            {
                e.Cancel = true;
            }

            return e.Cancel;
        }

        /// <summary>
        /// The WorkerReportsProgress guard matters because BackgroundWorker.ReportProgress throws
        /// InvalidOperationException when progress reporting is off. The worker created by Execute
        /// always has it on.
        /// </summary>
        internal static void Report(BackgroundWorker worker, string message)
        {
            if (worker.WorkerReportsProgress)
            {
                worker.ReportProgress(0, message);
            }
        }

        /// <summary>
        /// Formatting happens on the worker thread. A FormatException here ends the operation and
        /// shows up as the result's Error.
        /// </summary>
        internal static void Report(BackgroundWorker worker, string format, params object[] arg)
        {
            if (worker.WorkerReportsProgress)
            {
                worker.ReportProgress(0, string.Format(format, arg));
            }
        }

        internal static void Report(BackgroundWorker worker, int percentProgress, string message)
        {
            if (worker.WorkerReportsProgress)
            {
                worker.ReportProgress(percentProgress, message);
            }
        }

        internal static void Report(BackgroundWorker worker, int percentProgress, string format, params object[] arg)
        {
            if (worker.WorkerReportsProgress)
            {
                worker.ReportProgress(percentProgress, string.Format(format, arg));
            }
        }

        /// <summary>
        /// Checks for pending cancellation and signals DoWork event arg if cancellation is pending,
        /// otherwise reports the progress message.
        /// </summary>
        /// <param name="worker">The Worker.</param>
        /// <param name="e">The DoWork event arge.</param>
        /// <param name="message">The progress message to report.</param>
        /// <returns>
        /// true if a cancellation was pending
        /// </returns>
        internal static bool ReportWithCancellationCheck(
            BackgroundWorker worker, 
            DoWorkEventArgs e, 
            string message)
        {
            // Cancellation is checked first. When it is pending, no message is reported and the
            // caller gets true so it can stop.
            if (CheckForPendingCancellation(worker, e))
            {
                return true;
            }

            if (worker.WorkerReportsProgress)
            {
                worker.ReportProgress(0, message);
            }

            return false;
        }

        internal static bool ReportWithCancellationCheck(
            BackgroundWorker worker,
            DoWorkEventArgs e,
            string format,
            params object[] arg)
        {
            if (CheckForPendingCancellation(worker, e))
            {
                return true;
            }

            if (worker.WorkerReportsProgress)
            {
                worker.ReportProgress(0, string.Format(format, arg));
            }

            return false;
        }

        internal static bool ReportWithCancellationCheck(
            BackgroundWorker worker,
            DoWorkEventArgs e,
            int percentProgress,
            string message)
        {
            if (CheckForPendingCancellation(worker, e))
            {
                return true;
            }

            if (worker.WorkerReportsProgress)
            {
                worker.ReportProgress(percentProgress, message);
            }

            return false;
        }

        internal static bool ReportWithCancellationCheck(
            BackgroundWorker worker,
            DoWorkEventArgs e,
            int percentProgress,
            string format,
            params object[] arg)
        {
            if (CheckForPendingCancellation(worker, e))
            {
                return true;
            }

            if (worker.WorkerReportsProgress)
            {
                worker.ReportProgress(percentProgress, string.Format(format, arg));
            }

            return false;
        }
    }
}
