/*
 * Abstract item that maps prestressing steel diagram data to an editable property item: a
 * user-diagram flag and one diagram object carrying the polyline, the diagram command GUID and the
 * tension yield-point index. MyValidate shows the diagram object only when the user flag is set.
 * FromDRD writes the DRD values into the item, and ToDRD reads them back, substituting a default
 * diagram when the edited polyline is empty.
 */
using System;
using CI.Common;
using CI.Geometry2D;
using GALVENO.StructModel.Libraries.Material;
using SyneLin.Common;
using SyneLin.DRDesign;
using SyneLin.DRDesign.Data;
using SyneLin.GeometricItems;
using SyneLin.WsLib;

namespace DRDModeler.DRDPlugIn
{
	/// <summary>
	/// Export/import itemu pro materiál pøedpínací ocel.
	/// </summary>
	public abstract class DRDMaterialItemPressStressSteel : DRDMaterialItem<MaterialPrestressingDiagramData>
	{
		#region Konstruktory/destruktory
		/// <param name="contextProvider"></param>
		protected DRDMaterialItemPressStressSteel(IDRDEditorContextProvider contextProvider) :
			base(contextProvider, null)
		{
		}
		#endregion
		#region Public metody
		public override Guid GetCommandGuid()
		{
			return DRDesignCmdTypes.CreateMaterialPrestressingDiagramCommandGuid;
		}
		#endregion

		#region Vnitrni ID
		/// <summary>
		/// NextId reserves IDs from 100 for subclasses.
		/// </summary>
		public enum myID
		{
			grDiagram = 0,		
			editDiagram = 1,
			userDiagram = 2,
			editDiagramYieldPoint = 3,
			NextId = 100

		}
		#endregion

		#region MyDefine
    internal override void CreateMyDefine(LibItemDefine def)
		{
			def.AddGroupe((int)myID.grDiagram, Properties.Resources.PreStressSteel, null);
			def.AddBool((int)myID.userDiagram, Properties.Resources.DiagramByUser, Properties.Resources.DiagramByUserTT, false);
			// The default diagram object starts with an empty polyline and -1 as the tension
			// yield-point index.
			def.AddObject<UserDiagramReinforcementData>((int)myID.editDiagramYieldPoint, Properties.Resources.EditReinforcementDiagram, Properties.Resources.EditReinforcementDiagramTT,
				new UserDiagramReinforcementData() { Polyline = new Polyline(), CommandId = DRDesignCmdTypes.CreateMaterialPrestressingDiagramCommandGuid, YieldPointInxTension = -1 }, true, TypeUnit.Other);
		}
		#endregion

		#region enableUI
		/// <summary>
		/// The diagram object is hidden whenever the user flag is off; validation never fails here.
		/// </summary>
		internal override bool MyValidate(bool initialize, LibItemData data, ValidateResult ret)
		{
			bool user = data.ReadBool((int)myID.userDiagram);
			ret.UnVisibility[(int)myID.editDiagram] = true;
			ret.UnVisibility[(int)myID.editDiagramYieldPoint] = !user;
			return true;
		}
		#endregion

		#region Odesílání ke "klientovi"
    /*
     * Odesilani parametru z DRD do GUI.
     */
    public override void FromDRD(LibItemData libData, MaterialPrestressingDiagramData materialData, IDRDEditorContext context)
		{
			// A null or empty DRD polyline is written as a new empty one, so the editor object
			// always has a polyline.
			Polyline pl = (materialData.DiagramPolyline != null && materialData.DiagramPolyline.Segments.Count > 0) ? materialData.DiagramPolyline : new Polyline();
			Guid guid = DRDesignCmdTypes.CreateMaterialPrestressingDiagramCommandGuid;
			UserDiagramReinforcementData ud = new UserDiagramReinforcementData() { Polyline = pl, CommandId = guid, YieldPointInxTension = materialData.YieldPointInxTension};
			libData.WriteObject<UserDiagramReinforcementData>((int)myID.editDiagramYieldPoint, ud);
			libData.WriteBool((int)myID.userDiagram, materialData.UserDiagramPolyline);
		}
		#endregion

		#region Vytvoreni z "klienta"
    /*
     * Odesilani parametru z GUI do DRD.
     */
    public override void ToDRD(MaterialPrestressingDiagramData materialData, LibItemData libData, IDRDEditorContext context)
		{
			UserDiagramReinforcementData ud = libData.ReadObject<UserDiagramReinforcementData>((int)myID.editDiagramYieldPoint);

			// An empty edited polyline is replaced by the default diagram, so the DRD data
			// receives a non-empty polyline.
			materialData.DiagramPolyline = ud.Polyline.Segments.Count > 0 ? ud.Polyline : GetDefaultPolyline();
			materialData.YieldPointInxTension = ud.YieldPointInxTension;
			
			materialData.UserDiagramPolyline = libData.ReadBool((int)myID.userDiagram);

		}
		#endregion

		/// <summary>
		/// Vypočítá výchozí polyline
		/// </summary>
		private Polyline GetDefaultPolyline()
		{
			// Points run from X -0.05 to 0.05 with Y held at -350000000 and 350000000 at the ends,
			// rising linearly through the origin between X -0.00167 and 0.00167, a slope of about
			// 2.1e11.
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
			// Converted from the 2D geometry type to the Polyline type that the DRD data stores.
			return Geometry2DConvertor.Convert(pl);
		}

	}
}
