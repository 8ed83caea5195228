/*
 * Holds the display settings that the reinforced-section views read: which result graph is chosen,
 * what the cross-section drawing shows, and how strain, stress, capacity, MN-kappa and stiffness
 * results are drawn. Most settings pair a backing field with a property whose setter stores only a
 * changed value and then calls the inherited NotifyPropertyChanged with the property's own name;
 * others are auto-properties or plain setters that raise nothing. Both constructors first call
 * InitDefault to fill the defaults, then attach a new cross-section setup and time-axis setup. A
 * later group of properties gives other names to some of the settings, reading and writing the
 * same backing state. A static Default instance, built on first use, holds the defaults without
 * the user's settings.
 */
using System;
using GALVENO.UI.Presentation2D;
using GALVENO.UI.Presentation2D.CrossSection;
using CI.DataModel;

namespace GALVENO.UI.Services.Concrete.ReinforcedSection
{
  /// <summary>
  /// Und für die Darstellung & Kommunikation mit der Präsentation.
  /// Diese Klasse ist für alle Ressource gemeinsam.
  /// </summary>

  [System.Runtime.InteropServices.Guid("5ABD1A94-9CBB-4439-91DF-BA8D89494CCE")]
  public class SetupPresenter : ElementBase
  {
    /// <summary>
    /// These five fields back plain properties that store any value without calling
    /// NotifyPropertyChanged, so views bound to them are not told of a change. InitDefault sets
    /// none of them, so a new instance keeps 0 for the three ids and the interval id, and the
    /// enum's zero value for the graph type.
    /// </summary>
    int idResultCombinaton;
    int idLongTermLossesTimeInterval;
    int idOfShrinkageTimeItervalResult;
    int idOfCreepTimeItervalResult;
    TypeOfPresentaionGraphs typeOfGraph;

    public int IdResultCombinaton
    {
      get { return idResultCombinaton; }
      set { idResultCombinaton = value; }
    }
    public int IdLongTermLossesTimeInterval
    {
      get { return idLongTermLossesTimeInterval; }
      set { idLongTermLossesTimeInterval = value; }
    }
    public int IdOfShrinkageTimeItervalResult
    {
      get { return idOfShrinkageTimeItervalResult; }
      set { idOfShrinkageTimeItervalResult = value; }
    }
    public int IdOfCreepTimeItervalResult
    {
      get { return idOfCreepTimeItervalResult; }
      set { idOfCreepTimeItervalResult = value; }
    }
    /// <summary>
    /// Every IsSet* property below is computed from this one value on each read, so assigning a new
    /// graph type changes all of them at once; no notification is raised for the graph type or for
    /// any of the derived flags.
    /// </summary>
    public TypeOfPresentaionGraphs TypeOfGraph
    {
      get { return typeOfGraph; }
      set { typeOfGraph = value; }
    }


    /// <summary>
    /// True for exactly six SIA graph types. Each of these six also appears in the case list of
    /// IsSetAnyCreepOrShrinkageGraphs, so whenever this property is true that one is true as well.
    /// </summary>
    public bool IsSetSIAGraphs
    {
      get
      {
        switch (this.TypeOfGraph)
        {
          case TypeOfPresentaionGraphs.SigmaTotSia:
          case TypeOfPresentaionGraphs.EpsilonTotSia:
          case TypeOfPresentaionGraphs.NmSia:
          case TypeOfPresentaionGraphs.SigmaInitialSia:
          case TypeOfPresentaionGraphs.EpsilonInitialSia:
          case TypeOfPresentaionGraphs.StressStrainDiagramSia:
            return true;
          default:
            return false;
        }
      }
    }

    /// <summary>
    /// True for the four creep and shrinkage graph types and for all six SIA types, ten cases in
    /// all. Any other graph type, for example Graph2D or GraphCrackInSlab, falls to the default
    /// branch and gives false.
    /// </summary>
    public bool IsSetAnyCreepOrShrinkageGraphs
    {
      get
      {
        switch (this.TypeOfGraph)
        {
          case TypeOfPresentaionGraphs.Creep:
          case TypeOfPresentaionGraphs.PhiTChange:
          case TypeOfPresentaionGraphs.PhiN:
          case TypeOfPresentaionGraphs.Shrinkage:
          case TypeOfPresentaionGraphs.NmSia:
          case TypeOfPresentaionGraphs.SigmaInitialSia:
          case TypeOfPresentaionGraphs.EpsilonInitialSia:
          case TypeOfPresentaionGraphs.StressStrainDiagramSia:
          case TypeOfPresentaionGraphs.SigmaTotSia:
          case TypeOfPresentaionGraphs.EpsilonTotSia:
            return true;
          default:
            return false;
        }
      }
    }

    /// <summary>
    /// Each of the four following flags tests a single graph type, so at most one of them is true
    /// at a time. None of these four types is in either switch above, so when any of them is true,
    /// IsSetSIAGraphs and IsSetAnyCreepOrShrinkageGraphs are both false.
    /// </summary>
    public bool IsSetGraph2D
    {
      get
      {
        return this.TypeOfGraph == TypeOfPresentaionGraphs.Graph2D;
      }
    }


    public bool IsSetGraph3D
    {
      get
      {
        return this.TypeOfGraph == TypeOfPresentaionGraphs.Graph3D;
      }
    }
    public bool IsSetGraphCrackInSlab
    {
      get
      {
        return this.TypeOfGraph == TypeOfPresentaionGraphs.GraphCrackInSlab;
      }
    }
    public bool IsSetGraphStressStrainDiagram
    {
      get
      {
        return this.TypeOfGraph == TypeOfPresentaionGraphs.GraphStressStrainDiagram;
      }
    }

  
    /// <summary>
    /// InitDefault runs while CssPresenterSetup is still null, so nothing InitDefault calls may
    /// read CssPresenterSetup or DimensionSetup; DimensionSetup would dereference null there and
    /// throw a NullReferenceException.
    /// </summary>
    public SetupPresenter()
    {
      this.InitDefault(true);
      // Assigning through the property changes cssSetup from null to the new setup, which raises a
      // CssPresenterSetup notification; the time-axis setup is written to its field directly and
      // raises none.
      this.CssPresenterSetup = new GALVENO.UI.Presentation2D.CrossSection.CrossSectionPresenterSetup();
      this.timeAxisSetup = new TimeAxisSetupPresenter();
    }

    /// <summary>
    /// Same order as the parameterless constructor, but the caller's flag is passed on, including
    /// to the CrossSectionPresenterSetup constructor. CreateDefaultSetupPresenter calls this
    /// overload with false.
    /// </summary>
    public SetupPresenter(bool useUserSetting)
    {
      this.InitDefault(useUserSetting);
      this.CssPresenterSetup = new GALVENO.UI.Presentation2D.CrossSection.CrossSectionPresenterSetup(useUserSetting);
      this.timeAxisSetup = new TimeAxisSetupPresenter();
    }

    bool showStrainConcr;
    public bool ShowStrainConcr
    {
      get
      {
        return this.showStrainConcr;
      }
      set
      {
        // The comparison makes repeated assignments silent: setting true on a flag that is already
        // true stores nothing and calls no notification. The same compare-then-notify pattern is
        // used by most settings in this class.
        if (value != showStrainConcr)
        {
          this.showStrainConcr = value;
          this.NotifyPropertyChanged("ShowStrainConcr");
        }
      }

    }
    bool showStrainReinf;
    public bool ShowStrainReinf
    {
      get
      {
        return this.showStrainReinf;
      }
      set
      {
        if (value != showStrainReinf)
        {
          this.showStrainReinf = value;
          this.NotifyPropertyChanged("ShowStrainReinf");
        }
      }
    }
    bool showStrainTendon;
    public bool ShowStrainTendon
    {
      get
      {
        return this.showStrainTendon;
      }
      set
      {
        if (value != showStrainTendon)
        {
          this.showStrainTendon = value;
          this.NotifyPropertyChanged("ShowStrainTendon");
        }
      }
    }
    bool stressStrainRotated;
    public bool StressStrainRotated
    {
      get
      {
        return this.stressStrainRotated;
      }
      set
      {
        if (value != stressStrainRotated)
        {
          this.stressStrainRotated = value;
          this.NotifyPropertyChanged("StressStrainRotated");
        }
      }
    }
    bool showStressStrainConcrResult;
    public bool ShowStressStrainConcrResult
    {
      get
      {
        return this.showStressStrainConcrResult;
      }
      set
      {
        if (value != showStressStrainConcrResult)
        {
          this.showStressStrainConcrResult = value;
          this.NotifyPropertyChanged("ShowStressStrainConcrResult");
        }
      }
    }
    bool showStressStrainConcrInitials;
    public bool ShowStressStrainConcrInitials
    {
      get
      {
        return this.showStressStrainConcrInitials;
      }
      set
      {
        if (value != showStressStrainConcrInitials)
        {
          this.showStressStrainConcrInitials = value;
          this.NotifyPropertyChanged("ShowStressStrainConcrInitials");
        }
      }
    }
    bool showStressStrainConcrTotal;
    public bool ShowStressStrainConcrTotal
    {
      get
      {
        return this.showStressStrainConcrTotal;
      }
      set
      {
        if (value != showStressStrainConcrTotal)
        {
          this.showStressStrainConcrTotal = value;
          this.NotifyPropertyChanged("ShowStressStrainConcrTotal");
        }
      }
    }


    /// <summary>
    /// The four strain values and the three stress values of the same kind further down are
    /// auto-properties with no notification; InitDefault sets all seven to 1.
    /// </summary>
    public double RelevationStrainConcr { get; set; }
    public double RelevationStrainReinf { get; set; }
    public double RelevationStrainTendon { get; set; }
    public double RelevationStrainTendonInit { get; set; }

    StrainDepictType typeDepictStrainConcrete;
    /// <summary>
    /// Die Bewehrungsstäbe werden nicht im detail dargestellt. normiert.
    /// </summary>
    public StrainDepictType TypeDepictStrainConcrete
    {
      get { return this.typeDepictStrainConcrete; }
      // Unlike the reinforcement and tendon counterparts below, this setter neither compares nor
      // calls NotifyPropertyChanged, so a bound view is not told when the concrete's depiction
      // type changes. InitDefault sets all three depiction types to eExtremeDepict.
      set
      {
        this.typeDepictStrainConcrete = value;
      }
    }
    /// <summary>
    /// Die Bewehrungsstäbe werden nicht im detail dargestellt. normiert.
    /// </summary>
    StrainDepictType typeDepictStrainReinfBar;
    public StrainDepictType TypeDepictStrainReinfBar
    {
      get { return this.typeDepictStrainReinfBar; }
      set
      {
        // InitDefault assigns eExtremeDepict through this setter, so on a new instance a
        // notification is raised only if eExtremeDepict differs from the enum's zero value.
        if (value != this.typeDepictStrainReinfBar)
        {
          typeDepictStrainReinfBar = value;
          this.NotifyPropertyChanged("TypeDepictStrainReinfBar");
        }
      }
    }
    StrainDepictType typeDepictStrainTendonBar;
    public StrainDepictType TypeDepictStrainTendonBar
    {
      get { return typeDepictStrainTendonBar; }
      set
      {
        if (value != typeDepictStrainTendonBar)
        {
          typeDepictStrainTendonBar = value;
          this.NotifyPropertyChanged("TypeDepictStrainTendonBar");
        }
      }
    }

    /// <summary>
    /// An auto-property without notification, typed PressConcrete rather than the HatchType used by
    /// the three strain hatches; InitDefault sets it to eHatch.
    /// </summary>
    public PressConcrete HatchConcretePressArea { get; set; }
    HatchType hatchStrainConcr;
    public HatchType HatchStrainConcr
    {
      get { return hatchStrainConcr; }
      set
      {
        // HatchStrainConcr notifies on change, while HatchStrainReinf and HatchStrainTendon below
        // store without notifying. InitDefault gives this one eHatch and the other two eFill.
        if (value != hatchStrainConcr)
        {
          this.hatchStrainConcr = value;
          this.NotifyPropertyChanged("HatchStrainConcr");
        }
      }
    }

    bool setHatchStrainConcr;
    /// <summary>
    /// A plain flag with no change check or notification; InitDefault sets it true.
    /// </summary>
    public bool SetHatchStrainConcr
    {
      get { return this.setHatchStrainConcr; }
      set { this.setHatchStrainConcr = value; }

    }


    HatchType hatchStrainReinf;
    public HatchType HatchStrainReinf
    {
      get { return hatchStrainReinf; }
      set { hatchStrainReinf = value; }
    }
    HatchType hatchStrainTendon;
    public HatchType HatchStrainTendon
    {
      get { return hatchStrainTendon; }
      set { hatchStrainTendon = value; }
    }
    /// <summary>
    /// InitDefault sets this true, so stress and strain cuts start with StressStrainCutOutsideCss
    /// on.
    /// </summary>
    bool stressStrainCutOutsideCss;
    public bool StressStrainCutOutsideCss
    {
      get
      {
        return this.stressStrainCutOutsideCss;
      }
      set
      {
        if (value != stressStrainCutOutsideCss)
        {
          this.stressStrainCutOutsideCss = value;
          this.NotifyPropertyChanged("StressStrainCutOutsideCss");
        }
      }
    }

    /// <summary>
    /// No notification is raised when this changes; InitDefault sets it to 15.
    /// </summary>
    public double RotationExtremePointsDepict { get; set; }


    //Drawing

    bool showStressConcr;
    /// <summary>
    /// ShowStress() is true when any one of the three stress flags below is set, and false only
    /// when all three are off.
    /// </summary>
    public bool ShowStressConcr
    {
      get
      {
        return this.showStressConcr;
      }
      set
      {
        if (value != showStressConcr)
        {
          this.showStressConcr = value;
          this.NotifyPropertyChanged("ShowStressConcr");
        }
      }

    }

    bool showStressReinf;
    public bool ShowStressReinf
    {
      get
      {
        return this.showStressReinf;
      }
      set
      {
        if (value != showStressReinf)
        {
          this.showStressReinf = value;
          this.NotifyPropertyChanged("ShowStressReinf");
        }
      }
    }
    bool showStressTendon;
    public bool ShowStressTendon
    {
      get
      {
        return this.showStressTendon;
      }
      set
      {
        if (value != showStressTendon)
        {
          this.showStressTendon = value;
          this.NotifyPropertyChanged("ShowStressTendon");
        }
      }
    }

    public double RelevationStressConcr { get; set; }
    public double RelevationStressReinf { get; set; }
    public double RelevationStressTendon { get; set; }


    /// <summary>
    /// Auto-property without notification; InitDefault sets it false.
    /// </summary>
    public bool ConstantColorStressLine { get; set; }

    bool showPointFc;
    /// <summary>
    /// The four ShowPoint flags are also reachable as ScCssTension, ScRebTension, ScRebCompresion
    /// and ScCssCompresion. Writing an alias runs these setters, so the notification carries these
    /// property names, never the alias names. InitDefault sets all four true.
    /// </summary>
    public bool ShowPointFc
    {

      get { return showPointFc; }
      set
      {
        if (value != showPointFc)
        {
          showPointFc = value;
          this.NotifyPropertyChanged("ShowPointFc");
        }
      }
    }
    bool showPointFrt;
    public bool ShowPointFrt
    {
      get { return showPointFrt; }
      set
      {
        if (value != showPointFrt)
        {
          showPointFrt = value;
          this.NotifyPropertyChanged("ShowPointFrt");
        }
      }
    }
    bool showPointFrc;
    public bool ShowPointFrc
    {
      get { return showPointFrc; }
      set
      {
        if (value != showPointFrc)
        {
          showPointFrc = value;
          this.NotifyPropertyChanged("ShowPointFrc");
        }
      }
    }
    bool showPointFtt;
    public bool ShowPointFtt
    {
      get { return showPointFtt; }
      set
      {
        if (value != showPointFtt)
        {
          showPointFtt = value;
          this.NotifyPropertyChanged("ShowPointFtt");
        }
      }
    }


    bool showCrackInGround;
    /// <summary>
    /// InitDefault sets this false and RelevationCracks to 1; RelevationCracks is an auto-property
    /// and raises no notification.
    /// </summary>
    public bool ShowCrackInGround
    {
      get { return showCrackInGround; }
      set
      {
        if (value != showCrackInGround)
        {
          showCrackInGround = value;
          this.NotifyPropertyChanged("ShowCrackInGround");
        }
      }
    }
    public double RelevationCracks { get; set; }
    // -- Crosssection

    CrossSectionPresenterSetup cssSetup;
    /// <summary>
    /// The constructors assign a new setup after InitDefault, so on a new instance this is never
    /// null. DimensionSetup reads through it with no null check, so assigning null here makes any
    /// later read of DimensionSetup throw.
    /// </summary>
    public CrossSectionPresenterSetup CssPresenterSetup
    {
      get { return cssSetup; }
      set
      {
        if (value != cssSetup)
        {
          cssSetup = value;
          this.NotifyPropertyChanged("CssPresenterSetup");
        }
      }
    }

    TimeAxisSetupPresenter timeAxisSetup;
    /// <summary>
    /// The constructors write timeAxisSetup directly, so constructing an instance raises no
    /// TimeAxisSetup notification; only later assignments of a different value do.
    /// </summary>
    public TimeAxisSetupPresenter TimeAxisSetup
    {
      get { return this.timeAxisSetup; }
      set
      {
        if (value != timeAxisSetup)
        {
          timeAxisSetup = value;
          this.NotifyPropertyChanged("TimeAxisSetup");
        }
      }
    }

    bool presentCrossSectionDimLine;
    /// <summary>
    /// ScShowDimLine reads and writes this same setting; InitDefault sets it true while the
    /// press-concrete and stress-strain-cut dimension lines start false.
    /// </summary>
    public bool PresentCrossSectionDimLine
    {
      get
      {
        return presentCrossSectionDimLine;
      }
      set
      {
        if (value != presentCrossSectionDimLine)
        {
          presentCrossSectionDimLine = value;
          this.NotifyPropertyChanged("PresentCrossSectionDimLine");
        }
      }
    }
    bool presentPressConcretePointDimLine;
    public bool PresentPressConcretePointDimLine
    {
      get
      {
        return presentPressConcretePointDimLine;
      }
      set
      {
        if (value != presentPressConcretePointDimLine)
        {
          presentPressConcretePointDimLine = value;
          this.NotifyPropertyChanged("PresentPressConcretePointDimLine");
        }
      }
    }
    //PresentStressStrainCutDimLine
    bool presentStressStrainCutDimLine;
    /// <summary>
    /// ActivateStressStrainDimLines reads and writes this same setting, so a change through either
    /// name raises a PresentStressStrainCutDimLine notification.
    /// </summary>
    public bool PresentStressStrainCutDimLine
    {
      get
      {
        return presentStressStrainCutDimLine;
      }
      set
      {
        if (value != presentStressStrainCutDimLine)
        {
          presentStressStrainCutDimLine = value;
          this.NotifyPropertyChanged("PresentStressStrainCutDimLine");
        }
      }
    }
    bool showDimLineUnit;
    public bool ShowDimLineUnit
    {
      get
      {
        return showDimLineUnit;
      }
      set
      {
        if (value != showDimLineUnit)
        {
          showDimLineUnit = value;
          this.NotifyPropertyChanged("ShowDimLineUnit");
        }
      }
    }

    MarkShapePoints markExtremeConcretePoint;
    /// <summary>
    /// The three mark shapes store without comparing or notifying. InitDefault gives the concrete
    /// point SquareFill and both the reinforcement bar and the tendon CircleFill.
    /// </summary>
    public MarkShapePoints MarkExtremeConcretePoint
    {
      get { return markExtremeConcretePoint; }
      set
      {
        markExtremeConcretePoint = value;
      }
    }

    bool showExtremeConcretePoint;
    /// <summary>
    /// InitDefault turns all three extreme-point flags on, and all three extreme-point labels on as
    /// well.
    /// </summary>
    public bool ShowExtremeConcretePoint
    {
      get { return showExtremeConcretePoint; }
      set
      {
        if (value != showExtremeConcretePoint)
        {
          showExtremeConcretePoint = value;
          this.NotifyPropertyChanged("ShowExtremeConcretePoint");
        }
      }
    }

    bool labelExtremeConcretePoint;
    public bool LabelExtremeConcretePoint
    {
      get
      {
        return labelExtremeConcretePoint;
      }
      set
      {
        if (value != labelExtremeConcretePoint)
        {
          labelExtremeConcretePoint = value;
          this.NotifyPropertyChanged("LabelExtremeConcretePoint");
        }
      }

    }

    MarkShapePoints markExtremeReinfBar;
    public MarkShapePoints MarkExtremeReinfBar
    {
      get { return markExtremeReinfBar; }
      set { markExtremeReinfBar = value; }
    }
    MarkShapePoints markExtremeTendon;
    public MarkShapePoints MarkExtremeTendon
    {
      get { return markExtremeTendon; }
      set { markExtremeTendon = value; }
    }

    bool showExtremeReinfBarPoint;
    public bool ShowExtremeReinfBarPoint
    {
      get { return showExtremeReinfBarPoint; }
      set
      {
        if (value != showExtremeReinfBarPoint)
        {
          showExtremeReinfBarPoint = value;
          this.NotifyPropertyChanged("ShowExtremeReinfBarPoint");
        }
      }
    }
    bool showExtremeTendonPoint;
    public bool ShowExtremeTendonPoint
    {
      get { return showExtremeTendonPoint; }
      set
      {
        if (value != showExtremeTendonPoint)
        {
          showExtremeTendonPoint = value;
          this.NotifyPropertyChanged("ShowExtremeTendonPoint");
        }
      }
    }

    bool labelExtremeReinfBarPoint;
    public bool LabelExtremeReinfBarPoint
    {
      get
      {
        return labelExtremeReinfBarPoint;
      }
      set
      {
        if (value != labelExtremeReinfBarPoint)
        {
          labelExtremeReinfBarPoint = value;
          this.NotifyPropertyChanged("LabelExtremeReinfBarPoint");
        }
      }

    }
    bool labelExtremeTendonPoint;
    public bool LabelExtremeTendonPoint
    {
      get
      {
        return labelExtremeTendonPoint;
      }
      set
      {
        if (value != labelExtremeTendonPoint)
        {
          labelExtremeTendonPoint = value;
          this.NotifyPropertyChanged("LabelExtremeTendonPoint");
        }
      }

    }

    /// <summary>
    /// Auto-property without notification; InitDefault sets it to 1.
    /// </summary>
    public double SizeMarkExtremePoints { get; set; }

    DepictConcretePoint depictConcretePointsInCss;
    /// <summary>
    /// The same DepictConcretePoint enum serves both for showing concrete points in the section and
    /// for labelling them in the reinforced section; InitDefault sets both to eNoDepict.
    /// </summary>
    public DepictConcretePoint DepictConcretePointsInCss
    {
      get
      { return depictConcretePointsInCss; }
      set
      {
        if (value != depictConcretePointsInCss)
        {
          depictConcretePointsInCss = value;
          this.NotifyPropertyChanged("DepictConcretePointsInCss");
        }
      }
    }

    bool depictReinfBarsInCss;
    /// <summary>
    /// InitDefault sets this and DepictTendonsInCss false, so bars and tendons are not depicted in
    /// the section by default.
    /// </summary>
    public bool DepictReinfBarsInCss
    {
      get
      {
        //Note: so koennen auch die Darstellung der Staebe in der Ansicht der Betongueteverteilung ein und ausgestellt werden (Bewehrungsstaebe)
        return depictReinfBarsInCss;
      }
      set
      {
        if (value != depictReinfBarsInCss)
        {
          depictReinfBarsInCss = value;
          this.NotifyPropertyChanged("DepictReinfBarsInCss");
        }
      }
    }

    bool depictTendonsInCss;
    public bool DepictTendonsInCss
    {
      get
      {
        return depictTendonsInCss;
      }
      set
      {
        if (value != depictTendonsInCss)
        {
          depictTendonsInCss = value;
          this.NotifyPropertyChanged("DepictTendonsInCss");
        }
      }
    }

    DepictConcretePoint lableConcretePointsInReinfSection;
    public DepictConcretePoint LableConcretePointsInReinfSection
    {
      get { return lableConcretePointsInReinfSection; }
      set
      {
        if (value != lableConcretePointsInReinfSection)
        {
          lableConcretePointsInReinfSection = value;
          this.NotifyPropertyChanged("LableConcretePointsInReinfSection");
        }
      }
    }

    bool labelBarsInReinfSection;
    /// <summary>
    /// LabelBars reads and writes this same setting; InitDefault sets it false.
    /// </summary>
    public bool LabelBarsInReinfSection
    {
      get
      {
        return labelBarsInReinfSection;
      }
      set
      {
        if (value != labelBarsInReinfSection)
        {
          labelBarsInReinfSection = value;
          this.NotifyPropertyChanged("LabelBarsInReinfSection");
        }
      }
    }

    bool labelTendonsInReinfSection;
    /// <summary>
    /// LabelTendons reads and writes this same setting; InitDefault sets it false.
    /// </summary>
    public bool LabelTendonsInReinfSection
    {
      get
      {
        return labelTendonsInReinfSection;
      }
      set
      {
        if (value != labelTendonsInReinfSection)
        {
          labelTendonsInReinfSection = value;
          this.NotifyPropertyChanged("LabelTendonsInReinfSection");
        }
      }
    }

    bool labelCssEdges;
    /// <summary>
    /// InitDefault resets this and NotPuredLabelCssEdges through their fields, so unlike most
    /// defaults their reset raises no notification even when the value changes.
    /// </summary>
    public bool LabelCssEdges
    {
      get
      { return labelCssEdges; }
      set
      {
        if (value != labelCssEdges)
        {
          labelCssEdges = value;
          this.NotifyPropertyChanged("LabelCssEdges");

        }
      }
    }

    bool notPuredLabelCssEdges;
    public bool NotPuredLabelCssEdges
    {
      get { return notPuredLabelCssEdges; }
      set
      {
        if (value != notPuredLabelCssEdges)
        {
          notPuredLabelCssEdges = value;
          this.NotifyPropertyChanged("NotPuredLabelCssEdges");
        }
      }
    }



    // -- Diagram

    bool drawMNKappaPointsMr;
    /// <summary>
    /// The four point flags are stored independently, but GetMNKappaPoints reads them by priority
    /// Mr, Ms, Mu and otherwise returns Mc. With more than one flag on, only the first in that
    /// order takes effect, and Mc is returned when all four are off.
    /// </summary>
    public bool DrawMNKappaPointsMr
    {
      get
      {
        return this.drawMNKappaPointsMr;
      }
      set
      {
        if (value != drawMNKappaPointsMr)
        {
          drawMNKappaPointsMr = value;
          this.NotifyPropertyChanged("DrawMNKappaPointsMr");
        }
      }

    }


    bool drawMNKappaPointsMc;
    public bool DrawMNKappaPointsMc
    {
      get
      {
        return this.drawMNKappaPointsMc;
      }
      set
      {
        if (value != drawMNKappaPointsMc)
        {
          drawMNKappaPointsMc = value;
          this.NotifyPropertyChanged("DrawMNKappaPointsMc");
        }
      }
    }


    bool drawMNKappaPointsMs;
    public bool DrawMNKappaPointsMs
    {
      get
      {
        return this.drawMNKappaPointsMs;
      }
      set
      {
        if (value != drawMNKappaPointsMs)
        {
          drawMNKappaPointsMs = value;
          this.NotifyPropertyChanged("DrawMNKappaPointsMs");
        }
      }
    }

    bool drawMNKappaPointsMu;
    public bool DrawMNKappaPointsMu
    {
      get
      {
        return this.drawMNKappaPointsMu;
      }
      set
      {
        if (value != drawMNKappaPointsMu)
        {
          drawMNKappaPointsMu = value;
          this.NotifyPropertyChanged("DrawMNKappaPointsMu");
        }
      }
    }


    bool drawMNKappaTypeUls;
    /// <summary>
    /// The three type flags are stored independently; GetMNKappaType checks Short first, then Long,
    /// and returns Uls when neither is set, whatever DrawMNKappaTypeUls holds.
    /// </summary>
    public bool DrawMNKappaTypeUls
    {
      get
      {
        return this.drawMNKappaTypeUls;
      }
      set
      {
        if (value != drawMNKappaTypeUls)
        {
          drawMNKappaTypeUls = value;
          this.NotifyPropertyChanged("DrawMNKappaTypeUls");
        }
      }
    }

    bool drawMNKappaTypeShort;
    public bool DrawMNKappaTypeShort
    {
      get
      {
        return this.drawMNKappaTypeShort;
      }
      set
      {
        if (value != drawMNKappaTypeShort)
        {
          drawMNKappaTypeShort = value;
          this.NotifyPropertyChanged("DrawMNKappaTypeShort");
        }
      }
    }

    bool drawMNKappaTypeLong;
    public bool DrawMNKappaTypeLong
    {
      get
      {
        return this.drawMNKappaTypeLong;
      }
      set
      {
        if (value != drawMNKappaTypeLong)
        {
          drawMNKappaTypeLong = value;
          this.NotifyPropertyChanged("DrawMNKappaTypeLong");
        }
      }
    }

    double scaleMNKappaGrid;
    /// <summary>
    /// The != test on a double treats NaN as always different, so assigning NaN notifies every
    /// time; InitDefault sets the scale to 1.
    /// </summary>
    public double ScaleMNKappaGrid
    {
      get
      {
        return this.scaleMNKappaGrid;
      }
      set
      {
        if (value != scaleMNKappaGrid)
        {
          scaleMNKappaGrid = value;
          this.NotifyPropertyChanged("ScaleMNKappaGrid");
        }
      }
    }

    bool drawStandardDiagram;
    /// <summary>
    /// DrawStandardDiagram and DrawEccDiagram are independent flags with the usual
    /// compare-then-notify setter; they are not bound by the rule that keeps one of the four
    /// capacity diagrams below on.
    /// </summary>
    public bool DrawStandardDiagram
    {
      get { return this.drawStandardDiagram; }
      set
      {
        if (value != drawStandardDiagram)
        {
          drawStandardDiagram = value;
          this.NotifyPropertyChanged("DrawStandardDiagram");
        }
      }
    }

    bool drawEccDiagram;
    public bool DrawEccDiagram
    {
      get { return this.drawEccDiagram; }
      set
      {
        if (value != drawEccDiagram)
        {
          drawEccDiagram = value;
          this.NotifyPropertyChanged("DrawEccDiagram");
        }
      }
    }
    bool drawMyMzDiagram;
    /// <summary>
    /// This and the three setters that follow keep at least one of the four capacity diagrams
    /// (MyMz, NM, NMy, NMz) switched on.
    /// </summary>
    public bool DrawMyMzDiagram
    {
      get { return this.drawMyMzDiagram; }
      set
      {
        // && binds tighter than ||, so this reads (changed and another diagram on) or value.
        // Setting true always stores and notifies, even when already true. Setting false stores
        // only if this flag is currently true and one of the other three is on. Example: only NM
        // on, DrawNMDiagram = false finds no other diagram on and is ignored, so NM stays drawn.
        if (value != drawMyMzDiagram && (drawNMDiagram || drawNMyDiagram || drawNMzDiagram) || value)
        {
          drawMyMzDiagram = value;
          this.NotifyPropertyChanged("DrawMyMzDiagram");
        }
      }
    }
    bool drawNMyDiagram;
    public bool DrawNMyDiagram
    {
      get { return this.drawNMyDiagram; }
      set
      {
        // Same rule as DrawMyMzDiagram: true always stores and notifies; false is taken only while
        // this flag is on and MyMz, NM or NMz is also on.
        if (value != drawNMyDiagram && (drawNMDiagram || drawMyMzDiagram || drawNMzDiagram) || value)
        {
          drawNMyDiagram = value;
          this.NotifyPropertyChanged("DrawNMyDiagram");
        }
      }
    }
    bool drawNMDiagram;
    public bool DrawNMDiagram
    {
      get { return this.drawNMDiagram; }
      set
      {
        // Same rule: turning NM off is refused when it is the only one of the four diagrams drawn.
        if (value != drawNMDiagram && (drawNMyDiagram || drawMyMzDiagram || drawNMzDiagram) || value)
        {
          drawNMDiagram = value;
          this.NotifyPropertyChanged("DrawNMDiagram");
        }
      }
    }
    bool drawNMzDiagram;
    public bool DrawNMzDiagram
    {
      get { return this.drawNMzDiagram; }
      set
      {
        // Same rule: turning NMz off is refused when MyMz, NM and NMy are all off.
        if (value != drawNMzDiagram && (drawNMDiagram || drawMyMzDiagram || drawNMyDiagram) || value)
        {
          drawNMzDiagram = value;
          this.NotifyPropertyChanged("DrawNMzDiagram");
        }
      }
    }

    /// <summary>
    /// ShowLoadPoint reads and writes this same auto-property; neither name notifies. InitDefault
    /// sets it true, as it does ShowUltimateLoadPoint.
    /// </summary>
    public bool ShowExternalLoadPoint { get; set; }
    // Whether the section's results are shown amplified, and which capacity diagrams a capacity scene shows.
    public bool DisplayAmplified { get; set; }
    /// <summary>
    /// These four are plain auto-properties, separate from the Draw*Diagram flags above.
    /// InitDefault does not set them, so a new instance starts with all four false.
    /// </summary>
    public bool ShowDiagram3D { get; set; }
    public bool ShowDiagramMyMz { get; set; }
    public bool ShowDiagramNMy { get; set; }
    public bool ShowDiagramNMz { get; set; }
    public bool ShowUltimateLoadPoint { get; set; }

    /// <summary>
    /// Both ratios are set only by SetDefaultRatioDiagram (0.3 and 0.5) or by callers; neither
    /// notifies.
    /// </summary>
    public double RatioXDiagram { get; set; }
    public double RatioYDiagram { get; set; }
    /// <summary>
    /// Auto-property without notification; InitDefault sets it to 100.
    /// </summary>
    public double NormalForceExportStep { get; set; }
    DiagramPlaneType typeExportDiagram;
    public DiagramPlaneType TypeExportDiagram
    {
      get
      {
        return this.typeExportDiagram;
      }
      set
      {
        if (value != typeExportDiagram)
        {
          this.typeExportDiagram = value;
          this.NotifyPropertyChanged("TypeExportDiagram");


        }

      }
    }
    /// <summary>
    /// Resets only the two diagram ratios and leaves every other setting as it is. InitDefault
    /// calls it as one of its steps; no notification is raised.
    /// </summary>
    public void SetDefaultRatioDiagram()
    {
      this.RatioXDiagram = 0.3;
      this.RatioYDiagram = 0.5;
    }

    NormalForceDiagramMMExportType normalForceDiagramMMExportType;
    public NormalForceDiagramMMExportType NormalForceDiagramMMExportType
    {
      get { return this.normalForceDiagramMMExportType; }
      set
      {
        if (value != this.normalForceDiagramMMExportType)
        {
          this.normalForceDiagramMMExportType = value;
          this.NotifyPropertyChanged("NormalForceDiagramMMExportType");
        }
      }
    }
    /// <summary>
    /// Auto-property without notification; InitDefault sets it to -1000, with the export type
    /// ByExtreme.
    /// </summary>
    public double NormalForceDiagramMMExport { get; set; }
    bool userGridID;
    /// <summary>
    /// InitDefault writes userGridID, userGridIDMoment and userGridIDForce directly (false, 100 and
    /// 1000), so resetting them raises no notification.
    /// </summary>
    public bool UserGridID
    {
      get
      {
        return this.userGridID;
      }
      set
      {
        if (value != this.userGridID)
        {
          this.userGridID = value;
          this.NotifyPropertyChanged("UserGridID");
        }
      }
    }
    double userGridIDMoment;
    public double UserGridIDMoment
    {
      get
      {
        return this.userGridIDMoment;
      }
      set
      {
        if (value != this.userGridIDMoment)
        {
          this.userGridIDMoment = value;
          this.NotifyPropertyChanged("UserGridIDMoment");
        }
      }
    }

    double userGridIDForce;
    public double UserGridIDForce
    {
      get
      {
        return this.userGridIDForce;
      }
      set
      {
        if (value != this.userGridIDForce)
        {
          this.userGridIDForce = value;
          this.NotifyPropertyChanged("UserGridIDForce");
        }
      }
    }

    TypeDiagramPen typeDiagramPen;
    /// <summary>
    /// InitDefault writes the backing field with Standard, bypassing this setter, so the reset is
    /// silent.
    /// </summary>
    public TypeDiagramPen TypeDiagramPen
    {
      get { return this.typeDiagramPen; }
      set
      {
        if (value != typeDiagramPen)
        {
          this.typeDiagramPen = value;
          this.NotifyPropertyChanged("TypeDiagramPen");
        }
      }
    }

    GALVENO.Concrete.SingleCheckProject.Protocol.TypePresentResult typePresentResultCapacity;
    /// <summary>
    /// InitDefault writes the backing field with Min, bypassing the notification here.
    /// </summary>
    public GALVENO.Concrete.SingleCheckProject.Protocol.TypePresentResult TypePresentResultCapacity
    {
      get { return typePresentResultCapacity; }
      set
      {
        if (value != typePresentResultCapacity)
        {
          this.typePresentResultCapacity = value;
          this.NotifyPropertyChanged("TypePresentResultCapacity");
        }
      }
    }
    TypeMoreDiagramPresent typeMoreDiagramPresent;
    /// <summary>
    /// InitDefault sets this to All, NumberMoreDiagramPresent to 10 and MoreDiagramLegend to true,
    /// all three through their fields and without notifications.
    /// </summary>
    public TypeMoreDiagramPresent TypeMoreDiagramPresent
    {
      get { return this.typeMoreDiagramPresent; }
      set
      {
        if (value != typeMoreDiagramPresent)
        {
          this.typeMoreDiagramPresent = value;
          this.NotifyPropertyChanged("TypeMoreDiagramPresent");
        }
      }
    }
    int numberMoreDiagramPresent;
    public int NumberMoreDiagramPresent
    {
      get { return this.numberMoreDiagramPresent; }
      set
      {
        if (value != numberMoreDiagramPresent)
        {
          this.numberMoreDiagramPresent = value;
          this.NotifyPropertyChanged("NumberMoreDiagramPresent");
        }
      }
    }
    bool moreDiagramLegend;
    public bool MoreDiagramLegend
    {
      get { return this.moreDiagramLegend; }
      set
      {
        if (value != moreDiagramLegend)
        {
          this.moreDiagramLegend = value;
          this.NotifyPropertyChanged("MoreDiagramLegend");
        }
      }
    }


    //------------StressStrainDiagram
    public bool DrawCurvedPointsOnDiamgram { get; set; }
    /// <summary>
    /// Auto-property without notification; InitDefault sets it to 10 and turns
    /// DrawCurvedPointsOnDiamgram off.
    /// </summary>
    public int NumberCurvedPointsOnDigram { get; set; }

    //===================================Stiffness
    bool showStiffnessShort;
    /// <summary>
    /// InitDefault turns the short-term and uncracked stiffness on and the long-term and cracked
    /// stiffness off.
    /// </summary>
    public bool ShowStiffnessShort
    {
      get
      {
        return this.showStiffnessShort;
      }
      set
      {
        if (value != showStiffnessShort)
        {
          this.showStiffnessShort = value;
          this.NotifyPropertyChanged("ShowStiffnessShort");
        }
      }
    }

    bool showStiffnessLong;
    public bool ShowStiffnessLong
    {
      get
      {
        return this.showStiffnessLong;
      }
      set
      {
        if (value != showStiffnessLong)
        {
          this.showStiffnessLong = value;
          this.NotifyPropertyChanged("ShowStiffnessLong");
        }
      }
    }

    bool showStiffnessCracked;
    public bool ShowStiffnessCracked
    {
      get
      {
        return this.showStiffnessCracked;
      }
      set
      {
        if (value != showStiffnessCracked)
        {
          this.showStiffnessCracked = value;
          this.NotifyPropertyChanged("ShowStiffnessCracked");
        }
      }
    }

    bool showStiffnessUnCracked;
    public bool ShowStiffnessUnCracked
    {
      get
      {
        return this.showStiffnessUnCracked;
      }
      set
      {
        if (value != showStiffnessUnCracked)
        {
          this.showStiffnessUnCracked = value;
          this.NotifyPropertyChanged("ShowStiffnessUnCracked");
        }
      }
    }

    bool showReinfBarElevation;
    /// <summary>
    /// InitDefault sets this true.
    /// </summary>
    public bool ShowReinfBarElevation
    {
      get
      {
        return this.showReinfBarElevation;
      }
      set
      {
        if (value != showReinfBarElevation)
        {
          this.showReinfBarElevation = value;
          this.NotifyPropertyChanged("ShowReinfBarElevation");
        }
      }
    }

    bool labelReinfBarInModel;
    /// <summary>
    /// The setter is written before the getter but follows the same compare-then-notify pattern.
    /// InitDefault sets all four model labels true through their setters.
    /// </summary>
    public bool LabelReinfBarInModel
    {
      set
      {
        if (this.labelReinfBarInModel != value)
        {
          this.labelReinfBarInModel = value;
          this.NotifyPropertyChanged("LabelReinfBarInModel");
        }
      }
      get
      { return this.labelReinfBarInModel; }
    }

    bool labelStirrupInModel;
    public bool LabelStirrupInModel
    {
      set
      {
        if (this.labelStirrupInModel != value)
        {
          this.labelStirrupInModel = value;
          this.NotifyPropertyChanged("LabelStirrupInModel");
        }
      }
      get
      { return this.labelStirrupInModel; }
    }

    bool labelTendonInModel;
    public bool LabelTendonInModel
    {
      set
      {
        if (this.labelTendonInModel != value)
        {
          this.labelTendonInModel = value;
          this.NotifyPropertyChanged("LabelTendonInModel");
        }
      }
      get
      { return this.labelTendonInModel; }
    }

    bool labelTendonDuctInModel;
    public bool LabelTendonDuctInModel
    {
      set
      {
        if (this.labelTendonDuctInModel != value)
        {
          this.labelTendonDuctInModel = value;
          this.NotifyPropertyChanged("LabelTendonDuctInModel");
        }
      }
      get
      { return this.labelTendonDuctInModel; }
    }

    /// <summary>
    /// The initializer already gives NoReport before any constructor body runs; InitDefault writes
    /// the same value to the field again.
    /// </summary>
    ActualReportType actualReportType = ActualReportType.NoReport;
    /// <summary>
    /// XmlSerializer leaves this property out, so when an instance is read back through it, the
    /// value is the one left by the parameterless constructor, which calls InitDefault and gets
    /// NoReport.
    /// </summary>
    [System.Xml.Serialization.XmlIgnore]
    public ActualReportType ActualReportType
    {
      get
      {
        return this.actualReportType;
      }
      set
      {
        if (this.actualReportType != value)
        {
          this.actualReportType = value;
          // Every changed value is stored, but a notification is raised only when the new value is
          // NoReport. Example: NoReport to another type changes silently; switching back to
          // NoReport notifies.
          if (this.actualReportType == ActualReportType.NoReport)
          {
            this.NotifyPropertyChanged("ActualReportType");
          }


        }

      }


    }
    ActualResultCombi actualResultCombi;
    /// <summary>
    /// InitDefault writes the field with Extreme, so the reset raises no ActualResultCombi
    /// notification.
    /// </summary>
    public ActualResultCombi ActualResultCombi
    {
      get
      {
        return this.actualResultCombi;
      }
      set
      {
        if (value != this.actualResultCombi)
        {
          this.actualResultCombi = value;
          this.NotifyPropertyChanged("ActualResultCombi");
        }
      }
    }
    FatigueCombi actualFatigueCombi;
    /// <summary>
    /// InitDefault writes the field with Fatigue, bypassing this setter's notification.
    /// </summary>
    public FatigueCombi ActualFatigueCombi
    {
      get { return this.actualFatigueCombi; }
      set
      {
        if (value != this.actualFatigueCombi)
        {
          this.actualFatigueCombi = value;
          this.NotifyPropertyChanged("ActualFatigueCombi");
        }
      }
    }



    bool recalcForcesByUser;
    /// <summary>
    /// InitDefault sets this false through the setter. RecalcForcesToCss below is not touched by
    /// InitDefault.
    /// </summary>
    public bool RecalcForcesByUser
    {
      get { return this.recalcForcesByUser; }
      set
      {
        if (value != this.recalcForcesByUser)
        {
          this.recalcForcesByUser = value;
          this.NotifyPropertyChanged("RecalcForcesByUser");
        }
      }
    }
    bool recalcForcesToCss;
    public bool RecalcForcesToCss
    {
      get
      {
        return this.recalcForcesToCss;
      }
      set
      {
        if (value != this.recalcForcesToCss)
        {
          this.recalcForcesToCss = value;
          this.NotifyPropertyChanged("RecalcForcesToCss");
        }
      }
    }
    bool shearResistanceRegion;
    /// <summary>
    /// InitDefault sets this false through the setter.
    /// </summary>
    public bool ShearResistanceRegion
    {
      get { return this.shearResistanceRegion; }
      set
      {
        if (value != this.shearResistanceRegion)
        {
          this.shearResistanceRegion = value;
          this.NotifyPropertyChanged("ShearResistanceRegion");
        }
      }
    }

    /// <summary>
    /// The initializer and InitDefault both give withWoPartial, InitDefault by writing the field
    /// directly.
    /// </summary>
    GALVENO.Concrete.SingleCheckProject.Protocol.TypePresentResult typePresentExtremes
      = GALVENO.Concrete.SingleCheckProject.Protocol.TypePresentResult.withWoPartial;
    public GALVENO.Concrete.SingleCheckProject.Protocol.TypePresentResult TypePresentExtremes
    {
      get { return typePresentExtremes; }
      set
      {
        if (value != typePresentExtremes)
        {
          this.typePresentExtremes = value;
          this.NotifyPropertyChanged("TypePresentExtremes");
        }
      }
    }

    #region Methods

    /// <summary>
    /// Most values here go through the properties, so on an existing instance each one that changes
    /// raises its own notification; the block near the end writes fields directly and raises none.
    /// Anything this method does not name keeps its current value on a repeated call, including the
    /// auto-properties with initializers, TypeOfGraph, the four ids, DrawMNKappaDirection,
    /// RecalcForcesToCss, DisplayAmplified and the ShowDiagram flags.
    /// </summary>
    public void InitDefault(bool useUserSetting = true)
    {
      /////----------------------StressStrainDiagram------------------

      this.ShowStrainConcr = true;
      this.ShowStrainReinf = true;
      this.ShowStrainTendon = true;
      this.ShowStressConcr = true;
      this.ShowStressReinf = true;
      this.ShowStressTendon = true;
      this.StressStrainRotated = true;
      this.HatchConcretePressArea = PressConcrete.eHatch;
      this.RelevationStrainConcr = 1;
      this.RelevationStrainReinf = 1;
      this.RelevationStrainTendon = 1;
      this.RelevationStrainTendonInit = 1;
      this.RelevationStressConcr = 1;
      this.RelevationStressReinf = 1;
      this.RelevationStressTendon = 1;
      this.HatchStrainConcr = HatchType.eHatch;
      this.HatchStrainReinf = HatchType.eFill;
      this.HatchStrainTendon = HatchType.eFill;
      this.ConstantColorStressLine = false;
      this.StressStrainCutOutsideCss = true;
      this.RotationExtremePointsDepict = 15;
      this.TypeDepictStrainConcrete = StrainDepictType.eExtremeDepict;
      this.TypeDepictStrainReinfBar = StrainDepictType.eExtremeDepict;
      this.TypeDepictStrainTendonBar = StrainDepictType.eExtremeDepict;
      this.PresentCrossSectionDimLine = true;
      this.PresentStressStrainCutDimLine = false;
      this.PresentPressConcretePointDimLine = false;
      this.ShowDimLineUnit = false;
      this.MarkExtremeConcretePoint = MarkShapePoints.SquareFill;
      this.MarkExtremeReinfBar = MarkShapePoints.CircleFill;
      this.MarkExtremeTendon = MarkShapePoints.CircleFill;
      this.SizeMarkExtremePoints = 1;
      this.DepictConcretePointsInCss = DepictConcretePoint.eNoDepict;
      this.DepictReinfBarsInCss = false;
      this.DepictTendonsInCss = false;
      this.LableConcretePointsInReinfSection = DepictConcretePoint.eNoDepict;
      this.LabelBarsInReinfSection = false;
      this.LabelTendonsInReinfSection = false;
      this.labelCssEdges = false;
      this.notPuredLabelCssEdges = false;
      this.DrawCurvedPointsOnDiamgram = false;
      this.NumberCurvedPointsOnDigram = 10;

      // Only the Mr point flag and the Uls type flag start on, so GetMNKappaPoints returns Mr and
      // GetMNKappaType returns Uls after a reset.
      this.DrawMNKappaPointsMr = true;
      this.DrawMNKappaPointsMc = false;
      this.DrawMNKappaPointsMs = false;
      this.DrawMNKappaPointsMu = false;
      this.DrawMNKappaTypeUls = true;
      this.DrawMNKappaTypeShort = false;
      this.DrawMNKappaTypeLong = false;
      this.ScaleMNKappaGrid = 1;
      this.RecalcForcesByUser = false;
      this.ShearResistanceRegion = false;
      this.DrawStandardDiagram = true;
      this.DrawEccDiagram = false;

      // The order matters for the four capacity diagrams. Turning NM on first means the next three
      // false assignments can succeed. If only MyMz were on and were set false first, its setter
      // would refuse, since it would be the last diagram left on.
      this.DrawNMDiagram = true;
      this.DrawNMyDiagram = false;
      this.DrawMyMzDiagram = false;
      this.DrawNMzDiagram = false;
      this.ShowExternalLoadPoint = true;
      this.ShowUltimateLoadPoint = true;

      this.SetDefaultRatioDiagram();

      this.NormalForceExportStep = 100;

      this.ShowPointFc = true;
      this.ShowPointFrt = true;
      this.ShowPointFrc = true;
      this.ShowPointFtt = true;

      this.SetHatchStrainConcr = true;

      this.ShowExtremeReinfBarPoint = true;
      this.ShowExtremeTendonPoint = true;
      this.ShowExtremeConcretePoint =true;

      this.LabelExtremeReinfBarPoint = true;
      this.LabelExtremeTendonPoint = true;
      this.LabelExtremeConcretePoint = true;

      this.ShowStiffnessShort = true;
      this.ShowStiffnessLong = false;
      this.ShowStiffnessUnCracked = true;
      this.ShowStiffnessCracked = false;
      this.ShowReinfBarElevation = true;

      this.ShowCrackInGround = false;
      this.RelevationCracks = 1;

      this.ShowStressStrainConcrResult = false;
      this.ShowStressStrainConcrInitials = false;
      this.ShowStressStrainConcrTotal = true;
      this.LabelReinfBarInModel = true;
      this.LabelStirrupInModel = true;
      this.LabelTendonInModel = true;
      this.LabelTendonDuctInModel = true;

      // These fields are written without their setters, so none of these resets raises a
      // notification, unlike the property assignments above.
      this.actualReportType = ActualReportType.NoReport;
      this.actualResultCombi = ActualResultCombi.Extreme;
      this.actualFatigueCombi = FatigueCombi.Fatigue;
      this.typePresentResultCapacity = GALVENO.Concrete.SingleCheckProject.Protocol.TypePresentResult.Min;

      this.typeDiagramPen = TypeDiagramPen.Standard;

     
      this.typeMoreDiagramPresent =
         GALVENO.UI.Services.Concrete.ReinforcedSection.TypeMoreDiagramPresent.All;
      this.numberMoreDiagramPresent = 10;
      this.moreDiagramLegend = true;
      // Set through the property, so a change raises a TypeExportDiagram notification.
      this.TypeExportDiagram = DiagramPlaneType.NM;
      this.NormalForceDiagramMMExport = -1000;
      this.NormalForceDiagramMMExportType =
        GALVENO.UI.Services.Concrete.ReinforcedSection.NormalForceDiagramMMExportType.ByExtreme;
      this.userGridID = false;
      this.userGridIDMoment = 100;
      this.userGridIDForce = 1000;

      this.typePresentExtremes = GALVENO.Concrete.SingleCheckProject.Protocol.TypePresentResult.withWoPartial;


    }

    /// <summary>
    /// False only when all three strain flags are off; ShowStress below does the same for the three
    /// stress flags.
    /// </summary>
    public bool ShowStrain()
    {
      return this.ShowStrainConcr || this.ShowStrainReinf || this.ShowStrainTendon;
    }
    public bool ShowStress()
    {
      return this.ShowStressConcr || this.ShowStressReinf || this.ShowStressTendon;
    }

    /// <summary>
    /// The first flag that is on, in the order Mr, Ms, Mu, wins; Mc is the fallback and is also
    /// returned when every flag, DrawMNKappaPointsMc included, is off. Example: Mr false, Ms true,
    /// Mu true gives Ms.
    /// </summary>
    public MNKappaPoints GetMNKappaPoints()
    {
      if (this.DrawMNKappaPointsMr) { return MNKappaPoints.Mr; }
      else if (this.DrawMNKappaPointsMs) { return MNKappaPoints.Ms; }
      else if (this.DrawMNKappaPointsMu) { return MNKappaPoints.Mu; }
      else { return MNKappaPoints.Mc; }
    }

    /// <summary>
    /// Short is checked before Long, and Uls is returned when neither is on. Example: Short false
    /// and Long true give Long even if DrawMNKappaTypeUls is true.
    /// </summary>
    public MNKappaType GetMNKappaType()
    {
      if (this.DrawMNKappaTypeShort) { return MNKappaType.Short; }
      else if (this.DrawMNKappaTypeLong) { return MNKappaType.Long; }
      else { return MNKappaType.Uls; }
    }

    #endregion

    #region Members named by the section drawings (008, 009)

    // The drawings of 008/009 name some of the settings above by other names; these give them
    // those names, so that both read and write the one setting.

    /// <summary>The external load point is drawn in the capacity diagrams (ShowExternalLoadPoint).</summary>
    public bool ShowLoadPoint
    {
      // Writing goes through ShowExternalLoadPoint, an auto-property, so no notification is raised
      // under either name.
      get { return this.ShowExternalLoadPoint; }
      set { this.ShowExternalLoadPoint = value; }
    }

    /// <summary>The ultimate (capacity) points are drawn in the capacity diagrams (ShowUltimateLoadPoint).</summary>
    public bool ShowCapacityPoints
    {
      // Same for the capacity points: ShowUltimateLoadPoint is an auto-property, so writes through
      // this alias raise no notification.
      get { return this.ShowUltimateLoadPoint; }
      set { this.ShowUltimateLoadPoint = value; }
    }

    /// <summary>The My-Mz capacity diagram is drawn (DrawMyMzDiagram).</summary>
    public bool PresentDiagramMyMz { get { return this.DrawMyMzDiagram; } }
    /// <summary>The N-M capacity diagram is drawn (DrawNMDiagram).</summary>
    public bool PresentDiagramNM { get { return this.DrawNMDiagram; } }
    /// <summary>The N-My capacity diagram is drawn (DrawNMyDiagram).</summary>
    public bool PresentDiagramNMy { get { return this.DrawNMyDiagram; } }
    /// <summary>The N-Mz capacity diagram is drawn (DrawNMzDiagram).</summary>
    public bool PresentDiagramNMz { get { return this.DrawNMzDiagram; } }
    /// <summary>The eccentricity diagram is drawn (DrawEccDiagram).</summary>
    public bool PresentDiagramEcc { get { return this.DrawEccDiagram; } }

    /// <summary>The bars are labelled in the reinforced section (LabelBarsInReinfSection).</summary>
    public bool LabelBars
    {
      // Writing runs LabelBarsInReinfSection's setter, so the notification is named
      // LabelBarsInReinfSection, not LabelBars.
      get { return this.LabelBarsInReinfSection; }
      set { this.LabelBarsInReinfSection = value; }
    }

    /// <summary>The tendons are labelled in the reinforced section (LabelTendonsInReinfSection).</summary>
    public bool LabelTendons
    {
      // Writing runs LabelTendonsInReinfSection's setter, so the notification carries that name.
      get { return this.LabelTendonsInReinfSection; }
      set { this.LabelTendonsInReinfSection = value; }
    }

    /// <summary>The dimension setup of the cross-section drawing (CssPresenterSetup.DimensionSetup).</summary>
    public DimensionPresenterSetup DimensionSetup
    {
      // Reads through CssPresenterSetup on each access, so it follows a replaced setup; it throws
      // if CssPresenterSetup is null, as it is while InitDefault runs in the constructors.
      get { return this.CssPresenterSetup.DimensionSetup; }
    }

    /// <summary>
    /// Holds one shared instance once created; any change made to Default is seen by every later
    /// reader of Default.
    /// </summary>
    static SetupPresenter defaultSetupPresenter;

    /// <summary>
    /// A setup with the default values, not the user's: the drawings read the sizes of their
    /// axes and labels from it. It is made on first use.
    /// </summary>
    public static SetupPresenter Default
    {
      // Creates the instance on the first read only; later reads return the same object.
      get { return defaultSetupPresenter ?? (defaultSetupPresenter = CreateDefaultSetupPresenter()); }
    }

    /// <summary>A new setup with the default values, not the user's.</summary>
    public static SetupPresenter CreateDefaultSetupPresenter()
    {
      // Each call returns a fresh instance. The property initializers that follow, such as
      // SizeDiag = 1.0 and ScDsnrStrain = true, run before the constructor body; InitDefault does
      // not set them, so they keep their values across later resets.
      return new SetupPresenter(false);
    }

    // Capacity diagrams: their drawn size, grid and labels.

    /// <summary>Drawn width of a capacity diagram, in drawing units.</summary>
    public double SizeDiag { get; set; } = 1.0;
    /// <summary>Drawn height of a capacity diagram, in drawing units.</summary>
    public double SizeConvDiag { get; set; } = 1.0;
    /// <summary>Decimal places of the values written at the diagram's grid.</summary>
    public int DecimalPlacesForCoordGrid { get; set; } = 2;
    /// <summary>The grid step of the diagram on screen is fixed by GridScaleX/GridScaleY.</summary>
    public bool IsGridScaleFixed { get; set; }
    /// <summary>Grid factor of the diagram's horizontal axis (the step is at most this times 1000).</summary>
    public double GridScaleX { get; set; } = 1.0;
    /// <summary>Grid factor of the diagram's vertical axis (the step is at most this times 1000).</summary>
    public double GridScaleY { get; set; } = 1.0;

    // Section with its results: axes, dimension lines and the strain lines' points.

    /// <summary>The section is drawn turned into its local axes (the plane's Kappa).</summary>
    public bool LcsState { get; set; }
    /// <summary>Length of the drawn axes and their offset from the section's bounds.</summary>
    public double ScAxsLength { get; set; } = 0.05;
    /// <summary>Text height of the axes' and members' labels.</summary>
    public double ScTxtSize { get; set; } = 0.01;
    /// <summary>The section's extent is drawn as a dimension line (PresentCrossSectionDimLine).</summary>
    public bool ScShowDimLine
    {
      // Writes run PresentCrossSectionDimLine's setter, so the notification uses that name.
      get { return this.PresentCrossSectionDimLine; }
      set { this.PresentCrossSectionDimLine = value; }
    }
    /// <summary>The strain plane's points (of the forces below) are drawn.</summary>
    public bool ScDsnrStrain { get; set; } = true;
    /// <summary>The point of the force fc is drawn (ShowPointFc).</summary>
    public bool ScCssTension
    {
      // Writing runs ShowPointFc's setter, so the notification is named ShowPointFc.
      get { return this.ShowPointFc; }
      set { this.ShowPointFc = value; }
    }
    /// <summary>The point of the reinforcement's tension force (frt) is drawn (ShowPointFrt).</summary>
    public bool ScRebTension
    {
      // Writing runs ShowPointFrt's setter, so the notification is named ShowPointFrt.
      get { return this.ShowPointFrt; }
      set { this.ShowPointFrt = value; }
    }
    /// <summary>The point of the reinforcement's compression force (frc) is drawn (ShowPointFrc).</summary>
    public bool ScRebCompresion
    {
      // Writing runs ShowPointFrc's setter, so the notification is named ShowPointFrc.
      get { return this.ShowPointFrc; }
      set { this.ShowPointFrc = value; }
    }
    /// <summary>The point of the force ftt is drawn (ShowPointFtt).</summary>
    public bool ScCssCompresion
    {
      // Writing runs ShowPointFtt's setter, so the notification is named ShowPointFtt.
      get { return this.ShowPointFtt; }
      set { this.ShowPointFtt = value; }
    }

    /// <summary>Angle of the labels' text, in radians.</summary>
    public double TextRotation { get; set; }
    /// <summary>The stress lines are drawn as tangents (no slope where the values are zero).</summary>
    public bool Tangens { get; set; }
    /// <summary>The labels are written in bold.</summary>
    public bool BoldLabels { get; set; }
    /// <summary>The local axes are drawn with the vertical axis upwards.</summary>
    public bool LCSVerticalUp { get; set; }
    /// <summary>The stress and strain cuts get their dimension lines (PresentStressStrainCutDimLine).</summary>
    public bool ActivateStressStrainDimLines
    {
      // Writes run PresentStressStrainCutDimLine's setter, so the notification uses that name.
      get { return this.PresentStressStrainCutDimLine; }
      set { this.PresentStressStrainCutDimLine = value; }
    }
    /// <summary>The stress scale bar takes its range from the results.</summary>
    public bool IsUsingAutomaticScaleBar { get; set; } = true;
    /// <summary>The shear forces' resultants are drawn.</summary>
    public bool ShearForceResPresentation { get; set; }
    /// <summary>The reinforcement is drawn in grey under the shear results.</summary>
    public bool GrayReinforcement { get; set; }

    // Sign conventions and what the result drawings show.

    /// <summary>The vertical coordinate of the stress and strain cuts runs downwards.</summary>
    public bool IsCoordinateReversed { get; set; }
    /// <summary>Compression is taken as positive in the stress and strain cuts.</summary>
    public bool IsCompressionPositive { get; set; }
    /// <summary>The stresses are drawn with the opposite sign to the one stored.</summary>
    public bool IsStressSignReversed { get; set; }
    /// <summary>The ultimate limit state's labels of the reinforcement are written.</summary>
    public bool IsUllsActual { get; set; } = true;
    /// <summary>The serviceability limit state's summary of the section is written.</summary>
    public bool IsSstlsActual { get; set; } = true;
    /// <summary>Only the governing (critical) values of the reinforcement design are listed.</summary>
    public bool OnlyCriticalReinfDesign { get; set; }
    /// <summary>The cuts are drawn in the colours of the layers the components were made in.</summary>
    public bool UseCreationLayers { get; set; }
    /// <summary>The bar layout's drawing is written with the bars' coordinates.</summary>
    public bool IsGraphicWithCoords { get; set; }
    /// <summary>The utilisation of the concrete is drawn in the 3D results.</summary>
    public bool ActiveUC_C { get; set; } = true;
    /// <summary>The utilisation of the normal force is drawn in the 3D results.</summary>
    public bool ActiveUC_N { get; set; } = true;
    /// <summary>The utilisation of the stirrups is drawn in the 3D results.</summary>
    public bool ActiveUC_STIRRUPS { get; set; } = true;
    /// <summary>The utilisation of the web's stirrups is drawn in the 3D results.</summary>
    public bool ActiveUC_STIRRUPS_WEB { get; set; } = true;

    #endregion

    /// <summary>The direction in which the MN-kappa diagram is drawn.</summary>
    public CalculateDirection DrawMNKappaDirection { get; set; }
  }
}
