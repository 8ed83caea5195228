namespace SyneLin.WsBase.Model
{
    /// <summary>
    /// The header a check results grid is shown with: the columns it begins with, before those of
    /// its rows' own values.
    /// </summary>
    public enum ColumnHeader
    {
        /// <summary>Location, description, capacity, satisfaction and result.</summary>
        LocationDescriptionCapacitySatisfactionResult,

        /// <summary>Location, description, part, capacity, satisfaction and result.</summary>
        LocationDescriptionPartCapacitySatisfactionResult,

        /// <summary>Location, description, part, capacity, check, load, deformation, satisfaction and result.</summary>
        LocationDescriptionPartCapacityCheckLoadDeformationSatisfactionResult,
    }
}
