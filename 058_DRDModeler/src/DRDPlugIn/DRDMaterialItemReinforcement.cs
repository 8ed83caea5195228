/*
 * Abstract item that maps reinforcement diagram data to an editable property item: a user-diagram
 * flag, a diagram object with polyline, command GUID and tension and compression yield-point
 * indices, and a tension stiffening flag. MyValidate hides fields by the user flag and the
 * advanced module, FromDRD writes DRD values into the item and ToDRD reads them back with a
 * default diagram for an empty polyline. VersionUpdate moves older data forward, resetting the
 * user flag before version 12 and converting the former diagram object stored under editDiagram
 * into the current one before version 22.
 */
using SyneLin.Common;
using SyneLin.DRDesign;
using SyneLin.DRDesign.Data;
using SyneLin.GeometricItems;
using CI.Geometry2D;
using SyneLin.WsLib;
using System;


namespace DRDModeler.DRDPlugIn
{

	/// <summary>
	/// Export/import itemu pro materiál s diagramem výztuž.
	/// </summary>
	public abstract class DRDMaterialItemReinforcement : DRDMaterialItem<MaterialDiagramData>
	{
    protected DRDMaterialItemReinforcement(IDRDEditorContextProvider contextProvider) :
      base(contextProvider, null) 
      { ; }        

    #region Vnitrni ID
    /// <summary>
    /// editDiagram is not defined by CreateMyDefine; VersionUpdate reads it as the slot of the
    /// former diagram object. NextId reserves 100 upward for subclasses.
    /// </summary>
    public enum myID
		{
			grDiagram = 0,		
			editDiagram = 1,
			userDiagram = 2,
			tensionStiffening = 3,
			editDiagramYieldPoint = 4,
			NextId = 100

		}
		internal override void CreateMyDefine(LibItemDefine def)
		{
			def.AddGroupe((int)myID.grDiagram, Properties.Resources.ReinforcementDiagram, null);
			def.AddBool((int)myID.userDiagram, Properties.Resources.DiagramByUser, Properties.Resources.DiagramByUserTT, false);
			// Both yield-point indices default to -1 in a new diagram object.
			def.AddObject<UserDiagramReinforcementData>((int)myID.editDiagramYieldPoint, Properties.Resources.EditReinforcementDiagram, Properties.Resources.EditReinforcementDiagramTT,
				new UserDiagramReinforcementData() { Polyline = new Polyline(), CommandId = DRDesignCmdTypes.CreateMaterialDiagramCommandGuid, YieldPointInxTension = -1, YieldPointInxPressure = -1 }, true, TypeUnit.Other);
			def.AddBool((int)myID.tensionStiffening, Properties.Resources.TensionStiffeningRequired, Properties.Resources.TensionStiffeningRequiredTT, true);
		}
		#endregion

		#region enableUI
		internal override bool MyValidate(bool initialize, LibItemData data, ValidateResult ret)
		{
			bool adv = DRDesignTemplatesTools.AdvancedModuleAvailable();
			bool user = data.ReadBool((int)myID.userDiagram);
			ret.UnVisibility[(int)myID.editDiagram] = true;
			ret.UnVisibility[(int)myID.editDiagramYieldPoint] = !user;
			// For example user false and adv true hides the diagram object and shows tension
			// stiffening; user true hides tension stiffening whatever adv is.
			ret.UnVisibility[(int)myID.tensionStiffening] = user || adv == false;
			return true;
		}
		#endregion

		#region Odesílání do GUI
    /*
     * Odesilani parametru z DRD do GUI.
     */
    public override void FromDRD(LibItemData libData, MaterialDiagramData materialData, IDRDEditorContext context)
		{
			// A null or empty DRD polyline is written as a new empty one so the editor object
			// always holds a polyline.
			Polyline pl = (materialData.DiagramPolyline != null && materialData.DiagramPolyline.Segments.Count > 0) ? materialData.DiagramPolyline : new Polyline();
			Guid guid = DRDesignCmdTypes.CreateMaterialDiagramCommandGuid;
			UserDiagramReinforcementData ud = new UserDiagramReinforcementData() { Polyline = pl, CommandId = guid, YieldPointInxPressure = materialData.YieldPointInxPressure, YieldPointInxTension = materialData.YieldPointInxTension};
			libData.WriteObject<UserDiagramReinforcementData>((int)myID.editDiagramYieldPoint, ud);
			libData.WriteBool((int)myID.userDiagram, materialData.UserDiagramPolyline);
			libData.WriteBool((int)myID.tensionStiffening, materialData.TensionStiffening);
		}
		#endregion

		#region Vytvoreni z "klienta"
    /*
     * Odesilani parametru z GUI do DRD.
     */
    public override void ToDRD(MaterialDiagramData materialData, LibItemData libData, IDRDEditorContext context)
		{
			UserDiagramReinforcementData ud = libData.ReadObject<UserDiagramReinforcementData>((int)myID.editDiagramYieldPoint);

			// An empty edited polyline falls back to the default diagram, while both yield indices
			// are copied unchanged.
			materialData.DiagramPolyline = ud.Polyline.Segments.Count > 0 ? ud.Polyline : GetDefaultPolyline();
			materialData.YieldPointInxTension = ud.YieldPointInxTension;
			materialData.YieldPointInxPressure = ud.YieldPointInxPressure;
			materialData.UserDiagramPolyline = libData.ReadBool((int)myID.userDiagram);
			materialData.TensionStiffening = libData.ReadBool((int)myID.tensionStiffening);

		}
		#endregion

		/// <summary>
		/// Vypočítá výchozí polyline
		/// </summary>
		private Polyline GetDefaultPolyline()
		{
			// Same points as the prestressing default: Y held at ±350000000 beyond X ±0.00167,
			// linear through the origin between them.
			PolyLine2D pl = new PolyLine2D()
			{
				StartPoint = new System.Windows.Point(-0.05, -350000000),
				Segments = { 					
					new LineSegment2D(new System.Windows.Point(-0.00167, -350000000)), 
					new LineSegment2D(new System.Windows.Point(0, 0.0)),
					new LineSegment2D(new System.Windows.Point(0.00167, 350000000)), 
					new LineSegment2D(new System.Windows.Point(0.05, 350000000)) 
				}
			};
			return Geometry2DConvertor.Convert(pl);
		}


		#region VerzeVersionUpdate
		/// <summary>
		/// The two steps are independent: data from version 10 with target -1 gets both, with
		/// target 12 only the first, and data from version 15 with target 22 only the second.
		/// </summary>
		public override void VersionUpdate(LibItemData libData, int globalVersion, int updateToVersion)
		{
			if (globalVersion < 12)
			{
				if (updateToVersion == 12 || updateToVersion < 0)
				{
					libData.WriteBool((int)myID.userDiagram, false);
				}
			}
			if (globalVersion < 22)
			{
				if (updateToVersion == 22 || updateToVersion < 0)
				{
					GraphDataCmdProp gdc = libData.ReadObject<GraphDataCmdProp>((int)myID.editDiagram);
					// The polyline and command GUID carry over from the former object and both
					// yield indices start at -1.
					UserDiagramReinforcementData ud = new UserDiagramReinforcementData() { Polyline = gdc.Polyline, CommandId = gdc.CommandId, YieldPointInxPressure = -1, YieldPointInxTension = -1 };
					libData.WriteObject<UserDiagramReinforcementData>((int)myID.editDiagramYieldPoint, ud);
				}
			}
		}
		#endregion
	}
}
