namespace GALVENO.Results
{
    /// <summary>
    /// Index of beam deflection result components, each paired by y and z direction.
    /// </summary>
    public enum DeflectionIndex
    {

        /// <summary>
        /// Not defined
        /// </summary>
        NotDefined,

        /// <summary>
        /// Total y-direction
        /// </summary>
        Total_Y,
        /// <summary>
        /// Total z-direction
        /// </summary>
        Total_Z,
        /// <summary>
        /// Linear y-direction
        /// </summary>
        Lin_Y,
        /// <summary>
        /// Linear z-direction
        /// </summary>
        Lin_Z,
        /// <summary>
        /// Short time loading - long loading y-direction
        /// </summary>
        SS_LL_Y,
        /// <summary>
        /// Short time loading - long loading z-direction
        /// </summary>
        SS_LL_Z,
        /// <summary>
        /// Short time loading - total loading y-direction
        /// </summary>
        SS_TL_Y,
        /// <summary>
        /// Short time loading - total loading z-direction
        /// </summary>
        SS_TL_Z,
        /// <summary>
        /// Long time loading - long loading y-direction
        /// </summary>
        LS_LL_Y,
        /// <summary>
        /// Long time loading - long loading z-direction
        /// </summary>
        LS_LL_Z,
        /// <summary>
        /// Incremental y-direction
        /// </summary>
        Incr_Y,
        /// <summary>
        /// Incremental z-direction
        /// </summary>
        Incr_Z,

        /// <summary>
        /// Count of entries, not a component; it stays last so it can size arrays indexed by this
        /// enum, since members take implicit sequential values from zero. Add new components above
        /// it, and avoid reordering, which changes stored or indexed values.
        /// </summary>
        Size
    }
}
