/*
 * Exports serviceability results of the selected section to XML or Excel files, and holds the
 * presentation settings that control the strain-diagram drawing. The export handlers switch on the
 * text of the command parameter and ask the user for a target file. They then fetch the
 * stress-limitation or crack-width result for SelectedSingleCheckSection from viewModelOperations
 * and pass it either to the generic XML serializer or to ExcelPointsExport. The visualisation
 * properties read and write Project.ResultPresentationSetting, and every accepted change redraws
 * the current section through UpdateViewConcreteResult. SetDefaultDrawing resets the graph type
 * through that same property setter when the active results state cannot show the current graph
 * type.
 */
using Prism.Commands;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

using CI.Common;
using CI.SceneDrw2D.ReinfSection;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.UI.Common;
using GALVENO.UI.Concrete.ServicePoint.ViewModel;
using GALVENO.UI.Concrete.ServicePoint.ViewModel.ResultPresentation;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using System.IO;

using GALVENO.ConcreteResultsEC2;
using GALVENO.ConcreteResultsSIA;

namespace GALVENO.UI.Concrete.ServicePoint
{
  /// <summary>
  /// View model of SingleCheck service
  /// </summary>
  public partial class SingleCheckViewModel : NotifyPropertyChangedImpl, IServiceViewModel, IDisposable
  {
    #region public methods

    /// <summary>
    /// Command handler where obj is the command parameter. Only its ToString() text is compared, so
    /// any name that does not match a case falls through to default and does nothing.
    /// </summary>
    private void ExportPoints(object obj)
    {
      string selectPath = Project.ProjectPathName + Project.ProjectFileName;
      // This runs before the switch, so it happens for every parameter, including ones that end up
      // exporting nothing.
      viewModelOperations.SetPropertiesForIDExport(Project.ResultPresentationSetting);

      switch (obj.ToString())
      {
      // Both XML cases share one save dialog. The inner switch then tests the same string again to
      // decide which result to fetch and serialize.
      case "ToXMLFileSTressLimitation":
      case "ToXMLFileCrackWidth":

        string filterFilesXML_SLS = "Fibers (*.xml)|;*.xml|All files (*.*)|*.*";
        string titleFilesXML_SLS = "Open file";

        // A null file name means the dialog was cancelled, and in that case no result is fetched
        // and nothing is written.
        string fileNameXML_SLS = FileDialogHelper.SaveFile(filterFilesXML_SLS, titleFilesXML_SLS);
        if (fileNameXML_SLS != null)
        {
          GALVENO.Services.Concrete.ServicePoint.Results.ResListChecks results = null;
          switch (obj.ToString())
          {
            case "ToXMLFileSTressLimitation":
              // The as cast gives null when the returned result is not the EC2 stress-limitation
              // type, and that null is what reaches the save method.
              results = (viewModelOperations.GetSLSStressLimitationResultForDocument(SelectedSingleCheckSection,
              GetResultsInCurrectSection()) as GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResSLSStressLimitationEC2);
              // results is typed as the base ResListChecks here. The save method casts it back to
              // the concrete EC2 type that the serializer is built for.
              SavePointsToXMLStressLimitation(results, fileNameXML_SLS);
              break;
            case "ToXMLFileCrackWidth":
              // Same pattern as the stress case above, but with the crack-width result and the
              // crack-width EC2 type.
              results = (viewModelOperations.GetSLSCrackWidthResultForDocument(SelectedSingleCheckSection,
              GetResultsInCurrectSection()) as GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResSLSCrackWidthEC2);
              SavePointsToXMLCrackWidth(results, fileNameXML_SLS);
              break;
            default:
              break;
          }

        }
        break;

      case "FibersToExcelStressLimitation":
      case "FibersToExcelCrackWidth":
        string filterFilesExcel_SLS = "Fibers (*.xlsx)|;*.xlsx|All files (*.*)|*.*";
        string titleFilesExcel_SLS = "Open file";
        // The Excel dialog is pre-filled with the project file name plus the extension. For
        // example, a project named Bridge gives Bridge.xlsx. The XML dialog above gets no default
        // name.
        string fileNamePointsToExcel_SLS = Project.ProjectFileName;
        fileNamePointsToExcel_SLS += ".xlsx";


        string filenameExcel = FileDialogHelper.SaveFile(filterFilesExcel_SLS, titleFilesExcel_SLS, fileNamePointsToExcel_SLS);
        if (filenameExcel != null)
        {
          switch (obj.ToString())
          {

            case "FibersToExcelStressLimitation":
              // The as cast also applies here, so the exporter receives null whenever the result
              // is not the EC2 type.
              ExcelPointsExport.PresenResultsLimStress(viewModelOperations.GetSLSStressLimitationResultForDocument(SelectedSingleCheckSection,
              GetResultsInCurrectSection()) as GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResSLSStressLimitationEC2, filenameExcel);
              break;

            case "FibersToExcelCrackWidth":
              ExcelPointsExport.PresenResultsCrackWidth(viewModelOperations.GetSLSCrackWidthResultForDocument(SelectedSingleCheckSection,
              GetResultsInCurrectSection()) as GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResSLSCrackWidthEC2, filenameExcel);
              break;
            default:
              break;
          }
        }
        break;

      default:
          break;
      }
        }

        /// <summary>
        /// Writes obj as XML to fileName, using a serializer built for the static type T. The two
        /// one-combination EC2 types are passed as extra types. XmlSerializer refuses to write an
        /// instance of a type it was not told about when it stands in place of a declared base
        /// type, so the extra types are needed for those instances.
        /// </summary>
        public static void SerializeToXml<T>(T obj, string fileName)
        {

            List<Type> plugins = new List<Type>();
            plugins.Add(typeof(GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResSLSCrackWidthOneCombiEC2));
            plugins.Add(typeof(GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResSLSStressLimitationOneCombiEC2));
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(T), plugins.ToArray());
            // FileMode.Create truncates an existing file; if Serialize throws, the stream is still
            // closed but the file is left partly written.
            using (FileStream fs = new FileStream(fileName, FileMode.Create))
            {
                xmlSerializer.Serialize(fs, obj);
                fs.Close();
            }
        }

        /// <summary>
        /// The argument is passed to StreamReader(string), which opens it as a file path, so
        /// callers must pass a file name rather than XML text. Only the crack-width one-combination
        /// type is registered as an extra type here, beyond the types that T declares itself.
        /// </summary>
        public static T DeserializeFromXml<T>(string xml)
        {
            List<Type> plugins = new List<Type>();
            plugins.Add(typeof(GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResSLSCrackWidthOneCombiEC2));
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(T), plugins.ToArray());
            using (TextReader textReader = new StreamReader(xml))
            {
                T test = (T)xmlSerializer.Deserialize(textReader);
                textReader.Close();
                return test;
            }
        }

        /// <summary>
        /// The generic argument fixes the serializer's root type to ResSLSCrackWidthEC2. A results
        /// object of any other type turns into null through the as cast.
        /// </summary>
        private void SavePointsToXMLCrackWidth(GALVENO.Services.Concrete.ServicePoint.Results.ResListChecks results, string path) {
            SerializeToXml<GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResSLSCrackWidthEC2>(results as GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResSLSCrackWidthEC2, path);
        }

        /// <summary>
        /// Same as the crack-width variant, but the root type is ResSLSStressLimitationEC2.
        /// </summary>
        private void SavePointsToXMLStressLimitation(GALVENO.Services.Concrete.ServicePoint.Results.ResListChecks results, string path)
        {
            SerializeToXml<GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResSLSStressLimitationEC2>(results as GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResSLSStressLimitationEC2, path);
        }
    #endregion public methods
    #region Visualisation properties

    /// <summary>
    /// Type of graphs in concrete controler
    /// (stress, strain, plastic strain ............) for Strain diagrams
    /// </summary>
    public TypeOfPresentaionGraphs PresentationGraphs
    {
      // When no project is loaded, each getter in this region returns a fixed fallback, so
      // bindings still get a value.
      get
      {
        if (Project == null)
        {
          return TypeOfPresentaionGraphs.Default;
        }
        return Project.ResultPresentationSetting.TypeOfGraph;
      }
      set
      {
        // Only a real change goes on. Assigning the current value again causes no redraw and no
        // notification.
        if (value != Project.ResultPresentationSetting.TypeOfGraph)
        {
          Project.ResultPresentationSetting.TypeOfGraph = value;
          // The redraw and PropertyChanged happen only when a section is selected. Without a
          // section, the new value is still stored in the project settings, but bindings are not
          // notified.
          if (project != null && SelectedSingleCheckSection != null)
          {
            UpdateViewConcreteResult(SelectedSingleCheckSection.ReinfSection);
            OnPropertyChanged("PresentationGraphs");
            // This is the only property that also refreshes the active tab visibility, and it does
            // so after the redraw and the notification.
            MakeVisibilityActTab();
          }
        }
      }
    }

    /// <summary>
    /// Type of Concrete displaying in text for Strain diagrams
    /// </summary>
    public StrainDepictType ResultLabelConcrete
    {
      get
      {
        if (Project == null)
          return StrainDepictType.None;

        return Project.ResultPresentationSetting.TypeDepictStrainConcrete;

      }
      set
      {
        if (value != Project.ResultPresentationSetting.TypeDepictStrainConcrete)
        {

          // The view model keeps no copy of this value. The getter reads the same project setting
          // back, so the stored setting is the only state.
          Project.ResultPresentationSetting.TypeDepictStrainConcrete = value;
          if (project != null && SelectedSingleCheckSection != null)
          {
            // Each label property redraws the whole selected reinforced section, not just the
            // labels, before raising its notification.
            UpdateViewConcreteResult(SelectedSingleCheckSection.ReinfSection);

            OnPropertyChanged("ResultLabelConcrete");
          }
        }
      }
    }

    /// <summary>
    /// Type of Reinforement displaying in text for Strain diagrams
    /// </summary>
    public StrainDepictType ResultLabelReinforcement
    {
      get
      {
        if (Project == null)
          return StrainDepictType.None;

        return Project.ResultPresentationSetting.TypeDepictStrainReinfBar;
      }
      set
      {
        if (value != Project.ResultPresentationSetting.TypeDepictStrainReinfBar)
        {
          Project.ResultPresentationSetting.TypeDepictStrainReinfBar = value;
          if (project != null && SelectedSingleCheckSection != null)
          {
            UpdateViewConcreteResult(SelectedSingleCheckSection.ReinfSection);

            OnPropertyChanged("ResultLabelReinforcement");
          }
        }
      }
    }

    /// <summary>
    /// Type of tendon displaying in text for Strain diagrams
    /// </summary>
    public StrainDepictType ResultLabelTendon
    {
      get
      {
        if (Project == null)
          return StrainDepictType.None;
        return Project.ResultPresentationSetting.TypeDepictStrainTendonBar;
      }
      set
      {
        if (value != Project.ResultPresentationSetting.TypeDepictStrainTendonBar)
        {
          Project.ResultPresentationSetting.TypeDepictStrainTendonBar = value;
          if (project != null && SelectedSingleCheckSection != null)
          {
            UpdateViewConcreteResult(SelectedSingleCheckSection.ReinfSection);
            OnPropertyChanged("ResultLabelTendon");
          }
        }
      }
    }

    /// <summary>
    /// Type of graph for concrete graph; stress, straim, ... for Strain diagram
    /// </summary>
    public HatchType ResultGraphConcrete
    {
      get
      {
        // HatchType.Filled is the fallback for all three hatch properties when no project is
        // loaded.
        if (Project == null)
          return HatchType.Filled;

        return Project.ResultPresentationSetting.HatchStrainConcr;
      }
      set
      {
        if (value != Project.ResultPresentationSetting.HatchStrainConcr)
        {
          // The concrete, reinforcement and tendon hatch settings are stored separately, so
          // changing one leaves the other two as they are.
          Project.ResultPresentationSetting.HatchStrainConcr = value;
          if (project != null && SelectedSingleCheckSection != null)
          {
            UpdateViewConcreteResult(SelectedSingleCheckSection.ReinfSection);
            OnPropertyChanged("ResultGraphConcrete");
          }
        }
      }
    }

    /// <summary>
    /// Type of graph for reinforcement; stress, straim, ... for Strain diagram
    /// </summary>
    public HatchType ResultGraphReinforcement
    {
      get
      {
        if (Project == null)
          return HatchType.Filled;
        return Project.ResultPresentationSetting.HatchStrainReinf;
      }
      set
      {
        if (value != Project.ResultPresentationSetting.HatchStrainReinf)
        {
          Project.ResultPresentationSetting.HatchStrainReinf = value;
          if (project != null && SelectedSingleCheckSection != null)
          {
            UpdateViewConcreteResult(SelectedSingleCheckSection.ReinfSection);

            OnPropertyChanged("ResultGraphReinforcement");
          }
        }
      }
    }

    /// <summary>
    /// Type of graph for tendons; stress, straim, ... for Strain diagram
    /// </summary>
    public HatchType ResultGraphTendons
    {
      get
      {
        if (Project == null)
          return HatchType.Filled;

        return Project.ResultPresentationSetting.HatchStrainTendon;
      }
      set
      {
        if (value != Project.ResultPresentationSetting.HatchStrainTendon)
        {
          Project.ResultPresentationSetting.HatchStrainTendon = value;
          if (project != null && SelectedSingleCheckSection != null)
          {
            UpdateViewConcreteResult(SelectedSingleCheckSection.ReinfSection);
            OnPropertyChanged("ResultGraphTendons");
          }
        }
      }
    }

    /// <summary>
    /// Type of graph for Cross-sections; stress, straim, ... for Strain diagram
    /// </summary>
    public DepictConcretePoint CrossSectionConcreteFiber
    {
      get
      {
        // Points is the fallback for the fiber display mode when no project is loaded.
        if (Project == null)
          return DepictConcretePoint.Points;

        return Project.ResultPresentationSetting.DepictConcretePointsInCss;
      }
      set
      {
        if (value != Project.ResultPresentationSetting.DepictConcretePointsInCss)
        {
          Project.ResultPresentationSetting.DepictConcretePointsInCss = value;
          if (project != null && SelectedSingleCheckSection != null)
          {
            UpdateViewConcreteResult(SelectedSingleCheckSection.ReinfSection);
            OnPropertyChanged("CrossSectionConcreteFiber");
          }
        }
      }
    }

    /// <summary>
    /// Keeps the graph type consistent with the active results state. It only changes something
    /// when the current graph type has no available button in DefaultVisibilityRibbonButton.
    /// </summary>
    public void SetDefaultDrawing()
    {
      // b is true when the current graph type's ribbon button is available for the default
      // visibility setting. In that case every case below leaves the graph type unchanged.
      bool b = ViewVisibilityButtonConverter.IsButtonAvailable(PresentationGraphs, DefaultVisibilityRibbonButton);
      {
        // The fallback graph type depends on ResultsControlerState. Any state without a case goes
        // to default and keeps the current graph type.
        switch (ResultsControlerState)
        {
          case GALVENO.ConcServicePresentation.ConcServicePresentStateEnum.CreepAndShrinkage:
            // In the creep and shrinkage state, the graph switches to CreepAndShrinkage only under
            // the EC2 code. Under other codes, an unavailable graph type is left as it is.
            if (!b && Project.ProjectData.Code == GALVENO.CountryCode.EC2)
            {
              PresentationGraphs = TypeOfPresentaionGraphs.CreepAndShrinkage;
            }
            break;
          case GALVENO.ConcServicePresentation.ConcServicePresentStateEnum.SlsCheckStressLimitation:
            if (!b)
            {
              // Assigning through the property runs its setter, so the section is redrawn and
              // PropertyChanged is raised just as for a user change, provided a section is
              // selected.
              PresentationGraphs = TypeOfPresentaionGraphs.Default;
            }
            break;


          case GALVENO.ConcServicePresentation.ConcServicePresentStateEnum.SlsCheckCrackWidth:
            if (!b)
            {
              PresentationGraphs = TypeOfPresentaionGraphs.Default;
            }
            break;

          case GALVENO.ConcServicePresentation.ConcServicePresentStateEnum.SlsCheckStiffness:
            if (!b)
            {
              PresentationGraphs = TypeOfPresentaionGraphs.Default;
            }
            break;

          case GALVENO.ConcServicePresentation.ConcServicePresentStateEnum.UlsCheckResponse:
            if (!b)
            {
              PresentationGraphs = TypeOfPresentaionGraphs.Default;
            }
            break;
          case GALVENO.ConcServicePresentation.ConcServicePresentStateEnum.CheckFatigue:
            if (!b)
            {
              PresentationGraphs = TypeOfPresentaionGraphs.Default;
            }
            break;
          case GALVENO.ConcServicePresentation.ConcServicePresentStateEnum.UlsCheckInteraction:
            if (!b)
            {
              PresentationGraphs = TypeOfPresentaionGraphs.Default;
            }
            break;
          case GALVENO.ConcServicePresentation.ConcServicePresentStateEnum.MNKappaDiagram:
            if (!b)
            {
              PresentationGraphs = TypeOfPresentaionGraphs.Default;
            }
            break;
          case GALVENO.ConcServicePresentation.ConcServicePresentStateEnum.LinearStress:
            if (!b)
            {
              PresentationGraphs = TypeOfPresentaionGraphs.Default;
            }
            break;
          case GALVENO.ConcServicePresentation.ConcServicePresentStateEnum.LongTermLosses:
            if (!b)
            {
              PresentationGraphs = TypeOfPresentaionGraphs.Default;
            }
            break;
          case GALVENO.ConcServicePresentation.ConcServicePresentStateEnum.Redistribution:
            if (!b)
            {
              PresentationGraphs = TypeOfPresentaionGraphs.Default;
            }
            break;
          case GALVENO.ConcServicePresentation.ConcServicePresentStateEnum.StateOfCrossSection:
          // Both cross-section state values share this case and the same fallback.
          case GALVENO.ConcServicePresentation.ConcServicePresentStateEnum.InitialStateOfCrossSection:
            if (!b)
            {
              PresentationGraphs = TypeOfPresentaionGraphs.Default;
            }
            break;
          // The input-data states also fall back to the Default graph type.
          case GALVENO.ConcServicePresentation.ConcServicePresentStateEnum.Sections:
          case GALVENO.ConcServicePresentation.ConcServicePresentStateEnum.DesignMembers:
          case GALVENO.ConcServicePresentation.ConcServicePresentStateEnum.Materials:
          case GALVENO.ConcServicePresentation.ConcServicePresentStateEnum.ReinforcedCrossSections:
            if (!b)
            {
              PresentationGraphs = TypeOfPresentaionGraphs.Default;
            }
            break;
          default:
            break;
        }
      }
    }
   
    #endregion Visualisation properties
    #region private methods

    /// <summary>
    /// The stress-limitation result is fetched once, before the parameter is examined. So it is
    /// computed even for PointsToExcel and for unknown parameters.
    /// </summary>
    private void PointsExport(object obj)
        {
            GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResSLSStressLimitationEC2 result = (viewModelOperations.GetSLSStressLimitationResultForDocument(
                SelectedSingleCheckSection, GetResultsInCurrectSection()) as GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResSLSStressLimitationEC2);
            // This if guards the whole switch as its only statement. A null result, including a
            // non-EC2 result removed by the as cast, ends the method without opening any dialog.
            if (result != null)
            switch (obj.ToString())
            {
                case "PointsToFile":

              string filterPointsToFile = "Cross-section results in points (*.txt)|;*.txt|All files (*.*)|*.*";
              string titlePointsToFile = "Open file";

              // A cancelled dialog returns null, and then nothing is written.
              string fileNamePointsToFile = FileDialogHelper.SaveFile(filterPointsToFile, titlePointsToFile);
              if (fileNamePointsToFile != null)
              {
                SavePointsToTXT(result, fileNamePointsToFile);
              }
              break;

                case "PointsToExcel":
              // No dialog is opened in this method before SavePointsToExcel is called. It receives
              // only the result and no file name.
              SavePointsToExcel(result);
              break;

            }
        }
    private void SavePointsToTXT(GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResSLSStressLimitationEC2 result, string fileName)
        {
        }

    #endregion private methods
  }
}
