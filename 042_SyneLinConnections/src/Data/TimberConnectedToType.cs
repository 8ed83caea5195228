namespace SyneLin.Connections.Data
{
    public enum TimberConnectedToType
    {
        /// <summary>
        /// NotConnected is 4, not 0; an unset value reads as NewPlate.
        /// </summary>
        NewPlate = 0,
        ExistingPlate = 1,
        Flange = 2,
        NewPlate2x=3,
        NotConnected = 4,
        ConnectedToNew = NewPlate,
        ConnectedToExisting = ExistingPlate,
        ConnectedToExistingMemberPlate = Flange,
        ConnectedToNew2x = NewPlate2x,
        NoTonguePlate = NotConnected,
    }
}
