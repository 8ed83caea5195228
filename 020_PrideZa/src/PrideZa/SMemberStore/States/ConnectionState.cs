namespace PrideZa.SMemberStore.States
{
    /// <summary>
    /// To store state of said connection
    /// </summary>
    public class ConnectionState
    {
        /// <summary>
        /// Ctor
        /// </summary>
        public ConnectionState()
            : base()
        {
            IsEdited = false;
            IsCalculated = false;
            IsConProjectChange = false;
        }

        /// <summary>
        /// Ctor
        /// </summary>
        /// <param name="cp">ConnectionState object</param>
        public ConnectionState(ConnectionState cp) :
    base()
        {
            this.IsCalculated = cp.IsCalculated;
            this.IsEdited = false;
            this.IsConProjectChange = cp.IsConProjectChange;
        }

		#region Public Properties

		/// <summary>
		/// Has parameters that tells if the Connection was Edited 
		/// </summary>
		public bool IsEdited
        {
            get;
            private set;
        }

        /// <summary>
        /// Has parameters that tells if the Connection was Calculated 
        /// </summary>
        /// <summary>Whether the connection has results to keep: it was calculated (051's ProjectService archives them on save).</summary>
        public bool HasResults => IsCalculated;

        public bool IsCalculated
        {
            get;
            set;
        }

        /// <summary>
        /// Has parameters that tells if the Connection has any difference to saved project
        /// </summary>
        public bool IsConProjectChange
        {
            get;
            set;
        }
        #endregion

        #region Public Methods

		/// <summary>
		/// Sets IsEdited and IsConProjectChange
		/// </summary>
		/// <param name="newVal"></param>
		public void SetEdited(bool newVal)
        {
            IsEdited = newVal;
			// Clearing the edit flag does not clear the project-change flag when the connection is
			// calculated. For example, with IsCalculated true, SetEdited(false) leaves
			// IsConProjectChange true.
			IsConProjectChange = this.IsCalculated || newVal;
        }
        #endregion

        #region Public State Methods
        /// <summary>
        /// Clear state from the connection
        /// </summary>
        /// <returns> Connection parameters in new state with cleared Edit and project change values</returns>
        public ConnectionState GetNotDirtyState()
        {
			// A state that is not calculated is returned as the same instance, with its flags left
			// as they are.
			if (this.IsCalculated)
			{
				var cs = new ConnectionState(this);
				// The private setter is reachable here because this code is inside the same class.
				cs.IsEdited = false;
				cs.IsConProjectChange = false;
				return cs;
			}
			return this;
           
        }
		#endregion
	}
}
