/*
 * Maps concrete material diagram data between the DRD data object and an editable property item
 * keyed by the integer IDs of myID. CreateMyDefine registers the groups and fields with their
 * defaults, MyValidate chooses which fields are hidden and rejects a negative creep coefficient,
 * FromDRD copies DRD values into the item and ToDRD copies them back. VersionUpdate rewrites the
 * stored softening polyline of data saved before version 26 by inverting its Y values.
 * Code-specific subclasses add their own fields from NextId upward and call these members through
 * base.
 */
using CI.Common;
using SyneLin.Common;
using SyneLin.DRDesign;
using SyneLin.DRDesign.Data;
using SyneLin.GeometricItems;
using SyneLin.WsLib;
using System;

namespace DRDModeler.DRDPlugIn
{

	/// <summary>
	/// Export/import itemu pro materiál s diagramem beton
	/// </summary>
	public abstract class DRDMaterialItemConcrete : DRDMaterialItem<ConcreteMaterialDiagramData>
	{
    /// <summary>
    /// Passes null as the second base argument; subclasses only forward the context provider.
    /// </summary>
    public DRDMaterialItemConcrete(IDRDEditorContextProvider contextProvider) : 
      base(contextProvider, null) {
        ;
    }
		/// <summary>
		/// Values run 0 to 11 in declaration order, and MyValidate indexes UnVisibility by the
		/// literal numbers 0 to 9, so reordering or inserting members shifts which field each flag
		/// hits; NextId reserves 100 upward for subclasses.
		/// </summary>
		internal enum myID
		{
			grSoftening = 0,
			userSoftening = 1,
			coeffSoftening1,
			coeffSoftening2, coeffSoftening3,
			softeningPoints,
			grDiagramParameters,
			diagramRc,
			diagramRt, diagramRs,
			grCreepCoefficient,
			creepCoefficient,
			NextId = 100
		}

		/// <summary>
		/// Each call gives the ID, label, tooltip, default value and unit; the softening group
		/// comes first, then the diagram parameters, then the creep coefficient.
		/// </summary>
		internal override void CreateMyDefine(LibItemDefine def)
		{
			def.AddGroupe((int)myID.grSoftening, Properties.Resources.Softening, null);
			def.AddBool((int)myID.userSoftening, Properties.Resources.SofteniningGraph, Properties.Resources.SofteniningGraphTT, true);
			def.AddDouble((int)myID.coeffSoftening1, "L1", null, 0.95, TypeUnit.Strain);
			def.AddDouble((int)myID.coeffSoftening2, "L2", null, 75.0, TypeUnit.Strain);
			def.AddDouble((int)myID.coeffSoftening3, "L3", null, 1.0, TypeUnit.Strain);
			// The default softening graph comes from the shared tool, and the command GUID travels
			// with it so the graph editor can be opened from the field.
			def.AddObject<GraphDataCmdProp>((int)myID.softeningPoints, Properties.Resources.SofteningGraphDefinition, Properties.Resources.SofteningGraphDefinitionTT, new GraphDataCmdProp() { Polyline = GetDefaultSoftgeningPolyline(), CommandId = DRDesignCmdTypes.CreateConcreteMaterialDiagramCommandGuid }, true, TypeUnit.Other);

			def.AddGroupe((int)myID.grDiagramParameters, Properties.Resources.ConcreteDiagramParam, null);
			def.AddDouble((int)myID.diagramRc, "rc", Properties.Resources.RcTT, 0.0001, TypeUnit.Other);
			def.AddDouble((int)myID.diagramRt, "rt", Properties.Resources.RtTT, 0.0001, TypeUnit.Other);
			def.AddDouble((int)myID.diagramRs, "rs", Properties.Resources.RsTT, 0.001, TypeUnit.Other);

      def.AddGroupe((int)myID.grCreepCoefficient, Properties.Resources.CreepCoefficient, null);
			def.AddDouble((int)myID.creepCoefficient, Properties.Resources.CreepCoefficient, Properties.Resources.CreepCoefficientTT, 2.5, TypeUnit.Other);
		}

		/// <summary>
		/// A true entry in UnVisibility marks the field with that ID as hidden. Indices 10 and 11
		/// (creep group and value) are never hidden here.
		/// </summary>
		internal override bool MyValidate(bool initialize, LibItemData data, ValidateResult ret)
		{
			bool adv = DRDesignTemplatesTools.AdvancedModuleAvailable();

			bool softer = data.ReadBool((int)myID.userSoftening);
			ret.UnVisibility[0] = adv == false;
			ret.UnVisibility[1] = adv == false;
			
			// With the user softening graph on, L1 to L3 are hidden and only the points field
			// shows; for example adv true and softer false leaves 2, 3 and 4 visible and hides 5.
			ret.UnVisibility[2] = softer == true || adv == false;
			ret.UnVisibility[3] = softer == true || adv == false;
			ret.UnVisibility[4] = softer == true || adv == false;
			ret.UnVisibility[5] = softer == false || adv == false;
			
			ret.UnVisibility[6] = adv == false;
			ret.UnVisibility[7] = adv == false;
			ret.UnVisibility[8] = adv == false;
			ret.UnVisibility[9] = adv == false;

			// The flags are filled before this check, so they are set even when validation fails.
			if (GALVENO.Extension.IsLesser(data.ReadDouble((int)myID.creepCoefficient), 0.0))
			{
				ret.Message = string.Format(Properties.Resources.NegativeValue, Properties.Resources.CreepCoefficient);
				return false;
			}
			return true;
		}

		public override void FromDRD(LibItemData libData, ConcreteMaterialDiagramData materialData, IDRDEditorContext context)
		{
			libData.WriteBool((int)myID.userSoftening, materialData.UserSofteningDiagramPoints);
			libData.WriteDouble((int)myID.coeffSoftening1, materialData.CoeffSoftening1);
			libData.WriteDouble((int)myID.coeffSoftening2, materialData.CoeffSoftening2);
			libData.WriteDouble((int)myID.coeffSoftening3, materialData.CoeffSoftening3);
			// A null or empty softening polyline is replaced by a new empty one, so the written
			// object always carries a polyline and the command GUID.
			GraphDataCmdProp gdc = new GraphDataCmdProp()
			{
				Polyline = (materialData.SofteningPoints != null && materialData.SofteningPoints.Segments.Count > 0) ? materialData.SofteningPoints : new Polyline(),
				CommandId = DRDesignCmdTypes.CreateConcreteMaterialDiagramCommandGuid
			};
			libData.WriteObject<GraphDataCmdProp>((int)myID.softeningPoints, gdc);
			libData.WriteDouble((int)myID.diagramRc, materialData.DiagramParamRc);
			libData.WriteDouble((int)myID.diagramRt, materialData.DiagramParamRt);
			libData.WriteDouble((int)myID.diagramRs, materialData.DiagramParamRs);
			libData.WriteDouble((int)myID.creepCoefficient, materialData.CreepCoefficient);
		}

		public override void ToDRD(ConcreteMaterialDiagramData materialData, LibItemData libData, IDRDEditorContext context)
		{
			materialData.UserSofteningDiagramPoints = libData.ReadBool((int)myID.userSoftening);
			materialData.CoeffSoftening1 = libData.ReadDouble((int)myID.coeffSoftening1);
			materialData.CoeffSoftening2 = libData.ReadDouble((int)myID.coeffSoftening2);
			materialData.CoeffSoftening3 = libData.ReadDouble((int)myID.coeffSoftening3);
			GraphDataCmdProp gdc = libData.ReadObject<GraphDataCmdProp>((int)myID.softeningPoints);
			// The polyline is taken as stored, so an empty one written by FromDRD comes back
			// empty.
			materialData.SofteningPoints = gdc.Polyline;
			materialData.DiagramParamRc = libData.ReadDouble((int)myID.diagramRc);
			materialData.DiagramParamRt = libData.ReadDouble((int)myID.diagramRt);
			materialData.DiagramParamRs = libData.ReadDouble((int)myID.diagramRs);
			materialData.CreepCoefficient = libData.ReadDouble((int)myID.creepCoefficient);
		}

		/// <summary>
		/// Runs only for data saved below version 26 and when the target is 26 or negative, so a
		/// negative target applies every pending step.
		/// </summary>
		public override void VersionUpdate(LibItemData libData, int globalVersion, int updateToVersion)
		{
			if (globalVersion < 26)
			{
				if (updateToVersion == 26 || updateToVersion < 0)
				{
					GraphDataCmdProp gdc = libData.ReadObject<GraphDataCmdProp>((int)myID.softeningPoints);
					if (gdc != null && gdc.Polyline != null)
					{
						CI.Geometry2D.IPolyLine2D poly = SyneLin.GeometricItems.Geometry2DConvertor.Convert(gdc.Polyline);
						// Each Y becomes its reciprocal unless it is within 0.000001 of zero,
						// where it becomes 0; for example (0.002, 4) turns into (0.002, 0.25) and
						// (0, 0) stays (0, 0).
						CI.Geometry2D.PolyLine2D pl2D = new CI.Geometry2D.PolyLine2D()
						{
							StartPoint = new System.Windows.Point(poly.StartPoint.X, GALVENO.Extension.IsZero(poly.StartPoint.Y, 0.000001) ? 0 : 1 / poly.StartPoint.Y)
						};

						foreach (CI.Geometry2D.ISegment2D seg in poly.Segments)
						{
							// Every segment is rebuilt as a straight line to its converted end
							// point, whatever its former segment type.
							pl2D.Segments.Add(new CI.Geometry2D.LineSegment2D(new System.Windows.Point(seg.EndPoint.X, GALVENO.Extension.IsZero(seg.EndPoint.Y, 0.000001) ? 0 : 1 / seg.EndPoint.Y)));
						}
						gdc = new GraphDataCmdProp()
						{
							Polyline = SyneLin.GeometricItems.Geometry2DConvertor.Convert(pl2D)
						};

						// The new object starts without the command GUID, so it is set again
						// before writing back to the same ID.
						gdc.CommandId = DRDesignCmdTypes.CreateConcreteMaterialDiagramCommandGuid;
						libData.WriteObject<GraphDataCmdProp>((int)myID.softeningPoints, gdc);
					}
				}
			}
		}

		private Polyline GetDefaultSoftgeningPolyline()
		{
			return LibCmdTools.GetDefaultConcreteSofteningPolyline();
		}
	}
}
