namespace GALVENO.UI.Services.Concrete.ReinforcedSection
{
    /// <summary>
    /// Chooses which reinforcement bars a selection covers; default zero means All.
    /// </summary>
    public enum SelectionBarType
    {
        /// <summary>
        ///     Вся арматура
        /// </summary>
        All,

        /// <summary>
        ///     Основная арматура
        /// </summary>
        LongBar,

        /// <summary>
        ///     Поперечная арматура
        /// </summary>
        BentUpBars,
    }
}
