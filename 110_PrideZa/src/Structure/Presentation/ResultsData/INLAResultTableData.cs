namespace PrideZa.Structure.Presentation.ResultsData
{
    /// <summary>
    /// One row of a nonlinear analysis result table, with one entry for each evaluated section
    /// position.
    /// </summary>
    public interface INLAResultTableData
    {
        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        /// <value>
        /// The identifier.
        /// </value>
        int SectionId { get; set; }

        /// <summary>
        /// Gets or sets the group.
        /// </summary>
        /// <value>
        /// The group.
        /// </value>
        string Group { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        string Name { get; set; }

        /// <summary>
        /// Gets or sets the relative position x.
        /// </summary>
        /// <value>
        /// The relative position x.
        /// </value>
        double PositionX { get; set; }

        /// <summary>
        /// Gets or sets the status.
        /// </summary>
        /// <value>
        /// The status.
        /// </value>
        bool Status { get; set; }
    }
}
