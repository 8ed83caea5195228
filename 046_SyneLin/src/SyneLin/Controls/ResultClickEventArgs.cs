namespace SyneLin.Controls
{
    using System;

    /// <summary>
    /// Result of a footer button of a <see cref="SimpleWindow"/>.
    /// </summary>
    public class ResultClickEventArgs : EventArgs
    {
        public ResultClickEventArgs(bool? dialogResult)
        {
            this.DialogResult = dialogResult;
        }

        /// <summary>
        /// Gets true for OK or Yes, false for Cancel or No.
        /// </summary>
        public bool? DialogResult { get; }

        /// <summary>
        /// Gets true for OK or Yes, false for Cancel or No (<see cref="DialogResult"/>).
        /// </summary>
        public bool? Result => this.DialogResult;
    }
}
