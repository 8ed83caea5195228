using System;
using System.Collections.Generic;
using System.Windows;
using CI.DataModel;

namespace GALVENO.StructModel.Libraries.CrossSection
{
	/// <summary>
	/// A cross-section of the project's library: its type and the components (a region of one
	/// material each) that it is made of.
	/// </summary>
	public interface ICrossSection : IModelItem, ICloneable
	{
		CrossSectionType CrossSectionType { get; set; }

		/// <summary>The section itself, under the name that 020's OpenProjectAction reaches an element's section by.</summary>
		ICrossSection CrossSection { get; }

		/// <summary>The components, in the order they were added.</summary>
		CssComponentList Components { get; }

		/// <summary>The section's fibres (points where stresses are looked at); null when none are made.</summary>
		IList<GALVENO.StructModel.Libraries.CrossSection.Fibres.ICssFibre> Fibres { get; set; }

		/// <summary>The rectangle that holds every component's outline.</summary>
		Rect Bounds { get; }

		/// <summary>The joints between components cast at different times.</summary>
		IList<ICssJoint> Joints { get; }

		/// <summary>The cuts through the section, in the order they were made.</summary>
		CssCuts Cuts { get; }

		/// <summary>The section properties, worked out again from the components when <see cref="RecalcCharacteristic"/> is set; set, they stand until then.</summary>
		ICrossSectionCharacteristics CssCharact { get; set; }

		/// <summary>The name of the library (MPRL) entry the section was made from; null for a section of its own.</summary>
		string MPRLName { get; set; }

		/// <summary>The library table that entry stands in; empty for a section of its own.</summary>
		Guid MprlTableID { get; set; }

		/// <summary>Set it to have the section properties worked out again on the next read.</summary>
		bool RecalcCharacteristic { get; set; }

		/// <summary>Tells the section's listeners that the joint with this id is now the selected one.</summary>
		void ActualSelectedJointEvent(int id);

		/// <summary>Tells the section's listeners which component (and which of its openings, -1 for none) is now selected.</summary>
		void ActualSelectedComponentEvent(int component, int opening);
		/// <summary>Gets or sets a value indicating whether the joints are to be found again from the components.</summary>
		bool RecalculateJoints { get; set; }
	}
}
