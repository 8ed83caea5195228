namespace SyneLin.Connections.Data
{
    /// <summary>
    /// Continuous is 0, so an unset support type reads as Continuous.
    /// </summary>
    public enum SupportType { Continuous, Discrete, LineSupportContinous = Continuous, LineSupportDiscrete = Discrete }
}
