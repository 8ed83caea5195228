using System;
using CI.DataModel;

namespace GALVENO.Services.MemberData.Concrete
{
	/// <summary>
	/// The column data of one span of a concrete member: how its effective length is given and the
	/// buckling lengths from the FE model (NaN where there are none).
	/// </summary>
	[Serializable]
	public class ColumnData : PersistentBase, IColumnData
	{
		private bool femLenghtFromFlexibleSupport;
		private InputValue effectiveLength = InputValue.Calculated;
		private double feml0Y = double.NaN;
		private double feml0Z = double.NaN;
		private SupportType supportTopY = SupportType.Hinge;
		private SupportType supportTopZ = SupportType.Hinge;
		private SupportType supportBottomY = SupportType.Hinge;
		private SupportType supportBottomZ = SupportType.Hinge;

		public bool FEMLenghtFromFlexibleSupport
		{
			get { return femLenghtFromFlexibleSupport; }
			set { femLenghtFromFlexibleSupport = value; NotifyPropertyChanged(nameof(FEMLenghtFromFlexibleSupport)); }
		}

		public InputValue EffectiveLength
		{
			get { return effectiveLength; }
			set { effectiveLength = value; NotifyPropertyChanged(nameof(EffectiveLength)); }
		}

		public double FEML0Y
		{
			get { return feml0Y; }
			set { feml0Y = value; NotifyPropertyChanged(nameof(FEML0Y)); }
		}

		public double FEML0Z
		{
			get { return feml0Z; }
			set { feml0Z = value; NotifyPropertyChanged(nameof(FEML0Z)); }
		}

		/// <summary>Gets or sets how the top of the column is held in y.</summary>
		public SupportType SupportTopY
		{
			get { return supportTopY; }
			set { supportTopY = value; NotifyPropertyChanged(nameof(SupportTopY)); }
		}

		/// <summary>Gets or sets how the top of the column is held in z.</summary>
		public SupportType SupportTopZ
		{
			get { return supportTopZ; }
			set { supportTopZ = value; NotifyPropertyChanged(nameof(SupportTopZ)); }
		}

		/// <summary>Gets or sets how the bottom of the column is held in y.</summary>
		public SupportType SupportBottomY
		{
			get { return supportBottomY; }
			set { supportBottomY = value; NotifyPropertyChanged(nameof(SupportBottomY)); }
		}

		/// <summary>Gets or sets how the bottom of the column is held in z.</summary>
		public SupportType SupportBottomZ
		{
			get { return supportBottomZ; }
			set { supportBottomZ = value; NotifyPropertyChanged(nameof(SupportBottomZ)); }
		}
	}
}
