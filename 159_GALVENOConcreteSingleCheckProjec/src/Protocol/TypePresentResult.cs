namespace GALVENO.Concrete.SingleCheckProject.Protocol
{
    /// <summary>
    /// Which results of a concrete section check a report chapter or a drawing presents
    /// (the protocol builders, the result presenters and the presentation setup choose by it).
    /// </summary>
    public enum TypePresentResult
    {
        None,
        Basic,
        Output,
        ActualCombi,
        CurrentResult,
        CheckResult,
        Diagram,
        Document,
        Extreme,
        ExConstant,
        Overall,
        Resist,
        Section,
        SectionPoint,
        Min,
        Max,
        All,
        AllResults,
        withWoPartial
    }
}
