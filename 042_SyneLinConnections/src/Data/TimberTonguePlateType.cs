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
        SingleTonguePlate = Single,
        DoubleTonguePlate = Double,
    }
}
