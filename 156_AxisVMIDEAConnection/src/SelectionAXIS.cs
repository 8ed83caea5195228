/*
 * Holds two integer lists, node ids and beam ids, which the constructor creates empty and the
 * properties expose or replace directly.
 */
using System.Collections.Generic;

namespace AxisVM_IDEA_Connection
{
    /// <summary>
    /// Summary description for SelectionAXIS.
    /// </summary>
    internal class SelectionAXIS
    {
        private System.Collections.Generic.List<int> selNodes;
        private System.Collections.Generic.List<int> selBeams;

        #region Constructor

        internal SelectionAXIS()
        {
            selNodes = new System.Collections.Generic.List<int>();
            selBeams = new System.Collections.Generic.List<int>();
        }

        #endregion

        #region Get'set

        /// <summary>
        /// The setters accept any list, null included, so readers of Count cannot assume a non-null
        /// list after a set.
        /// </summary>
        internal System.Collections.Generic.List<int> SelNodes
        {
            get { return selNodes; }
            set { selNodes = value; }
        }

        internal System.Collections.Generic.List<int> SelBeams
        {
            get { return selBeams; }
            set { selBeams = value; }
        }

        #endregion
    }
}
