namespace SyneLin.Common
{
    /// <summary>
    /// The unit numbers that the wrappers put in their <c>myUnitPropertyTable</c> and that
    /// <see cref="DiWrapper_Base.getUnit"/> takes: one numbering for every wrapper.
    /// </summary>
    public enum MyUnit
    {
        /// <summary>A value shown as it is.</summary>
        None = 0,

        /// <summary>A length or position of the structure (the member length's number).</summary>
        Length = DiWrapper_Base.UnitMemberLength,

        /// <summary>A force.</summary>
        Force = DiWrapper_Base.UnitForce,

        /// <summary>A bending moment.</summary>
        BendingMoment = DiWrapper_Base.UnitMoment,

        /// <summary>A small length: a bar diameter, a crack spacing.</summary>
        SmallLength = 7,

        /// <summary>A deflection.</summary>
        Deflection = 8,

        /// <summary>A crack width.</summary>
        CrackWidth = 9,

        /// <summary>A stress or a modulus.</summary>
        Stress = 10,

        /// <summary>A strain.</summary>
        Ratio = 11,

        /// <summary>The value of a check, the used share of its limit.</summary>
        Coefficient = 12,

        /// <summary>A plain factor.</summary>
        Factor = 13,

        /// <summary>A percentage.</summary>
        Percentage = 14,

        /// <summary>A weight (of a connection or a design).</summary>
        Weight = DiWrapper_Base.UnitWeight,
    }
}
