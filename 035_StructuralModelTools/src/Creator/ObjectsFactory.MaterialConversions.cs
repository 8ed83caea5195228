namespace StructuralModelTools.Creator
{
  using System;
  using System.Collections.Generic;
  using System.Linq;

  using CI.Common;
  using CI.Common.CheckMember;
  using CI.Common.CheckMember.Stability;
  using CI.DataModel;
  using CI.Geometry2D;
  using CI.Geometry3D;
  using CI.Material;
  using GALVENO.StructModel.Libraries.CrossSection;
  using GALVENO.StructModel.Libraries.Material;
  using GALVENO.StructModel.Loading;
  using GALVENO.StructModel.Structure;

  using SyneLin.MprlModel;
  using OM = SyneLin.OpenModel;
  using OMC = SyneLin.OpenModel.CrossSection;
  using OMGP = SyneLin.OpenModel.Geometry2D;
  using OML = SyneLin.OpenModel.Loading;
  using OMM = SyneLin.OpenModel.Model;
  using OMMATT = SyneLin.OpenModel.Material;

  public partial class ObjectsFactory
  {
    /// <summary>
    /// Cross-section creator from MPRL
    /// </summary>
    /// <param name="mprl">MPRL</param>
    /// <param name="myCssFactory">Css factory</param>
    /// <param name="css">The cross-section name</param>
    /// <param name="material">The material</param>
    /// <returns>The cross-section</returns>
    private static ICrossSection CreateCrossSection(IStorage mprl, CssFactory myCssFactory, string css, IMaterial material)
    {
      IMprlFilter headerFilter = mprl.CreateFilter();
      headerFilter.SetTableContainerCategory(TableContainerType.CrossSection);

      IMprlElementHeader mprlHeader = mprl.GetElement(headerFilter, css);
      bool isDefaultCreated = false;
      // If we don't find the cross-section, we create default: IPE_10
      if (mprlHeader == null)
      {
        // The fallback lookup reuses the same filter, so the default profile is also searched only
        // among cross-section tables.
        mprlHeader = mprl.GetElement(headerFilter, DefaultValue.IPE_10);
        // This flag records that the fallback was used, so that the requested name can still be
        // kept on the default section below.
        isDefaultCreated = true;
      }

      // Get element
      IMprlElement mprlElem = mprl.GetElement(mprlHeader);
      if (mprlElem != null)
      {
        // Cross Section
        ICrossSection crossSection = myCssFactory.CreateCrossSection(mprlElem, material, false);
        // A null from the factory is passed straight to the caller, so callers must handle a
        // missing cross-section.
        if (crossSection == null)
        {
          return null;
        }

        // Name for out og import data
        crossSection.SetAttribute(ModelAttribute.NAME, css);

        // Only the fallback path sets COSS_NAME. It gets the requested name, not the default
        // profile's name, while NAME above is set on both paths.
        if (isDefaultCreated)
        {
          // Name for out og import data
          crossSection.SetAttribute(ModelAttribute.COSS_NAME, css);
        }
        return crossSection;
      }

      return null;
    }

    /// <summary>
    /// Convert of the cross-section parameters of design (attributes)
    /// </summary>
    /// <param name="creator">Structural creator</param>
    /// <param name="openObj">Open model object</param>
    /// <param name="smObj">Structural model object</param>      
    /// <param name="openModel">Open model object</param>
    /// <param name="refMap">Reference map</param>
    /// <param name="messages">Open messages</param>
    /// <returns>True if the conversion was successfull - otherwise it returns false</returns>
    private static bool ConvertCrossSectionParameter(StructuralModelCreator creator,
      object openObj, object smObj, OM.OpenModel openModel, ReferenceElementMap refMap, OM.Message.OpenMessages messages )
    {
      return true;
    }

    /// <summary>
    /// Conversion of the Steel material
    /// </summary>
    /// <param name="creator">Structural creator</param>
    /// <param name="openObj">Open model object</param>
    /// <param name="smObj">Structural model object</param>      
    /// <param name="openModel">Open model object</param>
    /// <param name="refMap">Reference map</param>
    /// <param name="messages">Open messages</param>
    /// <returns>True if the conversion was successfull - otherwise it returns false</returns>
    private static bool ConvertSteelMaterial(StructuralModelCreator creator,
      object openObj, object smObj, OM.OpenModel openModel, ReferenceElementMap refMap, OM.Message.OpenMessages messages)
    {
      OMMATT.MatSteel matSteel = openObj as OMMATT.MatSteel;
      if (matSteel != null)
      {
        // This returns true only when the object is a MatSteel and SetAttributes succeeds. smObj
        // is not touched here.
        if (SetAttributes(matSteel))
        {
          return true;
        }
      }
      return false;
    }

    /// <summary>
    /// Conversion of the Concrete material
    /// </summary>
    /// <param name="creator">Structural creator</param>
    /// <param name="openObj">Open model object</param>
    /// <param name="smObj">Structural model object</param>      
    /// <param name="openModel">Open model object</param>
    /// <param name="refMap">Reference map</param>
    /// <param name="messages">Open messages</param>
    /// <returns>True if the conversion was successfull - otherwise it returns false</returns>
    private static bool ConvertConcreteMaterial(StructuralModelCreator creator,
      object openObj, object smObj, OM.OpenModel openModel, ReferenceElementMap refMap, OM.Message.OpenMessages messages)
    {
      OMMATT.MatConcrete matConcrete = openObj as OMMATT.MatConcrete;
      if (matConcrete != null)
      {
        // This follows the same rule as steel: it returns true only for a MatConcrete whose
        // attributes were set.
        if (SetAttributes(matConcrete))
        {
          return true;
        }
      }
      return false;
    }

    /// <summary>
    /// Conversion of the Reinforcement material
    /// </summary>
    /// <param name="creator">Structural creator</param>
    /// <param name="openObj">Open model object</param>
    /// <param name="smObj">Structural model object</param>      
    /// <param name="openModel">Open model object</param>
    /// <param name="refMap">Reference map</param>
    /// <param name="messages">Open messages</param>
    /// <returns>True if the conversion was successfull - otherwise it returns false</returns>
    private static bool ConvertReinforcementMaterial(StructuralModelCreator creator,
      object openObj, object smObj, OM.OpenModel openModel, ReferenceElementMap refMap, OM.Message.OpenMessages messages)
    {
      OMMATT.MatReinforcement matReinforcement = openObj as OMMATT.MatReinforcement;
      if (matReinforcement != null)
      {
        // This follows the same rule as steel: it returns true only for a MatReinforcement whose
        // attributes were set.
        if (SetAttributes(matReinforcement))
        {
          return true;
        }
      }
      return false;
    }

    /// <summary>
    /// Adds function that will be used to create user defined instances
    /// </summary>
    /// <param name="obj">Object type</param>
    /// <param name="func">The function</param>
    protected void AddUserCreator(Type obj, UserCreatorFunc func)
    {
      Helpers.AddUpdateDictionary(userCreators, obj, func);
    }

    /// <summary>
    /// Adds function that will be used to convert open - structure type user defined instances
    /// </summary>
    /// <param name="obj">Object type</param>
    /// <param name="func">The function</param>
    protected void AddUserConversion(Type obj, UserConversionFunc func)
    {
      Helpers.AddUpdateDictionary(userConversions, obj, func);
    }

    /// <summary>
    /// Adds function that will be used to convert open - structure type user defined instances
    /// </summary>
    /// <param name="obj">Object type</param>
    /// <param name="func">The function</param>
    protected void AddCheckData(Type obj, CheckDataFunc func)
    {
      Helpers.AddUpdateDictionary(checkData, obj, func);
    }

    /// <summary>
    /// Converse Combination input EC.
    /// </summary>
    /// <param name="creator">Structural creator.</param>
    /// <param name="openObj">Open model object.</param>
    /// <param name="smObj">Structural model object.</param>
    /// <param name="openModel">Open model object.</param>
    /// <param name="refMap">Reference map.</param>
    /// <param name="messages">Open messages.</param>
    /// <returns>
    /// True if the conversion was successful - otherwise it returns false.
    /// </returns>
    private bool ConvertCombiInputEC(StructuralModelCreator creator, object openObj, object smObj, OM.OpenModel openModel, ReferenceElementMap refMap, OM.Message.OpenMessages messages)
    {
      CombiInputEC sm = smObj as CombiInputEC;
      if (sm != null)
      {
        OML.CombiInputEC om = openObj as OML.CombiInputEC;
        if (om != null)
        {
          sm.Id = om.Id;
          sm.Name = om.Name;
          sm.TypeCombi = om.TypeCombi;
          // TypeOfCalc is stored twice: as its integer value here and unconverted in
          // SwitchTypeOfCalc. Both come from the same source value.
          sm.TypeOfCalc = (int)om.TypeOfCalc;
          sm.SwitchTypeOfCalc = om.TypeOfCalc;

          // A new list replaces any previous items, so converting the same combination again does
          // not accumulate combination items.
          sm.CombiItems = new List<ICombiItem>();
          List<ICombiItem> items = sm.CombiItems;
          foreach (OM.Loading.CombiItem item in om.CombiItems)
          {
            // The factor is copied even when the item references neither a load case nor a
            // combination. Such an item is still added, with both references null.
            var citems = new CombiItem() { Factor = item.Factor };

            if (item.LoadCase != null)
            {
              // The load case and the nested combination are resolved independently, so one item
              // can carry both. A created object of the wrong type becomes null because of the as
              // cast.
              citems.LoadCase = CreatorDataModule(creator, item, "LoadCase", item.LoadCase, openModel, refMap, messages) as LoadCase;
            }

            if (item.CombiInputEC != null)
            {
              citems.CombiInputEC = CreatorDataModule(creator, item, "CombiInputEC", item.CombiInputEC, openModel, refMap, messages) as CombiInputEC;
            }

            items.Add(citems);
          }
        }
      }

      // This returns true even when either object is not a CombiInputEC, so a type mismatch is not
      // reported as a failure.
      return true;
    }

    #region CreatorData

    /// <summary>
    /// Creator sub structure.
    /// </summary>
    /// <param name="creator">Structural creator.</param>
    /// <param name="openObj">Open model object.</param>
    /// <param name="openModel">Open model object.</param>
    /// <param name="refMap">Reference map.</param>
    /// <param name="messages">Open messages.</param>
    /// <returns>Sub structure object.</returns>
    private object CreatorSubStructure(StructuralModelCreator creator, object openObj, OM.OpenModel openModel, ReferenceElementMap refMap, OM.Message.OpenMessages messages)
    {
      OM.Model.SubStructure con = openObj as OM.Model.SubStructure;

      // This finds or creates by Id, so repeated references to the same Id resolve to one object
      // instead of creating duplicates.
      ISubStructure mem =
        creator.SMObjectFactory.GetStructureModel().Document.GetContainer<ISubStructure>().FirstOrDefault(
          sst => sst.Id == con.Id);

      if (mem == null)
      {
        mem = creator.SMObjectFactory.CreateSubStructure(con.Id);
      }

      return mem;
    }

    /// <summary>
    /// Creator connection point.
    /// </summary>
    /// <param name="creator">Structural creator.</param>
    /// <param name="openObj">Open model object.</param>
    /// <param name="openModel">Open model object.</param>
    /// <param name="refMap">Reference map.</param>
    /// <param name="messages">Open messages.</param>
    /// <returns>Connection point object.</returns>
    private object CreatorConnectionPoint(StructuralModelCreator creator, object openObj, OM.OpenModel openModel, ReferenceElementMap refMap, OM.Message.OpenMessages messages)
    {
      OM.Connection.ConnectionPoint conPoint = openObj as OM.Connection.ConnectionPoint;
      IConnectionPoint mem = creator.SMObjectFactory.GetStructureModel().Document.GetContainer<IConnectionPoint>().FirstOrDefault(sst => sst.Id == conPoint.Id);
      if (mem == null)
      {
        mem = creator.SMObjectFactory.CreateConnectionPoint(conPoint.Id);
        // The check flag is cleared only on a newly created point. A point that already exists
        // keeps its current setting.
        mem.SetCheck(false);
      }

      return mem;
    }

    /// <summary>
    /// Gets polyline from OpenModel.
    /// </summary>
    /// <param name="creator">Structural creator.</param>
    /// <param name="openObj">Open model object.</param>
    /// <param name="openModel">Open model object.</param>
    /// <param name="refMap">Reference map.</param>
    /// <param name="messages">Open messages.</param>
    /// <returns>Polyline object.</returns>
    private object CreatorPolyLine3D(StructuralModelCreator creator, object openObj, OM.OpenModel openModel, ReferenceElementMap refMap, OM.Message.OpenMessages messages)
    {
      OM.Geometry3D.PolyLine3D openPolyLine = openObj as OM.Geometry3D.PolyLine3D;
      // Polylines use the same find-or-create rule by Id as substructures and connection points.
      IPolyLine3D polyline = creator.SMObjectFactory.GetStructureModel().Document.GetContainer<IPolyLine3D>().FirstOrDefault(pol => pol.Id == openPolyLine.Id);
      if (polyline == null)
      {
        polyline = creator.SMObjectFactory.CreatePolyLine3D(openPolyLine.Id);
      }

      return polyline;
    }

    /// <summary>
    /// Gets segments from OpenModel.
    /// </summary>
    /// <param name="creator">Structural creator.</param>
    /// <param name="openObj">Open model object.</param>
    /// <param name="openModel">Open model object.</param>
    /// <param name="refMap">Reference map.</param>
    /// <param name="messages">Open messages.</param>
    /// <returns>Segments object.</returns>
    private object CreatorSegment3D(StructuralModelCreator creator, object openObj, OM.OpenModel openModel, ReferenceElementMap refMap, OM.Message.OpenMessages messages)
    {
      OM.Geometry3D.Segment3D openSegment = openObj as OM.Geometry3D.Segment3D;
      // Segments already in the document are reused whatever their concrete type, and the type is
      // checked only when creating a new one.
      ISegment3D segment = creator.SMObjectFactory.GetStructureModel().Document.GetContainer<ISegment3D>().FirstOrDefault(seg => seg.Id == openSegment.Id);
      if (segment == null)
      {
        // Only line and arc segments can be created here. Any other segment type with an unknown
        // Id returns null.
        if (openSegment is OM.Geometry3D.LineSegment3D) 
        {
          segment = creator.SMObjectFactory.CreateLineSegment3D(openSegment.Id);
        }

        if ( openSegment is OM.Geometry3D.ArcSegment3D)
        {
          segment = creator.SMObjectFactory.CreateAcSegment3D(openSegment.Id);
        } 
      }

      return segment;
    }

    /// <summary>
    /// Converse Design member.
    /// </summary>
    /// <param name="creator">Structural creator.</param>
    /// <param name="openObj">Open model object.</param>
    /// <param name="smObj">Structural model object.</param>
    /// <param name="openModel">Open model object.</param>
    /// <param name="refMap">Reference map.</param>
    /// <param name="messages">Open messages.</param>
    /// <returns>True if the conversion was successfull - otherwise it returns false.</returns>
    private bool ConvertDesignMember(StructuralModelCreator creator, object openObj, object smObj, OM.OpenModel openModel, ReferenceElementMap refMap, OM.Message.OpenMessages messages)
    {
      DesignMember sm = smObj as DesignMember;
      if (sm != null)
      {
        OM.Model.DesignMember om = openObj as OM.Model.DesignMember;
        if (om != null)
        {
          sm.Id = om.Id;
          sm.Name = om.Name;

          IList<IMember1D> members = new List<IMember1D>();

          //already exists
          foreach (var modelItem in sm.JointItems)
          {
            // Existing items are kept, so converting again adds to the design member rather than
            // replacing its members. An item that is not an IMember1D goes into the list as null.
            members.Add(modelItem as IMember1D);
          }

          //new - add now
          foreach (OM.ReferenceElement oref in om.JointItems)
          {
            OM.OpenElementId refId = openModel.GetReferenceElementId(oref);

            // The result is cast with as Member1D, so a created object of any other type is passed
            // on as null.
            IMember1D jointItem = CreatorDataModule(creator, refId, "Member1D", oref, openModel, refMap, messages) as Member1D;
            members.Add(jointItem);
          }

          // This is cleared only after the existing items were copied into members. Clearing it
          // earlier would lose them, because the loop below re-associates the existing and new
          // members together.
          sm.JointItems.Clear();

          IList<IMember1D> processedMembers;
          // Only the members returned in processedMembers are associated below. JointItems was
          // cleared above, so any member that SelectValidMembers rejects does not come back into
          // the design member.
          int failedMembers = CheckMemberHelper.SelectValidMembers(members, true, true, out processedMembers);
          members = processedMembers;

          // check if every created member was added as member to design member
          foreach (IMember1D member in members)
          {
            bool result = DesignMemberRequirements.AssociateSelectedMemberWithDesignMember(sm, member, creator.SMObjectFactory.GetStructureModel());
          }

          //set parent to document anyway - incremental assembly works fine then
          creator.SMObjectFactory.GetStructureModel().Document.SetParent(sm);
        }
      }
      return true;
    }
    #endregion
  }
}
