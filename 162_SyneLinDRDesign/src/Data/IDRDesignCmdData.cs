namespace SyneLin.DRDesign.Data
{
    /// <summary>
    /// The data of one script command of the DR model (a wall, a reinforcement, a load case...), as
    /// the editor's library items hand it over and take it back.
    /// </summary>
    public interface IDRDesignCmdData
    {
        /// <summary>Gets or sets the id of the script operation that the command makes.</summary>
        int OperationId { get; set; }

        /// <summary>Gets or sets the name of the object that the command makes.</summary>
        string Name { get; set; }
    }
}
