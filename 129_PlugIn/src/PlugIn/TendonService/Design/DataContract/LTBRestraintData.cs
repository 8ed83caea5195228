namespace PlugIn.TendonService.Design.DataContract
{
	using System.Runtime.Serialization;

	/// <summary>
	/// One lateral-torsional buckling restraint of a member: where it begins and ends as
	/// fractions of the member's length, whether it repeats or is spread along the member, its
	/// kind and the flange it holds. LTBRestraintWrapper edits it.
	/// </summary>
	[DataContract]
	public class LTBRestraintData
	{
		public LTBRestraintData()
		{
		}

		[DataMember]
		public int ID { get; set; }

		[DataMember]
		public int MemberID { get; set; }

		[DataMember]
		public double MemberLength { get; set; }

		/// <summary>
		/// The length of the member the restraint stands on, as the editor gives it to a new
		/// restraint (its copies take it through Initialize as MemberLength): the same value.
		/// </summary>
		public double LTBL { get => MemberLength; set => MemberLength = value; }

		[DataMember]
		public double BeginPointRelPosition { get; set; }

		[DataMember]
		public double EndPointRelPosition { get; set; }

		[DataMember]
		public double Distance { get; set; }

		[DataMember]
		public int RepeatN { get; set; }

		[DataMember]
		public bool IsRepeated { get; set; }

		[DataMember]
		public bool IsDistributed { get; set; }

		[DataMember]
		public bool IsEquallyspaced { get; set; }

		[DataMember]
		public LTBRestraintType RestraintType { get; set; }

		[DataMember]
		public LTBRestraintOrientation RestraintOrientation { get; set; }

		/// <summary>
		/// A single point restraint at the member's start, holding both flanges; its range may
		/// reach the member's end.
		/// </summary>
		public void InitializePointRestraint()
		{
			Initialize(LTBRestraintType.PointRestraint);
		}

		/// <summary>
		/// A line restraint over the whole member, holding both flanges.
		/// </summary>
		public void InitializeLineRestraint()
		{
			Initialize(LTBRestraintType.LineRestraint);
		}

		private void Initialize(LTBRestraintType type)
		{
			RestraintType = type;
			RestraintOrientation = LTBRestraintOrientation.Both;
			BeginPointRelPosition = 0.0;
			EndPointRelPosition = 1.0;
			Distance = 0.0;
			RepeatN = 1;
			IsRepeated = false;
			IsDistributed = false;
			IsEquallyspaced = false;
		}
	}
}
