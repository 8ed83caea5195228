using GALVENO.Prestress.TendonDesignerProject;
using GALVENO.Services.Prestress;
using SyneLin.StructModel.Libraries.ConstructionStage;
using GALVENO.StructModel.Structure.Prestress.Tools;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace GALVENO.UI.Services.Prestress
{
	using StructModel = GALVENO.StructModel;
	/// <summary>
	/// Class for creation of tendons, form route creation, geometry creation.
	/// </summary>
	internal partial class TendonOperation
	{
		#region methods

		/// <summary>
		/// Metoda, ktora vytvori tendon/~y.
		/// </summary>
		/// <param name="mainWnd">Hlavne okno aplikacie, nutne lebo pri chybej hlasky sa zobrazi v msgBox</param>
		/// <param name="project">Projekt do ktoreho tendon/y patria, container kde sa vsetko tieto veci nachadzaju</param>
		/// <param name="designMember">Item DesignMember do ktoreho patri tendon/y, cez tuto sa tendon zaradi do DesignMember.Attributes</param>
		/// <param name="positionOfInput">Vstupna hodnota (mediana) pre geometriu GeometryTypePretensionIn Line, GeometryTypePretensionedGroupOnEdge</param>
		/// <param name="relativePosition">Vstupna hodnota (relativno/~ne) pre geometriu GeometryTypePretensionIn Line, GeometryTypePretensionedGroupOnEdge</param>
		/// <param name="stageContext">Vstupna hodnota (stavebny stav) pre geometriu GeometryTypePretensionIn Line, GeometryTypePretensionedGroupOnEdge</param>
		/// <param name="typ">Typ geometrie tendonu</param>
		/// <param name="tendonSourceGeometry">Vstupna hodnota s ktorej sa skopiruju definovane (zvetsa iba polygony) hodnoty do druheho vytvoreneho tendonu</param>
		/// <returns>Vrati otrendovany tendon (geometriu, nastavenia atd), GUI presenter sa naviaze neskor priamo v tendon group</returns>
		internal static StructModel.Structure.ITendon CreateTendon(Window mainWnd, TendonDesignerProject project, CI.Common.CheckMember.IDesignMember designMember,
			double positionOfInput, bool relativePosition, DesignMemberStageContext stageContext, TendonCreationType typ, StructModel.Structure.ITendonSourceGeometry tendonSourceGeometry = null)
		{
			// A design member without members yields no tendon, and the caller receives null.
			if (!designMember.Members.Any())
			{
				return null;
			}
			// Polygon, default and span types give a bonded tendon, while the two pretensioned
			// types give a strand group. Any other type throws.
			if (typ == TendonCreationType.Polygon1 || typ == TendonCreationType.Polygon2 || typ == TendonCreationType.Polygon3 || typ == TendonCreationType.GeometryTypeDefault ||
				typ == TendonCreationType.Spans2 || typ == TendonCreationType.Spans3)
			{
				return CreateBondedTendon(mainWnd, project, designMember, stageContext, typ, tendonSourceGeometry);
			}
			if (typ == TendonCreationType.PretensionedGroupInLine || typ == TendonCreationType.PretensionedGroupOnEdge)
			{
				return CreatePretensionedTendonGroup(mainWnd, project, designMember, positionOfInput, relativePosition, stageContext, typ, tendonSourceGeometry);
			}
			throw new NotImplementedException("Unexpected tendon creation type");
		}

		/// <summary>
		/// Method for creation of bonded tendon
		/// </summary>
		/// <param name="mainWnd">Main wnd of the application, we need it for case when there will be box with message</param>
		/// <param name="project">Project where we add the tendon,the container on where we put it</param>
		/// <param name="designMember">The DesignMember item to which the tendon belongs. Using it the tendon is added to DesignMember.Attributes.</param>
		/// <param name="stageContext">The input value (construction stage) for geometry types GeometryTypePretensionIn Line, GeometryTypePretensionedGroupOnEdge</param>
		/// <param name="typ"> type of the geometry</param>
		/// <param name="tendonSourceGeometry">The input value from which we copy the defined values (only polygons) to another created tendons</param>
		/// <returns> Returns the created tendon (geometry, settings, etc.), the GUI presenter will be attached later directly in tendon group </returns>
		private static StructModel.Structure.ITendon CreateBondedTendon(Window mainWnd, TendonDesignerProject project, CI.Common.CheckMember.IDesignMember designMember,
			DesignMemberStageContext stageContext, TendonCreationType typ, StructModel.Structure.ITendonSourceGeometry tendonSourceGeometry = null)
		{
			//Members
			IEnumerable<StructModel.Structure.IMember1D> members = designMember.Members.OfType<StructModel.Structure.IMember1D>();
			// A stage context replaces the design member's own members, so the tendon covers only
			// the members active in that stage. It can therefore come out empty even when the
			// design member is not.
			if (stageContext != null)
			{
				members = stageContext.Members;
			}
			if (!members.Any())
			{
				return null;
			}
			//Prestressed attribute
			IPrestressedAttribute prestrAtt = project.StructuralModel.GetPrestressedAttribute(designMember, true);
			IEnumerable<StructModel.Structure.IBondedTendon> bondedTendons = prestrAtt.Tendons.OfType<StructModel.Structure.IBondedTendon>();
			int _ = bondedTendons.Count();
			//Factories
			StructModel.Structure.IStructureItemFactory structItemFactory = project.StructuralModel.StructureItemFactory;
			StructModel.Libraries.Prestress.IPrestressFactory prestressFactory = project.StructuralModel.PrestressFactory;
			var _0 = project.StructuralModel.GeomItemFactory;
			StructModel.Structure.ITendonGeometryItemFactory geomTendonFactory = structItemFactory.CreateTendonGeometryItemFactory();

			//Stage
			IConstructionStage stage = null;
			//Load case
			StructModel.Loading.ILoadCase posttensionedCase = project.LcpPosttensioned;
			// With a stage context, only the stage's post-tensioned load case is used. The
			// project-wide case is then ignored, even when it exists.
			if (stageContext != null)
			{
				stage = stageContext.Stage;
				posttensionedCase = stageContext.PosttensionedLC;
				if (posttensionedCase == null)
				{
					MessageBox.Show(Properties.Resources.NoContextLoadCasePrestressPost, Properties.Resources.TendonCreating, MessageBoxButton.OK, MessageBoxImage.Warning);
					return null;
				}
			}
			else if (posttensionedCase == null)
			{
				var modelerName = string.Empty;
				if (mainWnd != null)
				{
					modelerName = mainWnd.TryFindResource("TDModelerName") as string;
				}
				MessageBox.Show(string.Format(Properties.Resources.NoLoadCasePrestress, modelerName), Properties.Resources.TendonCreating, MessageBoxButton.OK, MessageBoxImage.Warning);
				return null;
			}

			//I need to find out if there is already some tendons in project
			var lastTendon = project.ContainerStorage.GetContainer<StructModel.Structure.IBondedTendon>().LastOrDefault();

			//Tendon
			StructModel.Structure.ITendon tendon = structItemFactory.CreateBondedTendon(prestressFactory, lastTendon);
			if (lastTendon == null)
			{
				SetDefaultsToTendon(project, tendon as StructModel.Structure.IBondedTendon);
			}
			// The name is built from the factory-assigned Id, giving, for example, "T12" for Id
			// 12.
			tendon.Name = $"T{tendon.Id}";
			tendon.Geometry = null;
			tendon.LoadCase = posttensionedCase;
			// The tendon is registered on the prestressed attribute before its geometry is built.
			// The source-geometry helpers receive it already attached.
			prestrAtt.Tendons.Add(tendon);

			//Reference geometry
			StructModel.Structure.ITendonReferenceGeometry tendonReferenceGeometry = geomTendonFactory.CreateReferenceGeometry();
			(tendonReferenceGeometry as StructModel.Structure.ITendonReferenceGeometryMember1D).AxesRotation = prestrAtt.AxesRotation;
			StructModel.Structure.ITendonSolverData tendonSolverData = tendon as StructModel.Structure.ITendonSolverData;
			tendonSolverData.Allocation = new List<CI.DataModel.IModelItem>();
			IList<StructModel.Structure.IMember1D> allocatedMembers = new List<StructModel.Structure.IMember1D>();
			// The reference geometry, the solver allocation and allocatedMembers all receive the same
			// members in the same order. The span and polygon builders rely on allocatedMembers matching
			// the allocation.
			foreach (var member in members)
			{
				(tendonReferenceGeometry as StructModel.Structure.ITendonReferenceGeometryMember1D).ListMember.Add(member);
				allocatedMembers.Add(member);
				tendonSolverData.Allocation.Add(member);
			}
			tendon.Geometry.ReferenceGeometry = tendonReferenceGeometry;

			int _0_1 = prestrAtt.Tendons.OfType<StructModel.Structure.IBondedTendon>().Count();

			//Měřítko na 3D referenční geometrii, kterou pak bude potřeba transformovat do 2d osové geometrie.
			CI.Geometry3D.IPolyLine3D referenceCurve3D = tendon.Geometry.ReferenceGeometry.ReferenceCurve;
			CI.Geometry3D.IPolyLine3D referenceCurve3DMerge = new CI.Geometry3D.PolyLine3D();

			CI.Geometry3D.IPoint3D begin3D = null;
			CI.Geometry3D.IPoint3D end3D = null;

			bool first = true;
			foreach (CI.Geometry3D.ISegment3D lineIt in referenceCurve3D.Segments)
			{
				if (first)
				{
					begin3D = new CI.Geometry3D.Point3D(lineIt.StartPoint);
					begin3D.X = 0;
					begin3D.Y = 0;
					begin3D.Z = 0;
					first = false;
				}
				double linLenght = CI.Geometry3D.GeomOperation.GetLength(lineIt);
				end3D = new CI.Geometry3D.Point3D();
				end3D.X = begin3D.X + linLenght;
				end3D.Y = 0;
				end3D.Z = 0;
				CI.Geometry3D.ILineSegment3D lin3D = new CI.Geometry3D.LineSegment3D(begin3D, end3D);
				referenceCurve3DMerge.Add(lin3D);
				begin3D = end3D;
			}

			//Source geometry
			if (typ == TendonCreationType.Polygon1 || typ == TendonCreationType.Polygon2 || typ == TendonCreationType.Polygon3)
			{
				StructModel.Structure.ITendonSourceGeometry source2DPolygons = geomTendonFactory.CreateSourceGeometry2DPolygons();

				//ak sa nepokusam kopirovat zdrojovu geometriu tak ju vytvorim
				if (!(tendonSourceGeometry is StructModel.Structure.ITendonSourceGeometry2DPolygons))
				{
					tendon.Geometry.SourceGeometry = source2DPolygons;
					CreateTendonSourceGeometryPolygon(project, designMember, tendon, allocatedMembers, typ);
				}// ak som sa pokusial skopirovat zdrojovu geometriu, tak skopirujem polygony a primarnu cestu
				else if (source2DPolygons is StructModel.Structure.ITendonSourceGeometry2DPolygons)
				{
					(source2DPolygons as StructModel.Structure.ITendonSourceGeometry2DPolygons).PrimaryGeometry = (tendonSourceGeometry as StructModel.Structure.ITendonSourceGeometry2DPolygons).PrimaryGeometry;
					(tendonSourceGeometry as StructModel.Structure.ITendonSourceGeometry2DPolygons).PolygonXY.CopyTo((source2DPolygons as StructModel.Structure.ITendonSourceGeometry2DPolygons).PolygonXY);
					(tendonSourceGeometry as StructModel.Structure.ITendonSourceGeometry2DPolygons).PolygonXZ.CopyTo((source2DPolygons as StructModel.Structure.ITendonSourceGeometry2DPolygons).PolygonXZ);
					(source2DPolygons as StructModel.Structure.ITendonSourceGeometry2DPolygons).PolygonXY.ReferenceGeometry = tendon.Geometry.ReferenceGeometry;
					(source2DPolygons as StructModel.Structure.ITendonSourceGeometry2DPolygons).PolygonXZ.ReferenceGeometry = tendon.Geometry.ReferenceGeometry;
					tendon.Geometry.SourceGeometry = source2DPolygons;
				}
			}
			else if ((typ == TendonCreationType.GeometryTypeDefault || typ == TendonCreationType.Spans2 || typ == TendonCreationType.Spans3))
			{
				StructModel.Structure.ITendonSourceGeometry source2DSpans = geomTendonFactory.CreateSourceGeometry2DSpans();
				tendon.Geometry.SourceGeometry = source2DSpans;
				// Any non-null source switches to copying, and it must then be a spans source for
				// the casts below to work.
				if (tendonSourceGeometry == null)
				{
					CreateTendonSourceGeometry(project, designMember, tendon, allocatedMembers, typ, stage);
				}
				//ak som sa pokusial skopirovat zdrojovu geometriu, tak skopirujem primarnu cestu a Spany
				else if (tendon.Geometry.SourceGeometry is StructModel.Structure.ITendonSourceGeometry2DSpans)
				{
					(tendon.Geometry.SourceGeometry as StructModel.Structure.ITendonSourceGeometry2DSpans).PrimaryGeometry = (tendonSourceGeometry as StructModel.Structure.ITendonSourceGeometry2DSpans).PrimaryGeometry;
					// The supplied source's span objects themselves are re-pointed to the new
					// reference geometry and added to this tendon. The source's spans therefore
					// refer to this tendon's reference geometry afterwards.
					foreach (StructModel.Structure.ITendonSourceGeometrySpan span in (tendonSourceGeometry as StructModel.Structure.ITendonSourceGeometry2DSpans).SpansXY)
					{
						span.ReferenceGeometry = tendon.Geometry.ReferenceGeometry;
						(tendon.Geometry.SourceGeometry as StructModel.Structure.ITendonSourceGeometry2DSpans).SpansXY.Add(span);
					}
					foreach (StructModel.Structure.ITendonSourceGeometrySpan span in (tendonSourceGeometry as StructModel.Structure.ITendonSourceGeometry2DSpans).SpansXZ)
					{
						span.ReferenceGeometry = tendon.Geometry.ReferenceGeometry;
						(tendon.Geometry.SourceGeometry as StructModel.Structure.ITendonSourceGeometry2DSpans).SpansXZ.Add(span);
					}
				}
			}
			else
			{
				throw new NotSupportedException("Not supported tendon creation type");
			}

			// The reference geometry is reassigned after the source geometry is built, and the
			// polygons are pointed at it again. This way both polygon planes end on the final
			// reference geometry.
			tendon.Geometry.ReferenceGeometry = tendonReferenceGeometry;
			if (tendon.Geometry.SourceGeometry is StructModel.Structure.ITendonSourceGeometry2DPolygons)
			{
				(tendon.Geometry.SourceGeometry as StructModel.Structure.ITendonSourceGeometry2DPolygons).PolygonXY.ReferenceGeometry = tendon.Geometry.ReferenceGeometry;
				(tendon.Geometry.SourceGeometry as StructModel.Structure.ITendonSourceGeometry2DPolygons).PolygonXZ.ReferenceGeometry = tendon.Geometry.ReferenceGeometry;
			}

			// Both the design member and the tendon are marked as modified only after all geometry
			// is in place.
			designMember.Modify();
			tendon.Modify();
			return tendon;
		}

		/// <summary>
		/// Method for cretaion pretensioned group
		/// </summary>
		/// <param name="mainWnd">Main wnd of the application, we need it for case when there will be box with message</param>
		/// <param name="project">Project where we add the pretensioned group,the container on where we put it</param>
		/// <param name="designMember">The DesignMember item to which the pretensioned group belongs. Using it the tendon is added to DesignMember.Attributes.</param>
		/// <param name="positionOfInput">The input value (median) for geometry types GeometryTypePretensionIn Line, GeometryTypePretensionedGroupOnEdge</param>
		/// <param name="relativePosition">The input value (relative or not) for geometry types GeometryTypePretensionIn Line, GeometryTypePretensionedGroupOnEdge</param>
		/// <param name="stageContext">The input value (construction stage) for geometry types GeometryTypePretensionIn Line, GeometryTypePretensionedGroupOnEdge</param>
		/// <param name="typ"> type of the geometry</param>
		/// <param name="tendonSourceGeometry">The input value from which we copy the defined values (only polygons) to another created tendons</param>
		/// <returns> Returns the created tendon (geometry, settings, etc.), the GUI presenter will be attached later directly in tendon group </returns>
		private static StructModel.Structure.ITendon CreatePretensionedTendonGroup(Window mainWnd, TendonDesignerProject project, CI.Common.CheckMember.IDesignMember designMember,
			double positionOfInput, bool relativePosition, DesignMemberStageContext stageContext, TendonCreationType typ, StructModel.Structure.ITendonSourceGeometry tendonSourceGeometry = null)
		{
			//Members
			IEnumerable<StructModel.Structure.IMember1D> members = designMember.Members.OfType<StructModel.Structure.IMember1D>();
			if (stageContext != null)
			{
				members = stageContext.Members;
			}
			if (!members.Any())
			{
				return null;
			}
			//Prestressed attribute
			IPrestressedAttribute prestrAtt = project.StructuralModel.GetPrestressedAttribute(designMember, true);
			IEnumerable<StructModel.Structure.IPretensionedTendonGroup> tendonGroups = prestrAtt.Tendons.OfType<StructModel.Structure.IPretensionedTendonGroup>();
			int _ = tendonGroups.Count();
			//Factories
			StructModel.Structure.IStructureItemFactory structItemFactory = project.StructuralModel.StructureItemFactory;
			StructModel.Libraries.Prestress.IPrestressFactory prestressFactory = project.StructuralModel.PrestressFactory;
			var _0 = project.StructuralModel.GeomItemFactory;
			StructModel.Structure.ITendonGeometryItemFactory geomTendonFactory = structItemFactory.CreateTendonGeometryItemFactory();
			//Load case
			StructModel.Loading.ILoadCase pretensionedCase = project.LcpPretensioned;
			// A stage context requires its own pretensioned load case. The project-wide case is
			// consulted only when there is no context.
			if (stageContext != null)
			{
				pretensionedCase = stageContext.PretensionedLC;
				if (pretensionedCase == null)
				{
					MessageBox.Show(Properties.Resources.NoContextLoadCasePrestressPre, Properties.Resources.TendonCreating, MessageBoxButton.OK, MessageBoxImage.Warning);
					return null;
				}
			}
			else if (pretensionedCase == null)
			{
				var modelerName = string.Empty;
				if (mainWnd != null)
				{
					modelerName = mainWnd.TryFindResource("TDModelerName") as string;
				}
				MessageBox.Show(string.Format(Properties.Resources.NoLoadCasePrestress, modelerName), Properties.Resources.TendonCreating, MessageBoxButton.OK, MessageBoxImage.Warning);
				return null;
			}

			//I need to find out if there is already some tendons in project
			var lastTendonGroup = project.ContainerStorage.GetContainer<StructModel.Structure.IPretensionedTendon>().OfType<StructModel.Structure.IPretensionedTendonGroup>().LastOrDefault();

			//Tendon
			StructModel.Structure.ITendon tendon = structItemFactory.CreatePretensionedTendonGroup(prestressFactory, lastTendonGroup);
			if (lastTendonGroup == null)
			{
				SetDefaultsToTendon(project, tendon as StructModel.Structure.IPretensionedTendonGroup);
			}
			// Groups are named with a "G" prefix plus the Id, for example "G7", to keep them apart
			// from the bonded "T" names.
			tendon.Name = $"G{tendon.Id}";
			tendon.Geometry = null;
			tendon.LoadCase = pretensionedCase;
			prestrAtt.Tendons.Add(tendon);

			//Reference geometry
			StructModel.Structure.ITendonReferenceGeometry tendonReferenceGeometry = geomTendonFactory.CreateReferenceGeometry();
			(tendonReferenceGeometry as StructModel.Structure.ITendonReferenceGeometryMember1D).AxesRotation = prestrAtt.AxesRotation;
			StructModel.Structure.ITendonSolverData tendonSolverData = tendon as StructModel.Structure.ITendonSolverData;
			tendonSolverData.Allocation = new List<CI.DataModel.IModelItem>();
			IList<StructModel.Structure.IMember1D> allocatedMembers = new List<StructModel.Structure.IMember1D>();
			foreach (var member in members)
			{
				(tendonReferenceGeometry as StructModel.Structure.ITendonReferenceGeometryMember1D).ListMember.Add(member);
				allocatedMembers.Add(member);
				tendonSolverData.Allocation.Add(member);
			}
			tendon.Geometry.ReferenceGeometry = tendonReferenceGeometry;

			int _0_1 = prestrAtt.Tendons.Count();

			//Měřítko na 3D referenční geometrii, kterou pak bude potřeba transformovat do 2d osové geometrie.
			CI.Geometry3D.IPolyLine3D referenceCurve3D = tendon.Geometry.ReferenceGeometry.ReferenceCurve;
			CI.Geometry3D.IPolyLine3D referenceCurve3DMerge = new CI.Geometry3D.PolyLine3D();

			CI.Geometry3D.IPoint3D begin3D = null;
			CI.Geometry3D.IPoint3D end3D = null;

			bool first = true;
			foreach (CI.Geometry3D.ISegment3D lineIt in referenceCurve3D.Segments)
			{
				if (first)
				{
					begin3D = new CI.Geometry3D.Point3D(lineIt.StartPoint);
					begin3D.X = 0;
					begin3D.Y = 0;
					begin3D.Z = 0;
					first = false;
				}
				double linLenght = CI.Geometry3D.GeomOperation.GetLength(lineIt);
				end3D = new CI.Geometry3D.Point3D();
				end3D.X = begin3D.X + linLenght;
				end3D.Y = 0;
				end3D.Z = 0;
				CI.Geometry3D.ILineSegment3D lin3D = new CI.Geometry3D.LineSegment3D(begin3D, end3D);
				referenceCurve3DMerge.Add(lin3D);
				begin3D = end3D;
			}

			//Source geometry
			if (typ == TendonCreationType.PretensionedGroupOnEdge)
			{
				StructModel.Structure.ITendonSourceGeometryPretensionedGroupOnEdge source3DPolyline =
				(geomTendonFactory.CreateSourceGeometryPretensionedGroupOnEdge() as StructModel.Structure.ITendonSourceGeometryPretensionedGroupOnEdge);
				// The default covers are 0.03 on every side and are applied before any
				// geometry-dependent adjustment.
				source3DPolyline.EdgeCover = 0.03;
				source3DPolyline.LeftEdgeCover = 0.03;
				source3DPolyline.RightEdgeCover = 0.03;
				source3DPolyline.InxCssComponent = 0;
				source3DPolyline.InxCompEdge = 1;
				source3DPolyline.EndBarPosition = StructModel.Structure.EndBarPositionType.PotUp;
				// Edge detection needs a 1D member with at least one element. Without one, only
				// the fixed covers and indices set above apply, and no reference geometry or
				// position is assigned.
				if (tendonSolverData.Allocation.Any())
				{
					var mem1D = tendonSolverData.Allocation.FirstOrDefault() as StructModel.Structure.IMember1D;
					if (mem1D != null && mem1D.Elements1D.Any())
					{
						bool cssCurveInterted = false;
						StructModel.Structure.IPresentationAttribute pramEl = mem1D.Elements1D[0].GetAttribute<StructModel.Structure.IPresentationAttribute>();
						// The first element's presentation rotation decides whether the
						// cross-section is flipped. Only the sign of its cosine is used.
						if (pramEl != null && Math.Sign(Math.Cos(pramEl.CssRotation)) < 0)
						{
							cssCurveInterted = true;
						}

						(source3DPolyline as StructModel.Structure.ITendonSourceGeometryPretensionedGroupBase).ReferenceGeometry = tendonReferenceGeometry;
						(source3DPolyline as StructModel.Structure.ITendonSourceGeometryPretensionedGroupBase).RelativePositionOfCss = true;
						(source3DPolyline as StructModel.Structure.ITendonSourceGeometryPretensionedGroupBase).PositionOfCss = positionOfInput;
						CI.Geometry2D.IPolyLine2D crvBot;
						// The edge found at the bottom of the actual cross-section replaces the
						// default edge index 1. That default is kept when no member or element is
						// allocated.
						source3DPolyline.InxCompEdge = FindTheBottomEdge(
							(source3DPolyline as StructModel.Structure.ITendonSourceGeometryPretensionedGroupBase).ActualCrossection,
							0, cssCurveInterted, out crvBot);
					}
				}
				tendon.Geometry.SourceGeometry = source3DPolyline as StructModel.Structure.ITendonSourceGeometry;
			}
			else if (typ == TendonCreationType.PretensionedGroupInLine)
			{
				StructModel.Structure.ITendonSourceGeometryPretensionedGroupInLine source3DPolyline =
				(geomTendonFactory.CreateSourceGeometryPretensionedGroupInLine() as StructModel.Structure.ITendonSourceGeometryPretensionedGroupInLine);
				source3DPolyline.InxCssComponent = 0;
				// These default begin and end points remain only when no 1D member with elements
				// is allocated.
				source3DPolyline.BeginPoint = 1;
				source3DPolyline.EndPoint = 2;
				if (tendonSolverData.Allocation.Any())
				{
					var mem1D = tendonSolverData.Allocation.FirstOrDefault() as StructModel.Structure.IMember1D;
					if (mem1D != null && mem1D.Elements1D.Any())
					{
						bool cssCurveInterted = false;
						StructModel.Structure.IPresentationAttribute pramEl = mem1D.Elements1D[0].GetAttribute<StructModel.Structure.IPresentationAttribute>();
						if (pramEl != null && Math.Sign(Math.Cos(pramEl.CssRotation)) < 0)
						{
							cssCurveInterted = true;
						}
						// A negative cosine of the cross-section rotation means the section is
						// turned past 90°. In that case the 0.07 offsets are mirrored in both
						// axes, so the strands stay inside the section on the same side.
						if (!cssCurveInterted)
						{
							source3DPolyline.BeginOffset = new Vector(0.07, 0.07);
							source3DPolyline.EndOffset = new Vector(-0.07, 0.07);
						}
						else
						{
							source3DPolyline.BeginOffset = new Vector(-0.07, -0.07);
							source3DPolyline.EndOffset = new Vector(0.07, -0.07);
						}
						(source3DPolyline as StructModel.Structure.ITendonSourceGeometryPretensionedGroupBase).ReferenceGeometry = tendonReferenceGeometry;
						(source3DPolyline as StructModel.Structure.ITendonSourceGeometryPretensionedGroupBase).RelativePositionOfCss = true;
						(source3DPolyline as StructModel.Structure.ITendonSourceGeometryPretensionedGroupBase).PositionOfCss = positionOfInput;
						CI.Geometry2D.IPolyLine2D crvBot;
						// The bottom edge index is shifted by one to give the begin point, so the
						// points here are numbered from 1 and the edges from 0.
						int begpoint = FindTheBottomEdge(
							(source3DPolyline as StructModel.Structure.ITendonSourceGeometryPretensionedGroupBase).ActualCrossection,
							0, cssCurveInterted, out crvBot) + 1;
						source3DPolyline.BeginPoint = begpoint;
						if (crvBot != null)
						{
							int cnt = crvBot.Segments.Count;
							// The end point is the next point after the begin point and wraps back
							// to 1 after the last segment. For example, with 4 segments and bottom
							// edge 3, the begin point is 4 and the end point is 1.
							if (begpoint < cnt)
							{
								source3DPolyline.EndPoint = begpoint + 1;
							}
							else
							{
								source3DPolyline.EndPoint = 1;
							}
						}
						else
						{
							// Without a bottom curve, there is no next point to take, so the line
							// collapses to the begin point.
							source3DPolyline.EndPoint = begpoint;
						}
					}
				}
				tendon.Geometry.SourceGeometry = source3DPolyline as StructModel.Structure.ITendonSourceGeometry;
			}
			else
			{
				throw new NotSupportedException("Not supported tendon creation type");
			}

			designMember.Modify();
			tendon.Modify();
			return tendon;
		}

		/// <summary>
		/// upravi spany tak aby zobrazeni prebehlo spravne
		/// </summary>
		/// <param name="spans">kolekce spanu</param>
		internal static void CorrectSpans(IList<StructModel.Structure.Prestress.Tools.BeamSpan> spans)
		{
			bool spanIsSame2 = false;
			bool spanIsSame3 = false;
			if (spans.Count > 1)
			{
				BeamSpan span1 = spans[0];
				BeamSpan span2 = spans[1];
				// A first span counts as negligible when its length is at most 5 % of the second
				// span's, within a tolerance of 0.0001. For example, spans of 0.2 and 10.0 give
				// 0.2 <= 0.5, so the first span is folded into the second.
				if (Extension.IsLesserOrEqual(span1.GetLength(), 0.05 * span2.GetLength(), 0.0001))
				{
					spanIsSame2 = true;
				}
				span1 = spans[spans.Count - 2];
				span2 = spans[spans.Count - 1];
				// This is the mirror check at the far end: the last span is negligible when it is
				// at most 5 % of the length of the span before it. Both flags are evaluated before
				// any span is removed.
				if (Extension.IsLesserOrEqual(span2.GetLength(), 0.05 * span1.GetLength(), 0.0001))
				{
					spanIsSame3 = true;
				}
			}
			if (spanIsSame2)
			{
				BeamSpan span1 = spans[0];
				BeamSpan span2 = spans[1];
				span1.EndBottom = span2.EndBottom;
				span1.EndTop = span2.EndTop;
				span1.EndDx = span2.EndDx;
				span1.EndSupport = span2.EndSupport;
				// The merged first span keeps a real support at its start if it already had one,
				// or if the absorbed span's begin support is the enum's default value. Otherwise
				// its start becomes ContinuousOrFree.
				span1.BeginSupport = (span1.BeginSupport == StructModel.Structure.SupportTypeInDirrection.Support || span2.BeginSupport == default(StructModel.Structure.SupportTypeInDirrection)) ?
					StructModel.Structure.SupportTypeInDirrection.Support : StructModel.Structure.SupportTypeInDirrection.ContinuousOrFree;
				// The short span now carries the end data of the span that followed it, so that
				// follower is dropped. After this, the span count is one lower.
				spans.RemoveAt(1);
			}
			if (spanIsSame3)
			{
				BeamSpan span1 = spans[spans.Count - 2];
				BeamSpan span2 = spans[spans.Count - 1];
				span1.EndBottom = span2.EndBottom;
				span1.EndTop = span2.EndTop;
				span1.EndDx = span2.EndDx;
				// The merged last span ends on a support when its own end support is the default
				// value or when the absorbed span ends on a support.
				span1.EndSupport = (span1.EndSupport == default(StructModel.Structure.SupportTypeInDirrection) || span2.EndSupport == StructModel.Structure.SupportTypeInDirrection.Support) ?
					StructModel.Structure.SupportTypeInDirrection.Support : StructModel.Structure.SupportTypeInDirrection.ContinuousOrFree;
				spans.RemoveAt(spans.Count - 1);
			}
		}

		#endregion methods
	}
}
