namespace SyneLin.DRDesign
{
    /// <summary>
    /// The kind of detail a DRD item models, told by the command that made its geometry: a frame
    /// joint, a member, a diaphragm or a wall; undefined when none of them is there.
    /// </summary>
    public enum DRDType
    {
        DRDUndefined,
        DRDJoint,
        DRDMember,
        DRDDiaphragm,
        DRDWall
    }
}
