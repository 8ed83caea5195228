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

        // Values that files of another version name (LibCmdDefines, TimberConnectingPlateLibCmd): appended, so stored numbers keep theirs.
        ConnectedToNew = 5,
        ConnectedToNew2x = 6,
        ConnectedToExisting = 7,
        ConnectedToExistingMemberPlate = 8,
        NoTonguePlate = 9,
        Beam = 10,
        Tongue = 11,
        Column = 12,
        Plate = 13,
        Member = 14
    }
}
