using System;

namespace SyneLin.Connections.Data
{
    /// <summary>
    /// Single is 0, so an unset value holds Single.
    /// </summary>
    public enum TimberTonguePlateType
    {
        Single=0,
        Double=1,

        // Values that files of another version name (LibCmdDefines, TimberConnectingPlateLibCmd): appended, so stored numbers keep theirs.
        SingleTonguePlate = 2,
        DoubleTonguePlate = 3,
        BoltedLidPlate = 4,
        WeldedLidPlate = 5
    }
}
