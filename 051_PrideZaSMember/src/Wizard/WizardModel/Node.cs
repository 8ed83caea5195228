namespace PrideZa.SMember.Wizard.WizardModel
{
	using CI.Common;

	/// <summary>
	/// Node
	/// </summary>
	public class Node : Model
    {
        /// <summary>
        /// Coordinates raise change notifications so bound views update when a node moves; MemberId
        /// and ID do not notify.
        /// </summary>
        private double x;
        private double y;
		private double z;

		/// <summary>
		/// Initializes a new instance of the <see cref="Node"/> class.
		/// </summary>
		public Node()
        {
        }

        /// <summary>
        /// Gets or sets Member.
        /// </summary>
        public int? MemberId { get; set; }

        /// <summary>
        /// Gets or sets X.
        /// </summary>
        public double X
        {
            get { return this.x; }
            set { this.x = value; this.NotifyPropertyChanged(nameof(this.X)); }
        }

        /// <summary>
        /// Gets or sets Y.
        /// </summary>
        public double Y
        {
            get { return this.y; }
            set { this.y = value; this.NotifyPropertyChanged(nameof(this.Y)); }
        }

        /// <summary>
        /// Gets or sets Z.
        /// </summary>
        public double Z
        {
            get { return this.z; }
            set { this.z = value; this.NotifyPropertyChanged(nameof(this.Z)); }
        }
    }
}
