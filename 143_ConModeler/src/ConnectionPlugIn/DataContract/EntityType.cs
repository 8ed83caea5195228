namespace ConModeler.ConnectionPlugIn.DataContract
{
    /// <summary>
    /// None is 0, so a default value means no entity.
    /// </summary>
    public enum EntityType
    {
        None = 0,
        Plate = 1,
        BoltAssembly = 2,
        Weld = 3,
        ConcreteBlock = 4,
        Support = 5,
        Force = 6,
        ConnectedBeam = 7,
        WorkPlane = 8,
        FatigueWeld = 9,
        FatigueSections = 10,
        SupportedArea = 11,

        // Values that files of another version name (ConnEditorItem, ContextMenuFactory, SelectConTypologyIn3D, SelectMemberIn3D): appended, so stored numbers keep theirs.
        Beam = 12,
        Bolt = 13,
        ConBeam = 14,
        CrossSection = 15,
        FatigueCheck = 16,
        HelperPlate = 17,
        LoadInPoint = 18,
        eBolt = 19,
        eClippingPlane = 20,
        ePlate = 21,
        eWeld = 22,

        // Values that files of another version name (TaskGeometryVM): appended, so stored numbers keep theirs.
        Operation = 23,

        // Values that 101's first-commit check task names (its selection of a table's row by the picked entity): appended.
        PlateGeometry = 24,
        FatigueEvaluationDataForSection = 25,
        FatigueEvaluationData = 26,
        BoltGrid = 27,
        Block = 28,

        // Values that 101's first-commit loads task names (a picked member or internal force): appended.
        BEAM = 29,
        INTERNAL_FORCES = 30
    }

    /// <summary>
    /// SummaryCheck if an item has too many checks
    /// </summary>
    public enum ExplanationTableType
    {
        Separated,
        Summary,
        Disabled
    }
}
