using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using CI.DataModel;
using CI.Geometry2D;

namespace GALVENO.StructModel.Libraries.CrossSection
{
	/// <summary>
	/// A cross-section made of components; its bounds and section properties are worked out from
	/// the components' regions.
	/// </summary>
	[Serializable]
	public class CrossSection : ElementBase, ICrossSection
	{
		private ICrossSectionCharacteristics characteristics;

		public CrossSectionType CrossSectionType { get; set; }

		public CssComponentList Components { get; private set; } = new CssComponentList();

		ICrossSection ICrossSection.CrossSection => this;

		public Rect Bounds
		{
			get
			{
				IPolygon2D polygon = null;
				foreach (ICssComponent component in Components.Where(c => c.Geometry?.Outline != null))
				{
					new PolyLine2DDiscretizator { Angle = 1.0 }.Discretize(component.Geometry.Outline, ref polygon, null);
				}

				if (polygon == null || polygon.Count == 0)
				{
					return Rect.Empty;
				}

				return new Rect(new Point(polygon.Min(p => p.X), polygon.Min(p => p.Y)), new Point(polygon.Max(p => p.X), polygon.Max(p => p.Y)));
			}
		}

		public IList<ICssJoint> Joints { get; private set; } = new List<ICssJoint>();

		private CssCuts cuts;

		/// <summary>The cuts; a cut's selection is raised as the section's "OnChangeActualSelectedCut - index".</summary>
		public CssCuts Cuts => this.cuts ?? (this.cuts = new CssCuts(this.OnPropertyChanged));

		public IList<Fibres.ICssFibre> Fibres { get; set; }

		public ICrossSectionCharacteristics CssCharact
		{
			get
			{
				if (characteristics == null || RecalcCharacteristic)
				{
					characteristics = new CssCharacteristics(Components.Select(c => c.Geometry));
					RecalcCharacteristic = false;
				}

				return characteristics;
			}

			set
			{
				characteristics = value;
				RecalcCharacteristic = false;
			}
		}

		public string MPRLName { get; set; }

		public Guid MprlTableID { get; set; }

		public bool RecalcCharacteristic { get; set; }

		/// <summary>Raises "OnChangeActualSelectedJoint - id", which the section's observers read back.</summary>
		public void ActualSelectedJointEvent(int id)
		{
			OnPropertyChanged("OnChangeActualSelectedJoint - " + id.ToString(System.Globalization.CultureInfo.InvariantCulture));
		}

		/// <summary>Raises "OnChangeActualSelectedComponent - component,opening", which the section's observers read back.</summary>
		public void ActualSelectedComponentEvent(int component, int opening)
		{
			OnPropertyChanged("OnChangeActualSelectedComponent - " + component.ToString(System.Globalization.CultureInfo.InvariantCulture) + "," + opening.ToString(System.Globalization.CultureInfo.InvariantCulture));
		}

		/// <summary>A copy with copies of the components.</summary>
		public override object Clone()
		{
			var copy = (CrossSection)base.Clone();
			copy.Components = new CssComponentList();
			foreach (ICssComponent component in Components)
			{
				copy.Components.Add((ICssComponent)component.Clone());
			}

			copy.Joints = new List<ICssJoint>(Joints);
			copy.cuts = this.cuts?.Clone(copy.OnPropertyChanged);
			copy.Fibres = Fibres == null ? null : new List<Fibres.ICssFibre>(Fibres);
			copy.characteristics = null;
			return copy;
		}
		public bool RecalculateJoints { get; set; }
	}
}
