namespace SyneLin.Connections.Data
{
    public enum PlateAdjustmentType
    {
        /// <summary>
        /// Cut is 0 and the default; values follow the declaration order.
        /// </summary>
        Cut, Notch, OnlyWeld,
        Weld = OnlyWeld,
    }
}
