/*
 * Static helpers for building a calculation protocol. GetMaterialChapter walks the selected check
 * sections three times, collecting distinct concrete, reinforcement and prestressing materials,
 * and asks CalcProtocolBuilderCode for a sub-chapter from each list.
 * CheckSectionReportSettingPrint decides whether a section's own Print flag filters it.
 * DetailedDoc identifies the detailed document states, and CreateOperations picks view-model
 * operations by country code.
 */
using CI.DataModel;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Material;
using GALVENO.UI.Concrete.ServicePoint.ViewModel;
using GALVENO.UI.Concrete.ServicePoint.ViewModel.Ec2;
using GALVENO.UI.Concrete.ServicePoint.ViewModel.SIA;
using System.Collections.Generic;
using System.Linq;

namespace GALVENO.ConcServicePresentation.Protocol
{
  public class CalcProtocolBuilderStatic
  {
    /// <summary>
    /// True only for the two "All" document states. In those states GetMaterialChapter skips any
    /// section that has document settings but whose Print flag is off.
    /// </summary>
    internal static bool CheckSectionReportSettingPrint( ConcServicePresentStateEnum controlerState )
    {
      return controlerState == ConcServicePresentStateEnum.SummaryDocumentAll || controlerState == ConcServicePresentStateEnum.DetailedDocumentAll;
    }

    /// <summary>
    /// Generuje kapitoly s materialama
    /// </summary>
    internal static UI.Common.HtmlProtocolChapter GetMaterialChapter( CalcProtocolBuilderCode calcProtocolBuilderCode, System.Collections.IEnumerable selectedSection, ConcServicePresentStateEnum controlerState, int level )
    {
      string id = "ExMaterials";
      UI.Common.HtmlProtocolChapter chapterM = new UI.Common.HtmlProtocolChapter()
      {
        ChapterId = id,
        ChapterLevel = level,
      };
      chapterM.AddChapterDestription( UI.Concrete.ServicePoint.Properties.Resources.MatList, 1 );

      // One list is reused for all three material kinds and cleared before each pass; the Contains
      // test keeps each material once per pass, using the materials' own equality.
      IList<GALVENO.StructModel.Libraries.Material.IMaterial> listLabData = new List<GALVENO.StructModel.Libraries.Material.IMaterial>();

      bool isExplanationsEx = false;

      foreach ( GALVENO.Services.Concrete.ServicePoint.ISingleCheckSection rsV in selectedSection )
      {
        // A section is included when the state is not an "All" state, when it has no document
        // settings, or when its Print flag is set. The same test is repeated in each pass so all
        // three passes see the same sections.
        if ( !CheckSectionReportSettingPrint( controlerState ) || rsV.ReportSetting.SectionDocumentSettings == null || rsV.ReportSetting.Print )
        {
          isExplanationsEx = !isExplanationsEx && rsV.ReportSetting.SectionDocumentSettings != null ? rsV.ReportSetting.SectionDocumentSettings.AllExplanationsEx : true;

          // Sections with a cross-section contribute the material of every component. Otherwise
          // only a two-way slab section that implements IReinforcedSection2D contributes its
          // single Material.
          if ( rsV.ReinfSection.CrossSection != null )
          {
            foreach ( var curComponent in rsV.ReinfSection.CrossSection.Components.Items )
            {
              if ( !listLabData.Contains( curComponent.Material ) )
                listLabData.Add( curComponent.Material );
            }
          }
          else if ( rsV.ReinfSection.TwoWaySlabSection() && rsV.ReinfSection is GALVENO.Services.Concrete.ReinforcedSection.IReinforcedSection2D && !listLabData.Contains( ( rsV.ReinfSection as GALVENO.Services.Concrete.ReinforcedSection.IReinforcedSection2D ).Material ) )
            listLabData.Add( ( rsV.ReinfSection as GALVENO.Services.Concrete.ReinforcedSection.IReinforcedSection2D ).Material );
        }
      }

      //Beton
      var concreteMChapter = calcProtocolBuilderCode.GetConcreteMatChapter( listLabData );
      // The concrete sub-chapter is attached only when the builder returns one; the same holds for
      // the two later sub-chapters.
      if ( concreteMChapter != null )
        chapterM.AddProtocolChapter( concreteMChapter );

      // Reinfosv
      listLabData.Clear();
      // Second pass: reinforcement materials come from GetUsedReinfSectionMaterialList filtered to
      // IMatReinforcement. A null list contributes nothing.
      foreach ( GALVENO.Services.Concrete.ServicePoint.ISingleCheckSection rsV in selectedSection )
      {
        if ( !CheckSectionReportSettingPrint( controlerState ) || rsV.ReportSetting.SectionDocumentSettings == null || rsV.ReportSetting.Print )
        {
          IList<GALVENO.StructModel.Libraries.Material.IMaterial> usedMaterials = rsV.ReinfSection.GetUsedReinfSectionMaterialList();

          if ( usedMaterials != null )
          {
            foreach ( var curComponent in usedMaterials.Where( m => m is GALVENO.StructModel.Libraries.Material.IMatReinforcement ) )
            {
              if ( !listLabData.Contains( curComponent ) )
                listLabData.Add( curComponent );
            }
          }
        }
      }

      //vsechny vyztuze
      var reinfSectChapter = calcProtocolBuilderCode.GetReinforcementMatChapter( listLabData );
      if ( reinfSectChapter != null )
        chapterM.AddProtocolChapter( reinfSectChapter );

      // PrestressReinfosv
      listLabData.Clear();
      // Third pass: same as the second, but only IMatPrestressSteel materials are kept.
      foreach ( GALVENO.Services.Concrete.ServicePoint.ISingleCheckSection rsV in selectedSection )
      {
        if ( !CheckSectionReportSettingPrint( controlerState ) || rsV.ReportSetting.SectionDocumentSettings == null || rsV.ReportSetting.Print )
        {
          IList<GALVENO.StructModel.Libraries.Material.IMaterial> usedMaterials = rsV.ReinfSection.GetUsedReinfSectionMaterialList();

          if ( usedMaterials != null )
          {
            foreach ( var curComponent in usedMaterials.Where( m => m is GALVENO.StructModel.Libraries.Material.IMatPrestressSteel ) )
            {
              if ( !listLabData.Contains( curComponent ) )
                listLabData.Add( curComponent );
            }
          }
        }
      }

      //vsechny predpinaci vyztuze
      var prestressReinfSectChapter = calcProtocolBuilderCode.GetPrestressReinforcementMatChapter( listLabData );
      if ( prestressReinfSectChapter != null )
        chapterM.AddProtocolChapter( prestressReinfSectChapter );

      // The chapter holds the material-list description followed by up to three sub-chapters, in
      // the order concrete, reinforcement, prestressing.
      return chapterM;
    }

    internal static bool DetailedDoc( ConcServicePresentStateEnum concServicePresentStateEnum )
    {
      // True for DetailedDocument and DetailedDocumentAll; any other state gives false.
      return concServicePresentStateEnum == ConcServicePresentStateEnum.DetailedDocument || concServicePresentStateEnum == ConcServicePresentStateEnum.DetailedDocumentAll;
    }

    /// <summary>
    /// Vytvari vhodne operace ve vztahu ke zvolene zemi
    /// </summary>
    internal static SingleCheckViewModelOperations CreateOperations( CountryCode code )
    {
      // Only EC2 and SIA get operations, each created with a null argument. Any other code returns
      // null, so callers must check the result.
      if ( code == CountryCode.EC2 )
        return new SingleCheckViewModelOperationsEc2( null );
      if ( code == CountryCode.SIA )
        return new SingleCheckViewModelOperationsSIA( null );
      return null;
    }
  }
}
