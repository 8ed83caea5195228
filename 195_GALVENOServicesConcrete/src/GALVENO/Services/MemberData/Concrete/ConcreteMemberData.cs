using System;
using System.Collections.Generic;
using GALVENO.Services.Concrete;
using GALVENO.StructModel.Structure;

namespace GALVENO.Services.MemberData.Concrete
{
	/// <summary>
	/// The concrete data of a checked member.
	/// </summary>
	[Serializable]
	public class ConcreteMemberData : CI.DataModel.PersistentBase, IConcreteMemberData
	{
		public MemberType MemberType { get; set; }

		/// <summary>Gets or sets the relative humidity of the surroundings, as a fraction (0.5 indoors; the reports show it in percent).</summary>
		public double RelativeHumidity { get; set; } = 0.5;

		private TwoWaySlabType twoWaySlabType;

		/// <summary>Gets or sets how a slab carries its load; the calculation setup's view reads it as the setup's <see cref="MemberDataCalculationSetup.ActualTwoWaySlabType"/>.</summary>
		public TwoWaySlabType TwoWaySlabType
		{
			get { return twoWaySlabType; }
			set
			{
				twoWaySlabType = value;
				CalculationSetup.ActualTwoWaySlabType = value;
			}
		}

		public IList<ITimeAxis> TimeAxisList { get; } = new List<ITimeAxis>();

		/// <summary>Gets the calculation setup of the member (the one setup it keeps).</summary>
		public MemberDataCalculationSetup CalculationSetup { get; private set; } = new MemberDataCalculationSetup();

		public IMemberDataCalculationSetup GetCalculationSetup()
		{
			return CalculationSetup;
		}

		/// <summary>A copy of the member data with a calculation setup of its own, so that an editor's changes to the copy leave this one as it is.</summary>
		public override object Clone()
		{
			var copy = (ConcreteMemberData)base.Clone();
			copy.CalculationSetup = (MemberDataCalculationSetup)this.CalculationSetup.Clone();
			return copy;
		}

		public ITimeAxis GetTimeAxis(int index)
		{
			return index >= 0 && index < TimeAxisList.Count ? TimeAxisList[index] : null;
		}

		/// <summary>Gets the beam data of the spans (none in a member data of no code).</summary>
		protected virtual System.Collections.IList BeamItems
		{
			get { return null; }
		}

		/// <summary>Gets the column data of the spans (none in a member data of no code).</summary>
		protected virtual System.Collections.IList ColumnItems
		{
			get { return null; }
		}

		public IColumnData GetColumnData(int spanIndex)
		{
			var columns = ColumnItems;
			return columns != null && spanIndex >= 0 && spanIndex < columns.Count ? columns[spanIndex] as IColumnData : null;
		}

		public object GetBeamData(int spanIndex, bool copy)
		{
			var beams = BeamItems;
			if (beams == null || spanIndex < 0 || spanIndex >= beams.Count)
			{
				return null;
			}

			var beam = beams[spanIndex];
			return copy && beam is ICloneable cloneable ? cloneable.Clone() : beam;
		}
	}
}
