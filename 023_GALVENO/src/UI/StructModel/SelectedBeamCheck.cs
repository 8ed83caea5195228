/*
 * Wraps a beam and its check results. The check value falls back to 0 when there are no results.
 * The cross-section is read from the beam's first element and written to both ends of every
 * element. Writes happen only while all element ends share one section Id.
 */
using CI.Common;
using GALVENO.StructModel;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Structure;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CI.DataModel;

namespace GALVENO.UI.StructModel
{
	public class SelectedBeamCheck : ElementBase, ISelectedBeamCheck
	{
		public SelectedBeamCheck()
		{
		}

		#region Properties

		public IModelItem Beam { get; set; }

		public double CheckValue
		{
			get { return this.Results != null ? this.Results.CheckValue : 0; }
		}

		public ICrossSection CrossSection
		{
			get
			{
				// Beam must be an IMember1D with at least one element, because First throws on an
				// empty list.
				IElement1D e1d = (this.Beam as IMember1D).Elements1D.First();

				if (e1d.CrossSectionBegin == null)
				{
					return null;
				}

				return e1d.CrossSectionBegin;
			}
			set
			{
				// Non-uniform members are left untouched and no notification is raised.
				if (!this.IsUniform)
				{
					return;
				}

				IMember1D member = this.Beam as IMember1D;

				bool flag = false;
				foreach (IElement1D element1D in member.Elements1D)
				{
					if (element1D.CrossSectionBegin != value)
					{
						element1D.CrossSectionBegin = value;
						flag = true;
					}
					if (element1D.CrossSectionEnd != value)
					{
						element1D.CrossSectionEnd = value;
						flag = true;
					}
					(element1D as ElementBase).NotifyAllChanges();
				}
				// The member is notified only when some element end actually changed, but this
				// object always announces CrossSection.
				if (flag)
				{
					(member as ElementBase).NotifyAllChanges();
					(member as ElementBase).NotifyPropertyChanged("CrossSection");
				}
				base.NotifyPropertyChanged("CrossSection");
			}
		}

		public IEnumerable<Type> CssMaterialFilter
		{
			get { return new List<Type> {typeof(IMatSteel)}; }
		}

		public GALVENO.Results.Checks.IResultCheckBase Results { get; set; }

		public bool IsUniform
		{
			get
			{
				IMember1D member = this.Beam as IMember1D;
				// -9999 marks that no Id has been taken yet. The first element's begin Id, which
				// may be null, becomes the reference that every begin and end Id must equal. An
				// empty element list counts as uniform.
				int? id1 = -9999;
                foreach (IElement1D elements1D in member.Elements1D)
				{
					if (id1 == -9999)
					{
						id1 = elements1D.CrossSectionBegin?.Id;
					}
					if (elements1D.CrossSectionBegin?.Id != id1)
					{
						return false;
					}
					if (elements1D.CrossSectionEnd?.Id != id1)
					{
						return false;
					}
				}
				return true;
			}
		}

		#endregion Properties

	}
}
