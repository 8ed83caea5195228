namespace SyneLin.DRDesign
{
    /// <summary>
    /// The kind of a calculation case of the DR model: a load case (permanent, variable or
    /// prestressing), a combination of them, or one of the kinds the analyses, checks and editor
    /// distinguish. A new case has none.
    /// </summary>
    public enum CalcCaseType
    {
        None,
        LoadCasePermanent,
        LoadCaseVariable,
        LoadCasePrestressing,
        Combination,
        LoadCombination,
        Permanent,
        Variable,
        Prestress,
        PrestressingLoadCase,
        LCC_Prestressing,
        Constant,
        ConstGroupI,
        Mix,
        Lim,
        SLS,
        CalcCaseSLS,
        LT,
        EQUIVALENT,
        CharacteristicResistance,
        Fire,
        Static,
        Cyclic,
        Nonlinear,
        Model2D,
        LinearFirstPart,
        SecondOrderFirstPart,
        SecondOrderSecondPart,
        amDead,
        amLive,
        amWind
    }
}
