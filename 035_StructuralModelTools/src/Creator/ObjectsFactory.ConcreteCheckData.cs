/*
 * Copies project-level data from an open-model object onto a structural-model object, including
 * the optional ProjectDataEc design method and its national annex code. It also resolves a
 * reference element to its structural-model counterpart. GetSmReferenceObject is the lookup that
 * ConvertRebarSingle and ConvertRebarStirrups use for materials, shapes and construction stages.
 * It checks the reference map first and, if the target has not been built yet, has the creator
 * convert it on demand. The concrete check-section and member-data converters pass straight
 * through to protected virtual hooks that only return true here, so a derived factory can supply
 * the real conversion.
 */
using SyneLin.OpenModel;
using SyneLin.OpenModel.Message;
using GALVENO.StructModel.Services;
using GALVENO.StructModel.Concrete;
using PrideZa.Diagnostics;

namespace StructuralModelTools.Creator
{
	public partial class ObjectsFactory
  {


    /// <summary>
    /// Acts only when smObj is a CI.ProjectData.ProjectData and openObj an open ProjectData; any
    /// other pairing is left untouched, and the result is true in every case.
    /// </summary>
    private bool ConvertProjectData(StructuralModelCreator creator, object openObj, object smObj, OpenModel openModel, ReferenceElementMap refMap, OpenMessages messages)
    {
      var smProjectData = smObj as CI.ProjectData.ProjectData;
      if (smProjectData != null)
      {
        var omProjectData = openObj as ProjectData;
        if (omProjectData != null)
        {
          smProjectData.Comment = omProjectData.Comment;
          smProjectData.DesignerComment = omProjectData.DesignerComment;
          smProjectData.Descriptor = omProjectData.Descriptor;
          smProjectData.Designer = omProjectData.Designer;
          smProjectData.Job = omProjectData.Job;

          // Only a ProjectDataEc design method is translated; any other kind, or none, sets the
          // target's DesignMethod to null instead of keeping what was there.
          if (omProjectData.DesignMethod is ProjectDataEc omDesignMethodEc)
          {

            // A new object is built on each call, so settings on an earlier target design method
            // are not carried over.
            var smDesignMethodEc = new CI.ProjectData.ProjectDataEc();
            smDesignMethodEc.ActionsSetting = GetActionsSetting(omDesignMethodEc.ActionSettingEc);
            smDesignMethodEc.AutomaticEnvelopeSetting = omDesignMethodEc.AutomaticEnvelopeSetting;
            smDesignMethodEc.NationalAnnexCode = GetAnnexCode(omDesignMethodEc.NationalAnnexCode);
            smProjectData.DesignMethod = smDesignMethodEc;

          }
          else
          {
            smProjectData.DesignMethod = null;
          }


        }
      } 
      return true;
    }
    /// <summary>
    /// Maps each listed annex member to the member of the same name, for example DE to DE.
    /// </summary>
    private GALVENO.Services.Setup.NationalAnnexCode GetAnnexCode(SyneLin.OpenModel.Concrete.NationalAnnexCode iomAnnex)
    {
      switch (iomAnnex)
      {
        case SyneLin.OpenModel.Concrete.NationalAnnexCode.AT: return GALVENO.Services.Setup.NationalAnnexCode.AT;
        case SyneLin.OpenModel.Concrete.NationalAnnexCode.BE: return GALVENO.Services.Setup.NationalAnnexCode.BE;
        case SyneLin.OpenModel.Concrete.NationalAnnexCode.BG: return GALVENO.Services.Setup.NationalAnnexCode.BG;
        case SyneLin.OpenModel.Concrete.NationalAnnexCode.CZ: return GALVENO.Services.Setup.NationalAnnexCode.CZ;
        case SyneLin.OpenModel.Concrete.NationalAnnexCode.DE: return GALVENO.Services.Setup.NationalAnnexCode.DE;
        case SyneLin.OpenModel.Concrete.NationalAnnexCode.DK: return GALVENO.Services.Setup.NationalAnnexCode.DK;
        case SyneLin.OpenModel.Concrete.NationalAnnexCode.EE: return GALVENO.Services.Setup.NationalAnnexCode.EE;
        case SyneLin.OpenModel.Concrete.NationalAnnexCode.ES: return GALVENO.Services.Setup.NationalAnnexCode.ES;
        case SyneLin.OpenModel.Concrete.NationalAnnexCode.GENERAL: return GALVENO.Services.Setup.NationalAnnexCode.GENERAL;
        case SyneLin.OpenModel.Concrete.NationalAnnexCode.None: return GALVENO.Services.Setup.NationalAnnexCode.None;
        // Any value not listed above, such as an integer cast to the enum, is logged and treated
        // as None rather than throwing.
        default:
          ideaLogger.LogInfo("Unknown Annex Code. Using None as fallback");
          return GALVENO.Services.Setup.NationalAnnexCode.None;
      }
    }
    /// <summary>
    /// Hook that a derived factory can override; the base version converts nothing and reports
    /// success.
    /// </summary>
    protected virtual bool ConvertConcreteStandardCheckSectionBase(StructuralModelCreator creator, object openObj, object smObj, OpenModel openModel, ReferenceElementMap refMap, OpenMessages messages)
    {
      return true;
    }

    protected virtual bool ConvertConcreteStagedCheckSectionBase(StructuralModelCreator creator, object openObj, object smObj, OpenModel openModel, ReferenceElementMap refMap, OpenMessages messages)
    {
      return true;
    }
    /// <summary>
    /// Returns null when re is null, when the open model has no element for it, or when on-demand
    /// conversion yields nothing. Callers therefore have to accept a null result.
    /// </summary>
    protected object GetSmReferenceObject(StructuralModelCreator creator, OpenObject openObject, string propertyName, ReferenceElement re, OpenModel openModel, ReferenceElementMap refMap, OpenMessages messages)
    {

      if (re == null)
        return null;

      OpenElementId refId = openModel.GetOpenElementIdAtReferenceElement(re);
      // The reference points at an element absent from the open model: an ID103 message on the
      // referencing object and property is recorded, with an ID102 message about re.Element nested
      // inside it.
      if (refId == null)
      {
        ideaLogger.LogInfo($"Referenced native element {re.ElementType}:{re.Id} not found in the input model. Creating and empty record instead.");
        var innerMessage = SyneLin.OpenModel.Message.OpenMessage.Create(SyneLin.OpenModel.Message.MessageNumber.SemanticCheckError_ID102, re.Element, $"Linked object relation to not existing item", string.Empty);
        messages.Add(SyneLin.OpenModel.Message.OpenMessage.Create(SyneLin.OpenModel.Message.MessageNumber.SemanticCheckError_ID103, openObject, propertyName, string.Empty, innerMessage));
        return null;
      }
      CI.DataModel.IModelItem smObject;
      // The bool result is not needed because smObject is left null when refId is not in the map,
      // which sends control into the on-demand conversion below.
      refMap.TryGetValue(refId, out smObject);
      if (smObject == null)
      {
        // Converts the referenced element now so the caller gets a usable object even if that
        // element has not been processed yet. The same refMap and messages are passed along.
        var returnedNewObject = creator.ConvertOpenObject(refId, openModel, true, refMap, messages);
        if (returnedNewObject == null)
        {
          ideaLogger.LogInfo(string.Format("createed empty transaction object was null. Trying to continue"));
          return null;
        }
        return returnedNewObject;
      }
      return smObject;
    }

    protected virtual bool ConvertConcreteMemberDataEc2Base(StructuralModelCreator creator, object openObj, object smObj, OpenModel openModel, ReferenceElementMap refMap, OpenMessages messages)
    {
      return true;
    }

    /// <summary>
    /// The private converters forward unchanged to the virtual hooks, so an override in a subclass
    /// takes effect through them.
    /// </summary>
    private bool ConvertConcreteStandardCheckSection(StructuralModelCreator creator, object openObj, object smObj, OpenModel openModel, ReferenceElementMap refMap, OpenMessages messages)
    {
      return ConvertConcreteStandardCheckSectionBase(creator, openObj, smObj, openModel, refMap, messages);
    }

    private bool ConvertConcreteStagedCheckSection(StructuralModelCreator creator, object openObj, object smObj, OpenModel openModel, ReferenceElementMap refMap, OpenMessages messages)
    {
      return ConvertConcreteStagedCheckSectionBase(creator, openObj, smObj, openModel, refMap, messages);
    }

    private bool ConvertConcreteMemberDataEc2(StructuralModelCreator creator, object openObj, object smObj, OpenModel openModel, ReferenceElementMap refMap, OpenMessages messages)
    {
      return ConvertConcreteMemberDataEc2Base(creator, openObj, smObj, openModel, refMap, messages);
    }
  }
}
