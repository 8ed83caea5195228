namespace GALVENO.Concrete.SingleCheckProject.Protocol
{
    /// <summary>
    /// How much of the result at the points of a section (concrete fibres, bars, tendons) a check's
    /// report lists.
    /// </summary>
    public enum DetailedResultInPoint
    {
        /// <summary>No point is listed.</summary>
        None,

        /// <summary>Only the points of the extreme strains.</summary>
        Extreme,

        /// <summary>Every point.</summary>
        Detailed,

        // The names the reports and the view model use for the levels above.
        NotShow = None,
        NotDetailed = None,
        ShowExtremes = Extreme,
        ExtremeDetailed = Extreme,
        BarDetailed = Detailed,
    }
}
