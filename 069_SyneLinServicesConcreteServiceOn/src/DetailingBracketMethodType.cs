namespace SyneLin.Services.Concrete.ServiceOne.Details
{
    /// <summary>
    /// The shape a bracket is detailed with.
    /// </summary>
    public enum DetailingBracketMethodType
    {
        Rectangular,
        Triangular,
        Trapezoidal
    }
}
