/*
 * Holds the selections of a connection check view as a data contract: which result table is shown,
 * several integer item positions, a load case id and a stiffness kind. Every property is a public
 * settable DataMember, so the whole state round-trips through DataContract serialization. The
 * nested enums list the table, bolt-table and stiffness kinds that the properties take.
 */
using System.Runtime.Serialization;
using PrideZa.ConnectionBasicTypes.Results;
using System.Collections.Generic;

namespace ConModeler.ConnectionPlugIn;

[DataContract]
public class CheckSetupData
{
    [DataMember]
    public TypeTable SelectedTable { get; set; }

    [DataMember]
    public int ActualItemTable { get; set; }

    [DataMember]
    public int CurrentExtremCaseItemData { get; set; }

    [DataMember]
    public int ActualIdLoadCase { get; set; }

    [DataMember]
    public int ActualItemBucklingTable { get; set; }

    [DataMember]
    public TypeStiffness ActualStiffness { get; set; }

    /// <summary>
    /// Obsolete only warns callers at compile time; because it is still a DataMember, it is still
    /// written and read.
    /// </summary>
    [DataMember]
    [System.Obsolete]
    public TypeBoltTable ActualBoltTable { get; set; }

    /// <summary>
    /// These members have no explicit numbers, so each takes its zero-based position in the
    /// declaration; new values must go at the end, as the comments below do.
    /// </summary>
    public enum TypeTable
    {
        Summary,
        Analysis,
        Plate,
        Bold,
        PreBold,
        Anchor,
        Weld,
        ConBlock,
        BasePlateShear,
        StiffnessBending,
        Buckling,
        StiffnessAxial,
        TotalCapacity,
        PlateDeformation,
        BoltTimber,
        FatigueWeldSection,
        FatigueSections,
        FatigueBolts,
        FatigueAnchors,
        FatigueWelds,

        // Values that files of another version name (ConnEditorItem, ConDataProviderService.PresentResults, ConDataProviderService.SceneData): appended, so stored numbers keep theirs.
        ResultingPlateStresses,
        T_PLATE_STRESSES_3D,
        Welds,
        Fatigue,
        Sections,
        Check,
        Stress,
        Detailing,
        Bolts,
        BoltGrids,
        Bolt,
        AnchorBolts,
        TimberBolts,
        CRTblock,
        Stiffness,

        // Values that 101's check task (TaskCheckVM) and its check views name: appended, so stored numbers keep theirs.
        Utilisation,
        PreBolts,
        Anchors,
        ConcreteBlocks,
        BasePlate,
        LocalDeformation,
        PlasticStrains,
        Fatigues,
        FatiguesSection,
        FatiguesBolt,
        FatiguesAnchor,
        FingerParams,
    }

    public enum TypeBoltTable
    {
        Bolt,
        BoltPre,
        Anchor,
    }

    public enum TypeStiffness
    {
        Bending,
        Axial,
    }
}
