/*
 * Holds the report-setup switches, mostly booleans with a few enums, that choose which sections a
 * generated report contains, as a data contract so the object can be serialized across the service
 * boundary. Default creates a fresh preset, Copy moves values from one instance into another, and
 * SetOldData rebuilds the flags from a positional list of booleans. The Present* properties at the
 * end are derived from the stored flags and are not serialized. Nothing here keeps the flags
 * consistent with each other; each combination is stored as given.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FrameModeler.DataProviderService.Data {
  /// <summary>
  /// Only members marked DataMember are serialized, so the static Default preset and the derived
  /// Present* flags never travel with the object.
  /// </summary>
  [DataContract]
  public class ReportSetupData {
    /// <summary>
    /// The constructor sets nothing, so a new instance has every bool false, enums at their zero
    /// value and ConstructionStagesReportSetup null; use Default for a populated preset.
    /// </summary>
    public ReportSetupData() {
    }

    [DataMember]
    public ProtocolStyle Style { get; set; }

    [DataMember]
    public bool DisableAll { get; set; }

    [DataMember]
    public bool ExProjData { get; set; }

    [DataMember]
    public bool ExPicProj { get; set; }

    [DataMember]
    public bool ExGeom { get; set; }

    // ZatĚžovací stavy
    [DataMember]
    public bool ExLC { get; set; }

    [DataMember]
    public bool ExLoadsPic { get; set; }

    // Kombinace zatěžovacích stavů
    [DataMember]
    public bool ExCombi { get; set; }

    [DataMember]
    public bool ExLoads { get; set; }

    [DataMember]
    public bool AllLoadCases { get; set; }

    [DataMember]
    public bool AllCombinations { get; set; }

    [DataMember]
    public bool ExUserDefForces { get; set; }

    [DataMember]
    public bool ExUserDefForcesDetTables { get; set; }

    [DataMember]
    public bool ExUserDefForcesPictures { get; set; }

    // Vnitřní síly
    [DataMember]
    public bool Envelope { get; set; }

    [DataMember]
    public bool ExInternalForces { get; set; }

    [DataMember]
    public bool ExInternalForcesCelkove { get; set; }

    [DataMember]
    public bool ExInternalForcesAktualni { get; set; }

    [DataMember]
    public bool ExIForcesPic { get; set; }

    [DataMember]
    public bool ExDeformation { get; set; }

    [DataMember]
    public bool ExDefPic { get; set; }

    // Reakce
    [DataMember]
    public bool ExReactionsPicture { get; set; }

    [DataMember]
    public bool ExReactions { get; set; }


    // Fatigue
    [DataMember]
    public bool Ex_IF_Fatigue { get; set; }
    [DataMember]
    public bool Ex_IF_FatiguePicture { get; set; }

    // Výpočet průřezu
    [DataMember]
    public bool ExReinfPoints { get; set; }

    [DataMember]
    public bool ExResultClass { get; set; }

    // Rozpis tabulek
    [DataMember]
    public bool ExSeparateUsedMaterialTable { get; set; }

    [DataMember]
    public bool ExSeparateCrossSectionTable { get; set; }

    // Ostatní
    [DataMember]
    public bool ExTableOfContent { get; set; }

    [DataMember]
    public bool ExHideResultGroupHeader { get; set; }

    [DataMember]
    public bool ExPrestressEff { get; set; }

    [DataMember]
    public bool ExDGDM { get; set; }

    [DataMember]
    public bool ExConstrStages { get; set; }

    /// <summary>
    /// Set to TypeExtreme.Member by both Default and SetOldData.
    /// </summary>
    [DataMember]
    public TypeExtreme TypeExtreme { get; set; }


    [DataMember]
    public bool ExReactionsRotated { get; set; }

    [DataMember]
    public bool ExReactionsPictureRotated { get; set; }


    /// <summary>
    /// Default sets this to false, and SetOldData leaves it unchanged.
    /// </summary>
    [DataMember]
    public bool ExReologicalLoadCasePrinted { get; set; }



    //intenzita rafinace
    [DataMember]
    public bool ExReactionsIntenzity { get; set; }

    /// <summary>
    /// Default sets this to TypeIntenzity.Constant, and SetOldData leaves it unchanged.
    /// </summary>
    [DataMember]
    public TypeIntenzity TypeIntenzity { get; set; }


    // QUICK REPORT SETTINGS
    [DataMember]
    public bool ExBriefProjData { get; set; }
    [DataMember]
    public bool ExBriefGeom { get; set; }
    [DataMember]
    public bool ExBriefLC { get; set; }
    [DataMember]
    public bool ExBriefLoads { get; set; }
    [DataMember]
    public bool ExBriefUserDefForces { get; set; }
    [DataMember]
    public bool ExBriefUserDefForcesDetTables { get; set; }

    [DataMember]
    public bool ExBriefCombi { get; set; }
    [DataMember]
    public bool ExBriefResults { get; set; }
    [DataMember]
    public bool ExBriefIF { get; set; }
    [DataMember]
    public bool ExBriefIFCelkove { get; set; }
    [DataMember]
    public bool ExBriefIFAktualni { get; set; }
    [DataMember]
    public bool ExBriefDef { get; set; }
    [DataMember]
    public bool ExBriefReactions { get; set; }
    [DataMember]
    public bool ExBrief_IF_Fatigue { get; set; }
    [DataMember]
    public bool ExBriefDGDM { get; set; }
    [DataMember]
    public bool ExBriefConstrStages { get; set; }

    /// <summary>
    /// An int rather than a flag; Default sets it to 0, Copy carries it over and SetOldData leaves
    /// it unchanged.
    /// </summary>
    [DataMember]
    public int StageLastOrSelection { get; set; }
    [DataMember]
    public bool ExConstrStageCasting { get; set; }

    [DataMember]
    public bool ExConstrStageTransferOfPrestressing { get; set; }
    [DataMember]
    public bool ExConstrStagePostTensioning { get; set; }

    [DataMember]
    public bool ExConstrStageStorageYard { get; set; }

    [DataMember]
    public bool ExConstrStageTransport { get; set; }

    [DataMember]
    public bool ExConstrStageTemporarySupports { get; set; }
    [DataMember]
    public bool ExConstrStageCastingOfCompositeSlab { get; set; }

    [DataMember]
    public bool ExConstrStageFinalSupports { get; set; }
    [DataMember]
    public bool ExConstrStageFinalSupportsAndPostTensioning { get; set; }

    [DataMember]
    public bool ExConstrStageSuperimposedDeadLoad { get; set; }

    [DataMember]
    public bool ExConstrStageEndOfDesignWorkingLife { get; set; }
    [DataMember]
    public bool ExConstrStageGeneralConstruction { get; set; }
    [DataMember]
    public bool ExConstrStageGeneralService { get; set; }

    [DataMember]
    public bool ExBriefReactionsRotated { get; set; }


    /// <summary>
    /// Keyed by int; null on a freshly constructed or deserialized-without-value instance, which is
    /// why Copy checks for null before copying it.
    /// </summary>
    [DataMember]
    public Dictionary<int, ConstructionStagesReportSetup> ConstructionStagesReportSetup {
      get; set;
    }

    /// <summary>
    /// Builds and returns a new instance on every read, so callers can modify the result without
    /// affecting later reads.
    /// </summary>
    public static ReportSetupData Default {
      get {
        // ReSharper disable once InconsistentNaming
        var RS = new ReportSetupData();
        // Flags not assigned below, such as ExUserDefForcesDetTables, ExUserDefForcesPictures and
        // ExSeparateCrossSectionTable, keep the constructor's false.
        RS.Style = ProtocolStyle.Html;
        RS.DisableAll = false;
        RS.ExProjData = true;
        RS.ExPicProj = false;
        RS.ExGeom = false;
        RS.ExLC = true;
        RS.ExLoadsPic = true;
        RS.ExCombi = true;
        RS.ExLoads = true;
        RS.AllLoadCases = true;
        RS.AllCombinations = true;
        RS.ExUserDefForces = true;
        RS.ExIForcesPic = false;

        // With ExInternalForces and Envelope false but ExInternalForcesCelkove and ExDefPic true,
        // the preset gives PresentResults true, PresentResultsOfLoadCases false,
        // PresentResultsOfCombinations false and PresentResultsOfEnvelopes true.
        RS.ExInternalForces = false;
        RS.Envelope = false;
        RS.ExInternalForcesCelkove = true;
        RS.Ex_IF_Fatigue = false;
        RS.ExDeformation = false;
        RS.ExInternalForcesAktualni = false;
        RS.ExDefPic = true;
        RS.Ex_IF_FatiguePicture = true;
        RS.ExDGDM = true;
        RS.ExReactionsPictureRotated = true;
        RS.ExReactionsIntenzity = true;
        RS.ExReactionsPicture = true;
        RS.ExReactions = true;
        RS.ExReinfPoints = true;

        // The brief (quick report) flags form a separate set from the full-report flags above, so
        // enabling one here does not enable its full-report counterpart.
        RS.ExBriefProjData = false;
        RS.ExBriefGeom = true;
        RS.ExBriefLC = true;
        RS.ExResultClass = true;
        RS.ExSeparateUsedMaterialTable = true;
        RS.ExTableOfContent = true;
        RS.ExHideResultGroupHeader = true;
        RS.ExPrestressEff = true;
        RS.ExBriefLoads = false;
        RS.ExBriefUserDefForces = false;
        RS.ExBriefUserDefForcesDetTables = true;
        RS.ExBriefCombi = true;
        RS.ExBriefResults = true;
        RS.ExBriefIF = true;
        RS.ExBriefIFCelkove = true;
        RS.ExBriefIFAktualni = true;

        RS.StageLastOrSelection = 0;
        RS.ExConstrStageCasting = true;
        RS.ExConstrStageTransferOfPrestressing = true;
        RS.ExConstrStagePostTensioning = true;
        RS.ExConstrStageStorageYard = true;
        RS.ExConstrStageTransport = true;
        RS.ExConstrStageTemporarySupports = true;
        RS.ExConstrStageCastingOfCompositeSlab = true;
        RS.ExConstrStageFinalSupports = true;
        RS.ExConstrStageFinalSupportsAndPostTensioning = true;
        RS.ExConstrStageSuperimposedDeadLoad = true;
        RS.ExConstrStageEndOfDesignWorkingLife = true;
        RS.ExConstrStageGeneralConstruction = true;
        RS.ExConstrStageGeneralService = true;
        RS.TypeExtreme = TypeExtreme.Member;

        RS.ExConstrStages = true;
        RS.ExBriefDef = true;
        RS.ExBriefReactions = true;
        RS.ExBrief_IF_Fatigue = true;
        RS.ExBriefDGDM = true;
        RS.ExBriefConstrStages = true;
        RS.ExBriefReactionsRotated = true;
        // Starts empty rather than null, so code reading a default preset can add stage entries
        // without a null check.
        RS.ConstructionStagesReportSetup = new Dictionary<int, ConstructionStagesReportSetup>();

        RS.ExReactionsRotated = true;
        RS.ExReologicalLoadCasePrinted = false;
        RS.TypeIntenzity = TypeIntenzity.Constant;



        return RS;
      }
    }



    /// <summary>
    /// Overwrites the target field by field from the source; both arguments must be non-null, since
    /// each line dereferences them.
    /// </summary>
    public static void Copy(ReportSetupData from, ReportSetupData to) {
      to.Style = from.Style;
      to.DisableAll = from.DisableAll;
      to.ExProjData = from.ExProjData;
      to.ExPicProj = from.ExPicProj;
      to.ExGeom = from.ExGeom;
      to.ExLC = from.ExLC;
      to.ExLoadsPic = from.ExLoadsPic;
      to.ExCombi = from.ExCombi;
      to.ExLoads = from.ExLoads;
      to.AllLoadCases = from.AllLoadCases;
      to.AllCombinations = from.AllCombinations;
      to.ExUserDefForces = from.ExUserDefForces;
      to.ExIForcesPic = from.ExIForcesPic;
      to.ExInternalForces = from.ExInternalForces;
      to.Envelope = from.Envelope;
      to.ExInternalForcesCelkove = from.ExInternalForcesCelkove;
      to.Ex_IF_Fatigue = from.Ex_IF_Fatigue;
      to.ExDeformation = from.ExDeformation;
      to.ExInternalForcesAktualni = from.ExInternalForcesAktualni;
      to.ExDefPic = from.ExDefPic;
      to.Ex_IF_FatiguePicture = from.Ex_IF_FatiguePicture;
      to.ExDGDM = from.ExDGDM;
      to.ExReactionsPictureRotated = from.ExReactionsPictureRotated;
      to.ExReactionsIntenzity = from.ExReactionsIntenzity;
      to.ExReactionsPicture = from.ExReactionsPicture;

      // QUICK REPORT SETTINGS
      to.ExBriefProjData = from.ExBriefProjData;
      to.ExBriefGeom = from.ExBriefGeom;
      to.ExBriefLC = from.ExBriefLC;

      to.ExResultClass = from.ExResultClass;
      to.ExSeparateUsedMaterialTable = from.ExSeparateUsedMaterialTable;
      to.ExTableOfContent = from.ExTableOfContent;
      to.ExHideResultGroupHeader = from.ExHideResultGroupHeader;
      to.ExPrestressEff = from.ExPrestressEff;

      to.ExBriefLoads = from.ExBriefLoads;
      to.ExBriefUserDefForces = from.ExBriefUserDefForces;
      to.ExBriefUserDefForcesDetTables = from.ExBriefUserDefForcesDetTables;
      to.ExBriefCombi = from.ExBriefCombi;
      to.ExBriefResults = from.ExBriefResults;
      to.ExBriefIF = from.ExBriefIF;
      to.ExBriefIFCelkove = from.ExBriefIFCelkove;
      to.ExBriefIFAktualni = from.ExBriefIFAktualni;

      to.ExReactions = from.ExReactions;
      to.ExReinfPoints = from.ExReinfPoints;

      to.StageLastOrSelection = from.StageLastOrSelection;
      to.ExConstrStageCasting = from.ExConstrStageCasting;
      to.ExConstrStageTransferOfPrestressing = from.ExConstrStageTransferOfPrestressing;
      to.ExConstrStagePostTensioning = from.ExConstrStagePostTensioning;
      to.ExConstrStageStorageYard = from.ExConstrStageStorageYard;
      to.ExConstrStageTransport = from.ExConstrStageTransport;
      to.ExConstrStageTemporarySupports = from.ExConstrStageTemporarySupports;
      to.ExConstrStageCastingOfCompositeSlab = from.ExConstrStageCastingOfCompositeSlab;
      to.ExConstrStageFinalSupports = from.ExConstrStageFinalSupports;
      to.ExConstrStageFinalSupportsAndPostTensioning = from.ExConstrStageFinalSupportsAndPostTensioning;
      to.ExConstrStageSuperimposedDeadLoad = from.ExConstrStageSuperimposedDeadLoad;
      to.ExConstrStageEndOfDesignWorkingLife = from.ExConstrStageEndOfDesignWorkingLife;
      to.ExConstrStageGeneralConstruction = from.ExConstrStageGeneralConstruction;
      to.ExConstrStageGeneralService = from.ExConstrStageGeneralService;

      to.ExSeparateCrossSectionTable = from.ExSeparateCrossSectionTable;
      to.ExUserDefForcesDetTables = from.ExUserDefForcesDetTables;
      to.ExUserDefForcesPictures = from.ExUserDefForcesPictures;
      to.TypeExtreme = from.TypeExtreme;

      to.ExConstrStages = from.ExConstrStages;
      to.ExBriefDef = from.ExBriefDef;
      to.ExBriefReactions = from.ExBriefReactions;
      to.ExBrief_IF_Fatigue = from.ExBrief_IF_Fatigue;
      to.ExBriefDGDM = from.ExBriefDGDM;
      to.ExBriefConstrStages = from.ExBriefConstrStages;
      to.ExBriefReactionsRotated = from.ExBriefReactionsRotated;
      // When the source dictionary is null, the target keeps whatever dictionary it already had
      // instead of being cleared, so the two objects can differ in this member after the call.
      if (from.ConstructionStagesReportSetup != null)
        to.ConstructionStagesReportSetup = FrameModeler.DataProviderService.Data.ConstructionStagesReportSetup.Copy(from.ConstructionStagesReportSetup);

      to.ExReactionsRotated = from.ExReactionsRotated;
      to.ExReologicalLoadCasePrinted = from.ExReologicalLoadCasePrinted;
      to.TypeIntenzity = from.TypeIntenzity;
    }

    /// <summary>
    /// Maps a positional list of booleans onto the flags; a null list returns at once with nothing
    /// changed.
    /// </summary>
    internal void SetOldData(List<bool> data) {
      if (data == null)
        return;
      // Positions 0 to 29 are read without a Count check, so shorter lists rely on how the Get
      // extension handles an index past the end.
      ExProjData = data.Get(0);
      // Positions 30 to 34 are read only when the list is long enough; otherwise the matching
      // property keeps its current value. For example, a list of 31 items sets AllCombinations
      // from position 30 but leaves ExPicProj, ExGeom, ExReinfPoints and ExIForcesPic untouched.
      if (data.Count > 31)
        ExPicProj = data.Get(31);
      if (data.Count > 32)
        ExGeom = data.Get(32);
      ExLC = data.Get(1);
      ExLoadsPic = data.Get(2);
      ExCombi = data.Get(3);
      ExLoads = data.Get(4);
      AllLoadCases = data.Get(5);
      if (data.Count > 30)
        AllCombinations = data.Get(30);
      ExUserDefForces = data.Get(6);
      if (data.Count > 34)
        ExIForcesPic = data.Get(34);
      // Several flags combine three positions with OR, so any one true position turns the flag on.
      // For example, a list with only position 12 true gives ExInternalForces true (7, 12 or 14)
      // and ExReactionsIntenzity true (12, 20 or 28), while Envelope and ExInternalForcesCelkove
      // stay false.
      ExInternalForces = data.Get(7) || data.Get(12) || data.Get(14);
      // Positions can feed more than one flag: position 18 feeds both Envelope and ExDGDM, and
      // position 19 feeds both ExReactionsPictureRotated and ExReactionsPicture.
      Envelope = data.Get(16) || data.Get(18) || data.Get(20);
      ExInternalForcesCelkove = data.Get(23) || data.Get(25) || data.Get(27);
      // These three are forced to false whatever the list holds, so no list content can turn them
      // on through this method.
      Ex_IF_Fatigue = false;
      ExDeformation = false;
      ExInternalForcesAktualni = false;
      ExDefPic = (data.Get(7) || data.Get(16) || data.Get(23));
      Ex_IF_FatiguePicture = data.Get(8) || data.Get(17) || data.Get(24);
      ExDGDM = data.Get(9) || data.Get(18) || data.Get(25);
      ExReactionsPictureRotated = data.Get(10) || data.Get(19) || data.Get(26);
      ExReactionsIntenzity = data.Get(12) || data.Get(20) || data.Get(28);
      ExReactionsPicture = data.Get(11) || data.Get(19) || data.Get(27);
      ExReactions = data.Get(29);

      // Guarded in the same way as positions 30 to 32 above.
      if (data.Count > 33)
        ExReinfPoints = data.Get(33);

      // Everything from here on is assigned fixed values, which mostly match Default, with no
      // input from the list.
      ExResultClass = true;
      ExSeparateUsedMaterialTable = true;
      ExTableOfContent = true;
      ExHideResultGroupHeader = true;
      ExPrestressEff = true;
      ExBriefLoads = false;
      ExBriefUserDefForces = false;
      ExBriefUserDefForcesDetTables = true;
      ExBriefCombi = true;
      ExBriefResults = true;
      ExBriefIF = true;
      ExBriefIFCelkove = true;
      ExBriefIFAktualni = true;
      ExConstrStageCasting = true;
      ExConstrStageTransferOfPrestressing = true;
      ExConstrStagePostTensioning = true;
      ExConstrStageStorageYard = true;
      ExConstrStageTransport = true;
      ExConstrStageTemporarySupports = true;
      ExConstrStageCastingOfCompositeSlab = true;
      ExConstrStageFinalSupports = true;
      ExConstrStageFinalSupportsAndPostTensioning = true;
      ExConstrStageSuperimposedDeadLoad = true;
      ExConstrStageEndOfDesignWorkingLife = true;
      ExConstrStageGeneralConstruction = true;
      ExConstrStageGeneralService = true;
      TypeExtreme = TypeExtreme.Member;
      // Assigned false explicitly here.
      ExSeparateCrossSectionTable = false;
      ExUserDefForcesDetTables = false;
      ExUserDefForcesPictures = false;
      // Members never assigned in this method, such as Style, DisableAll, ExBriefProjData,
      // ExBriefGeom, ExBriefLC, ExConstrStages, StageLastOrSelection, TypeIntenzity and the
      // dictionary, keep the values the instance already had.
      ExReactionsRotated = true;
    }

    #region Flag

    /// <summary>
    /// True when either loads or user-defined forces are enabled, and false only when both are off.
    /// </summary>
    public bool PresentLoads {
      get { return ExLoads || ExUserDefForces; }
    }

    /// <summary>
    /// True when any of the three result groups is enabled; it ignores the detail flags that the
    /// three properties below also require.
    /// </summary>
    public bool PresentResults {
      get { return ExInternalForces || Envelope || ExInternalForcesCelkove; }
    }

    /// <summary>
    /// Needs ExInternalForces plus at least one of four detail flags; unlike the two properties
    /// below, ExSeparateCrossSectionTable does not count here. For example, ExInternalForces true
    /// with only ExSeparateCrossSectionTable true gives false.
    /// </summary>
    public bool PresentResultsOfLoadCases {
      get { return ExInternalForces && (ExDefPic || ExDGDM || ExReactionsIntenzity || ExConstrStages); }
    }

    /// <summary>
    /// Needs Envelope plus at least one of five detail flags; with Envelope false the result is
    /// false whatever the others hold.
    /// </summary>
    public bool PresentResultsOfCombinations {
      get { return Envelope && (ExDefPic || ExDGDM || ExReactionsIntenzity || ExConstrStages || ExSeparateCrossSectionTable); }
    }

    /// <summary>
    /// Same five detail flags as the combination check, but gated by ExInternalForcesCelkove. In
    /// Default this gives true, because ExInternalForcesCelkove and ExDefPic are both true.
    /// </summary>
    public bool PresentResultsOfEnvelopes {
      get { return ExInternalForcesCelkove && (ExDefPic || ExDGDM || ExReactionsIntenzity || ExConstrStages || ExSeparateCrossSectionTable); }
    }

    #endregion
  }
}
