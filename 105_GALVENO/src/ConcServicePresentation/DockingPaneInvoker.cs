using System;
using System.Diagnostics;

namespace GALVENO.ConcServicePresentation
{
    /// <summary>
    /// One dated profile entry. Type distinguishes the two entry kinds that SolutionOptions
    /// produces.
    /// </summary>
    internal class DockingPaneInvoker
    {
        internal string Name
        {
            [DebuggerStepThrough, DebuggerNonUserCode]
            get {
                return name;
            }
            [DebuggerStepThrough, DebuggerNonUserCode]
            set {
                name = value;
            }
        }

        internal string Type
        {
            [DebuggerNonUserCode, DebuggerStepThrough]
            get {
                return type;
            }
            [DebuggerStepThrough, DebuggerNonUserCode]
            set {
                type = value;
            }
        }

        /// <summary>
        /// SolutionOptions stores this after parsing with AdjustToUniversal and two further
        /// adjustments.
        /// </summary>
        internal DateTime Date
        {
            [DebuggerStepThrough, DebuggerNonUserCode]
            get {
                return date;
            }
            [DebuggerNonUserCode, DebuggerStepThrough]
            set {
                date = value;
            }
        }

        private string name;
        private string type;
        private DateTime date;
        public DockingPaneInvoker() {
                        
        }
    }
}
