namespace SyneLin.Connections.Data
{
    /// <summary>
    /// Continuous is 0, so an unset support type reads as Continuous.
    /// </summary>
    public enum SupportType { Continuous, Discrete,

        // Values that files of another version name (LibCmdDefines, LineSupportLibCmd): appended, so stored numbers keep theirs.
        LineSupportContinous = 2,
        LineSupportDiscrete = 3,
        PLATERAL_SUPPORT = 4,
        DISCRETE = 5 }
}
