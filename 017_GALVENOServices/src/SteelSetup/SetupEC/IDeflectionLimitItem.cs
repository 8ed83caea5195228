namespace GALVENO.Services.SteelSetup.SetupEC
{
    /// <summary>
    /// One deflection limit of a setup, as the SIA setup lists its items (<see cref="DeflectionLimitItem"/>).
    /// </summary>
    public interface IDeflectionLimitItem
    {
    }
}
