namespace SyneLin.Connections.Param
{
    using SyneLin.Connections.Data;
    using SyneLin.Connections.Model;
    using GALVENO.StructModel.Structure;

    /// <summary>
    /// Class for LineSupport parameters.
    /// </summary>
	public class LineSupportParam : ConnectionParamBase, ILineSupportParam, IConnectionPartData
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LineSupportParam"/> class.
        /// </summary>
        public LineSupportParam() : base()
        {
        }

          /// <summary>Gets or sets the OperationId.</summary>
        public int OperationId { get; set; }

        /// <summary>Gets or sets the name.</summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the connection part is active. Inactive part is not analysed.
        /// </summary>
        public bool IsActive { get; set; }

        /// <summary>
        /// Gets or sets the supported plate.
        /// </summary>
        public IPlate SupportedPlate { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether configure the part as full length of member.
        /// </summary>
        public bool FullMemberLength { get; set; }

        /// <summary>
        /// Gets or sets the left support expansion in case of full length (negative value supported).
        /// </summary>
        public double SupportXposition { get; set; }

        /// <summary>
        /// Gets or sets defines support length in case when FullMemberLength is false (positive value mandatory).
        /// </summary>
        public double SupportLength { get; set; }

        /// <summary>
        /// Gets or sets a value indicating the type of line support.
        /// </summary>
        public SupportType LineSupportType { get; set; }

        /// <summary>
        /// Gets or sets a value indicating the discrete spacing.
        /// </summary>
        public double DiscreteSpacing { get; set; }

        /// <summary>
        /// Gets or sets a torsional restraint in the support.
        /// </summary>
        public ISupportGeneral TorsionalRestraint { get; set; }

        /// <summary>
        /// Gets or sets a lateral torsional restraint in the support.
        /// </summary>
        public ISupportGeneral LateralRestraint { get; set; }
    }
}
