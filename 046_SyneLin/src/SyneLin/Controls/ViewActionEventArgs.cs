using System;

namespace SyneLin.Controls
{
    /// <summary>
    /// The view action (a viewport's <c>ViewActionMode</c>, by name) that the 3D view's tool bar unchecked.
    /// </summary>
    public class ViewActionEventArgs : EventArgs
    {
        public ViewActionEventArgs(string action)
        {
            Action = action;
        }

        /// <summary>The name of the view action.</summary>
        public string Action { get; }

        /// <summary>The name of the view action (<see cref="Action"/>).</summary>
        public string ActionName => Action;
    }
}
