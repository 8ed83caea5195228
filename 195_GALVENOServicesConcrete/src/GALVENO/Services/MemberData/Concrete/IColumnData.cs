namespace GALVENO.Services.MemberData.Concrete
{
    /// <summary>
    /// The column data of one span of a concrete member: how its effective length is given and the
    /// buckling lengths from the FE model (NaN where there are none).
    /// </summary>
    public interface IColumnData
    {
        /// <summary>Whether the FE buckling lengths come from flexible supports.</summary>
        bool FEMLenghtFromFlexibleSupport { get; }

        /// <summary>How the effective length is given.</summary>
        InputValue EffectiveLength { get; }

        /// <summary>The FE buckling length about y.</summary>
        double FEML0Y { get; }

        /// <summary>The FE buckling length about z.</summary>
        double FEML0Z { get; }
    }
}
