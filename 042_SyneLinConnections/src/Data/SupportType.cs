namespace SyneLin.Connections.Data
{
    /// <summary>
    /// Continuous is 0, so an unset support type reads as Continuous.
    /// </summary>
    public enum SupportType { Continuous, Discrete,

        // Values that files of another version name (LibCmdDefines, LineSupportLibCmd): appended, so stored numbers keep theirs; a second name of one of its own values stands for that value.
        LineSupportContinous = Continuous,
        LineSupportDiscrete = Discrete,
        PLATERAL_SUPPORT = 4,
        DISCRETE = Discrete }
}
