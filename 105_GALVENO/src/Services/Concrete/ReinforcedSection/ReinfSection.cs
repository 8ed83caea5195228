using System;
using System.Collections.CI.Common;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using CI.DataModel;
using CI.Geometry2D;
using CI.Mathematics;
using GALVENO.Services.NonConformity;
using GALVENO.Services.Setup;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.Material.ECEN;

namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>
	/// A reinforced section of a member: its concrete cross-section, the longitudinal bars, the shear
	/// reinforcement and the tendon and duct layers. The bars and covers tell it (Modify) when they
	/// change.
	/// </summary>
	public class ReinfSection : GALVENO.StructModel.StructuralElements.ElementWithAttributes, IReinforcedSection, IReinforcedSectionObserver
	{
		public ReinfSection()
			: this(null)
		{
		}

		public ReinfSection(ICrossSection crossSection)
		{
			this.CrossSection = crossSection;
		}

		public ICrossSection CrossSection { get; set; }

		public ICssLongReinfLayers LongReinf { get; private set; } = new CssLongReinfLayers();

		public ICssShearReinf ShearReinf { get; private set; } = new CssShearReinf();

		/// <inheritdoc/>
		public ICssLongReinfLayers LongitudinalReinforcementLayers => this.LongReinf;

		/// <inheritdoc/>
		public ICssShearReinf Stirrups => this.ShearReinf;

		/// <summary>Gets the tendon layers, an observable list that the tendon editor listens to.</summary>
		public IList<IReinfBarsGroupBase> TendonLayers { get; private set; } = new ObservableList<IReinfBarsGroupBase>();

		/// <summary>Gets the duct layers, an observable list that the tendon editor listens to.</summary>
		public IList<IReinfBarsGroupBase> TendonDuctLayers { get; private set; } = new ObservableList<IReinfBarsGroupBase>();

		public ShapeType ShapeType { get; set; }

		/// <summary>Gets whether the concrete is not one of the template shapes (a rectangle).</summary>
		public bool GeneralReinfShapeType => !(this.CrossSection?.Components.FirstOrDefault()?.Geometry is Rectangle2D);

		/// <summary>A section of a member (not of a slab reinforced in two directions).</summary>
		public virtual bool TwoWaySlabSection()
		{
			return false;
		}

		/// <summary>Tells the section's listeners which item of the kind (Layer, Stirrup, ...) is now selected, by its id.</summary>
		public void OnChangeActualSelected(string kind, int id)
		{
			this.OnPropertyChanged("OnChangeActualSelected" + kind + " - " + id.ToString(System.Globalization.CultureInfo.InvariantCulture));
		}

		/// <summary>True where a tendon layer holds a tendon.</summary>
		public bool ExistTendon()
		{
			return this.TendonLayers.Any(layer => layer.NumberOfBars > 0);
		}

		/// <summary>
		/// The earliest age at which the concrete has a strength by EN 1992-1-1 3.1.2: fck(t) =
		/// fcm(t) - 8 MPa (5), fcm(t) = βcc(t)·fcm with βcc(t) = exp{s[1 - (28/t)^½]} (6), is above 0
		/// where fcm(t) passes 8 MPa, at t = 28 / (1 - ln(8 MPa / fcm) / s)² days (s of the cement
		/// class, as recommended). A concrete with no such law here gives the 3 days below which
		/// 3.1.2(5) asks for tests.
		/// </summary>
		public double MinTimeFromConcreteStrength
		{
			get
			{
				var concrete = this.SectionConcrete as IMatConcreteEN2004;
				if (concrete == null)
				{
					return Conversions.DaysToSystem(3.0);
				}

				double root = 1.0 - System.Math.Log(8.0e6 / concrete.Fcm) / concrete.GetCementClassCoeff(false);
				return Conversions.DaysToSystem(28.0 / (root * root));
			}
		}

		/// <summary>The concrete of the section: its cross-section's first component's.</summary>
		protected virtual IMaterial SectionConcrete => this.CrossSection?.Components.FirstOrDefault()?.Material;

		public IReinforcedSection Clone()
		{
			return this.CloneTransformed(Matrix.Identity, true);
		}

		/// <summary>A copy turned by the angle (radians) about the origin, with or without its reinforcement.</summary>
		public IReinforcedSection CloneReinfSectionInAngle(double angle, bool withReinforcement)
		{
			var matrix = Matrix.Identity;
			matrix.Rotate(angle * 180.0 / System.Math.PI);
			return this.CloneTransformed(matrix, withReinforcement);
		}

		private ReinfSection CloneTransformed(Matrix matrix, bool withReinforcement)
		{
			ReinfSection copy = this.CreateEmptyCopy();
			copy.Id = this.Id;
			copy.Name = this.Name;
			copy.ShapeType = this.ShapeType;
			foreach (object attribute in this.GetAttributesOfType<object>())
			{
				copy.AddAttribute(attribute);
			}

			if (copy.CrossSection != null && !matrix.IsIdentity)
			{
				foreach (ICssComponent component in copy.CrossSection.Components)
				{
					component.SetGeometry(Transform(component.Geometry, matrix));
				}
			}

			if (withReinforcement)
			{
				this.CopyReinforcementTo(copy, matrix);
			}

			return copy;
		}

		/// <summary>Adds this section's bars, stirrups, looped bars, covers and tendon and duct layers to the copy, moved by the matrix.</summary>
		private void CopyReinforcementTo(ReinfSection copy, Matrix matrix)
		{
			foreach (IReinfBarsGroupBase group in this.LongReinf.Groups)
			{
				// A layer keeps its kind (a slab's layer its bars' distance and angle) and its placing only where the copy is not turned; the bars keep their centres.
				IBarTypePos position = matrix.IsIdentity ? group.TypeInputPosition : null;
				ReinfBarsGroupBase newGroup = group is ReinfBarsGroupUniformTwoWaySlab twoWay
					? new ReinfBarsGroupUniformTwoWaySlab(position, twoWay.Diameter, twoWay.Material, copy, twoWay.Id, twoWay.BarsDistance, twoWay.LayerAngle, twoWay.ReinfLayerAttribute, twoWay.TypeFirstBarEdgeDist, twoWay.FirstBarEdgeDist)
					: group is ReinfBarsGroupUniformSlab slab
					? new ReinfBarsGroupUniformSlab(position, slab.Diameter, slab.Material, copy, slab.Id, slab.BarsDistance, slab.TypeFirstBarEdgeDist, slab.FirstBarEdgeDist)
					: group is ReinfBarsGroupUniform uniform
					? new ReinfBarsGroupUniform(position, uniform.Diameter, uniform.Material, copy, uniform.Id)
					: new ReinfBarsGroupSingle(null, copy) { Id = group.Id, Material = group.Material };
				foreach (IReinfBarBase bar in group.Bars)
				{
					newGroup.Bars.Add(new ReinfBar(bar.Diameter, bar.Material, copy) { Id = bar.Id, CentrePoint = matrix.Transform(bar.CentrePoint), BentUpBar = bar.BentUpBar, BentUpDistance = bar.BentUpDistance, BarInclXZ = bar.BarInclXZ, BarInclYZ = bar.BarInclYZ, ReinforcementType = bar.ReinforcementType, MandrelDiameter = bar.MandrelDiameter });
				}

				copy.LongReinf.Groups.Add(newGroup);
			}

			foreach (IOneStirrup stirrup in this.ShearReinf.Stirrups)
			{
				copy.ShearReinf.Stirrups.Add(new OneStirrup { Observer = copy, Id = stirrup.Id, Diameter = stirrup.Diameter, Distance = stirrup.Distance, BaseDistance = stirrup.BaseDistance, Material = stirrup.Material, ShearCheck = stirrup.ShearCheck, TorsionCheck = stirrup.TorsionCheck, JointCheck = stirrup.JointCheck, Detailing = stirrup.Detailing, InnerDiameterOfMandrel = stirrup.InnerDiameterOfMandrel, Geometry = Transform((stirrup as OneStirrup)?.Geometry, matrix) });
			}

			foreach (IShearLoopedBars looped in this.ShearReinf.LoopedBars)
			{
				copy.ShearReinf.LoopedBars.Add(looped);
			}

			foreach (ICssEdgeCover cover in this.ShearReinf.Covers.Covers)
			{
				copy.ShearReinf.Covers.Covers.Add(new CssEdgeCover(copy, cover.IdCss, cover.IdOpening, cover.IndexEdge, cover.Cover, cover.Type));
			}

			foreach (IReinfBarsGroupBase layer in this.TendonLayers)
			{
				copy.TendonLayers.Add(layer);
			}

			foreach (IReinfBarsGroupBase layer in this.TendonDuctLayers)
			{
				copy.TendonDuctLayers.Add(layer);
			}
		}

		/// <summary>A section of the same kind without reinforcement, over a copy of the cross-section.</summary>
		protected virtual ReinfSection CreateEmptyCopy()
		{
			return new ReinfSection(this.CrossSection?.Clone() as ICrossSection);
		}

		private static IRegion2D Transform(IRegion2D region, Matrix matrix)
		{
			if (region == null)
			{
				return null;
			}

			return new Region2D(Transform(region.Outline, matrix), region.Openings.Select(o => Transform(o, matrix)));
		}

		private static IPolyLine2D Transform(IPolyLine2D polyline, Matrix matrix)
		{
			if (polyline == null)
			{
				return null;
			}

			var copy = new PolyLine2D { StartPoint = matrix.Transform(polyline.StartPoint) };
			foreach (ISegment2D segment in polyline.Segments)
			{
				ISegment2D newSegment = segment.CloneSegment();
				newSegment.EndPoint = matrix.Transform(segment.EndPoint);
				if (newSegment is ICircularArcSegment2D arc)
				{
					arc.Point = matrix.Transform(arc.Point);
				}

				copy.Segments.Add(newSegment);
			}

			return copy;
		}

		public IDimLinesSetting CssDimLineSetting { get; private set; } = new DimLinesSetting();

		public IDimLinesSetting BarDimLineSetting { get; private set; } = new DimLinesSetting();

		public IDimLinesSetting TendonDimLineSetting { get; private set; } = new DimLinesSetting();

		public void DeleteResultsEvent()
		{
			this.OnPropertyChanged(nameof(this.DeleteResultsEvent));
		}

		/// <summary>0: a section of a member is no slab.</summary>
		public virtual double TwoWaySlabThickness()
		{
			return 0.0;
		}

		public bool ExistReinforcement()
		{
			return this.LongReinf.Groups.Any(group => group.NumberOfBars > 0) || this.ShearReinf.Stirrups.Count > 0 || this.ShearReinf.LoopedBars.Count > 0;
		}

		public void DeleteAllReinforcement(bool longReinf, bool stirrups, bool loopedBars)
		{
			this.DeleteAllReinforcement(longReinf, stirrups, loopedBars, false, false, false);
		}

		public void DeleteAllReinforcement(bool longReinf, bool stirrups, bool loopedBars, bool covers, bool tendons, bool ducts)
		{
			if (longReinf)
			{
				this.LongReinf.Groups.Clear();
			}

			if (stirrups)
			{
				this.ShearReinf.Stirrups.Clear();
			}

			if (loopedBars)
			{
				this.ShearReinf.LoopedBars.Clear();
			}

			if (covers)
			{
				this.ShearReinf.Covers.Covers.Clear();
			}

			if (tendons)
			{
				this.TendonLayers.Clear();
			}

			if (ducts)
			{
				this.TendonDuctLayers.Clear();
			}

			this.Modify();
		}

		public void DeleteReinfLayer(int index, ICalculationSetup setup, INonConformityInSection nonConformity)
		{
			this.LongReinf.Groups.RemoveAt(index);
			foreach (IReinfBarsGroupBase group in this.LongReinf.Groups)
			{
				group.UpdateBarsPositions(this, false, setup, nonConformity);
			}

			this.Modify();
		}

		public void DeleteLoopedBarLayer(IShearLoopedBars loopedBars)
		{
			this.ShearReinf.LoopedBars.Remove(loopedBars);
			this.Modify();
		}

		public void DeleteTendonLayer(int index)
		{
			this.TendonLayers.RemoveAt(index);
			this.Modify();
		}

		public void DeleteTendonDuctLayer(int index)
		{
			this.TendonDuctLayers.RemoveAt(index);
			this.Modify();
		}

		/// <summary>A copy with its reinforcement (<see cref="Clone"/>): the bars keep their places, so nothing is laid out anew.</summary>
		public IReinforcedSection CreateCloneReinfSection(ICalculationSetup setup, INonConformityInSection nonConformity = null)
		{
			return this.Clone();
		}

		public bool DeleteOpening(IPolyLine2D opening)
		{
			if (this.CrossSection == null)
			{
				return false;
			}

			foreach (ICssComponent component in this.CrossSection.Components)
			{
				IRegion2D region = component.Geometry;
				if (region != null && region.Openings.Contains(opening))
				{
					component.SetGeometry(new Region2D(region.Outline, region.Openings.Where(o => o != opening)));
					this.Modify();
					return true;
				}
			}

			return false;
		}

		/// <inheritdoc/>
		public void ClearClonedReinfSection()
		{
			// This section keeps no clone of itself: CloneReinfSectionInAngle makes a new one each
			// time, so there is none to forget.
		}

		public void OnChangeCrossSectionData(ICalculationSetup setup, INonConformityInSection nonConformity, bool updateBars, bool updateCovers)
		{
			if (updateBars)
			{
				foreach (IReinfBarsGroupBase group in this.LongReinf.Groups.Concat(this.TendonLayers).Concat(this.TendonDuctLayers))
				{
					group.UpdateBarsPositions(this, false, setup, nonConformity);
				}
			}

			if (updateCovers && this.CrossSection != null)
			{
				// A cover names a component and an edge of its outline; one whose edge is gone goes.
				foreach (ICssEdgeCover cover in this.ShearReinf.Covers.Covers.ToList())
				{
					ICssComponent component = this.CrossSection.Components.FirstOrDefault(c => c.Id == cover.IdCss);
					if (component?.Geometry?.Outline == null || cover.IndexEdge >= component.Geometry.Outline.Segments.Count)
					{
						this.ShearReinf.Covers.Covers.Remove(cover);
					}
				}
			}
		}

		/// <summary>The section keeps no sections generated from it: the calculation makes its own.</summary>
		public void DeleteAllGeneratedReinfSection()
		{
		}

		public IReinforcedSection ExplodeReinfSectionInTaperedZone()
		{
			return this.Clone();
		}

		/// <summary>Deletes the stirrup at the index; where asked, the longitudinal bars are laid out anew in what stirrups are left.</summary>
		public void DeleteStirrup(int index, bool updateBars, ICalculationSetup setup, INonConformityInSection nonConformity)
		{
			this.ShearReinf.Stirrups.RemoveAt(index);
			if (updateBars)
			{
				foreach (IReinfBarsGroupBase group in this.LongReinf.Groups)
				{
					group.UpdateBarsPositions(this, false, setup, nonConformity);
				}
			}

			this.Modify();
		}

		/// <summary>Takes the source section's reinforcement, after deleting this section's own where asked, and lays the bars out in this section.</summary>
		public void CopyReinforcement(ICalculationSetup setup, INonConformityInSection nonConformity, IReinforcedSection source, bool deleteExisting = true)
		{
			if (deleteExisting)
			{
				this.DeleteAllReinforcement(true, true, true, true, true, true);
			}

			(source as ReinfSection)?.CopyReinforcementTo(this, Matrix.Identity);
			foreach (IReinfBarsGroupBase group in this.LongReinf.Groups)
			{
				group.UpdateBarsPositions(this, false, setup, nonConformity);
			}

			this.Modify();
		}

		public void ChangeMaterial(int oldMaterialId, IMaterial material)
		{
			foreach (ICssComponent component in this.CrossSection?.Components ?? Enumerable.Empty<ICssComponent>())
			{
				if (component.Material?.Id == oldMaterialId)
				{
					component.Material = material;
				}
			}

			foreach (IReinfBarsGroupBase group in this.LongReinf.Groups.Concat(this.TendonLayers).Concat(this.TendonDuctLayers))
			{
				if (group.Material?.Id == oldMaterialId)
				{
					group.Material = material;
				}

				foreach (IReinfBarBase bar in group.Bars.Where(b => b.Material?.Id == oldMaterialId))
				{
					bar.Material = material;
				}
			}

			foreach (IOneStirrup stirrup in this.ShearReinf.Stirrups.Where(s => s.Material?.Id == oldMaterialId))
			{
				stirrup.Material = material;
			}

			foreach (IShearLoopedBars looped in this.ShearReinf.LoopedBars.Where(l => l.Material?.Id == oldMaterialId))
			{
				looped.Material = material;
			}

			this.Modify();
		}

		/// <inheritdoc/>
		public void ExplodeStirrupVertexes(int index)
		{
			if (this.ShearReinf.Stirrups[index] is OneStirrup stirrup)
			{
				stirrup.InpVertexes.Clear();
				stirrup.DependedOnLongBars = false;
				this.Modify();
			}
		}
	}
}
