namespace PrideZa.SMember.Wizard.WizardModel
{
	using System.Collections.Generic;
	using SyneLin.WsLibCssService;

	/// <summary>
	/// Node Topology.
	/// </summary>
	public class NodeTopology
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NodeTopology"/> class.
        /// </summary>
        public NodeTopology()
        {
            // Starts empty so beams can be appended straight away; the setter may still replace it
            // with null.
            this.ConnectedBeams = new List<ConnectedBeam>();
        }

        /// <summary>
        /// Gets or sets Node.
        /// </summary>
        public int Node { get; set; }

        /// <summary>
        /// Gets or sets MainMemberOrientation.
        /// </summary>
        public Direction MainMemberOrientation { get; set; }

        /// <summary>
        /// Gets or sets beam x design
        /// </summary>
        public Direction BeamXDesign { get; set; }

        /// <summary>
        /// Gets or sets beam y design
        /// </summary>
		public Direction BeamYDesign { get; set; }

		/// <summary>
		/// Gets or sets column design
		/// </summary>
		public Direction ColumnDesign { get; set; }

		/// <summary>
		/// Gets or sets ConnectedBeams.
		/// </summary>
		public List<ConnectedBeam> ConnectedBeams { get; set; }

        /// <summary>
        /// CrossSection for X direction
        /// </summary>
		public CrossSectionData CrossSectionX { get; set; }

		/// <summary>
		/// CrossSection for Y direction
		/// </summary>
		public CrossSectionData CrossSectionY { get; set; }

		/// <summary>
		/// CrossSection for Z direction
		/// </summary>
		public CrossSectionData CrossSectionZ { get; set; }

		/// <summary>
		/// Gets a name
		/// </summary>
		public string Name => "Node" + this.Node;
	}
}
