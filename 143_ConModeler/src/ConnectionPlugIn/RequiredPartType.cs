using System;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// Defines a list of connection parts.
    /// </summary>
    [Flags]
    public enum RequiredPartType
    {
        /// <summary>
        /// Each part type is a single bit, so one value can ask for several part types at once.
        /// </summary>
        None = 0,
        Beam = 1,
        Plate = 2,
        PlateOfBeam = 4,
        WorkPlane = 8,
        ConcreteBlock = 16,

        // Values that files of another version name (ConnectionEditorWr): appended, so stored numbers keep theirs.
        Command = 0x20,

        // Value that 051's SelectEntityPGItemEditor (its filter's default) names: appended, every part kind at once.
        All = Beam | Plate | PlateOfBeam | WorkPlane | ConcreteBlock | Command
    }
}
