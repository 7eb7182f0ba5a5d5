namespace BrightAuthor
{
    using System;
    using System.ComponentModel;

    /// <summary>
    /// Exactly one outcome is recorded: Cancelled, Error, or Result. Result stays null for
    /// cancelled or failed runs and for operations that return nothing.
    /// </summary>
    internal class ProgressDlgResult
    {
        public ProgressDlgResult(RunWorkerCompletedEventArgs e)
        {
            // Cancelled and Error must be checked before Result, because
            // RunWorkerCompletedEventArgs.Result throws when the run was cancelled or failed.
            if (e.Cancelled)
            {
                this.Cancelled = true;
            }
            else if (e.Error != null)
            {
                this.Error = e.Error;
            }
            else
            {
                this.Result = e.Result;
            }
        }

        /// <summary>
        /// Gets the result of the operation
        /// </summary>
        /// <value>The result.</value>
        public object Result { get; private set; }

        /// <summary>
        /// Gets a value indicating whether the user has cancelled the background operation.
        /// </summary>
        /// <value><c>True</c> if cancelled; otherwise, <c>false</c>.</value>
        public bool Cancelled { get; private set; }

        /// <summary>
        /// Gets the error.
        /// </summary>
        /// <value>The error.</value>
        public Exception Error { get; private set; }

        /// <summary>
        /// Gets a value indicating whether operation failed with exception.
        /// </summary>
        /// <value>The <c>true</c> if the operation failed with exception; otherwise, <c>false</c>.</value>
        public bool OperationFailed => this.Error != null;
    }
}
