using PZ = PrideZa.PlugInUtils.PropertiesInternalizer;
using CI.Geometry;
using System;
using System.Runtime.Serialization;
using SyneLin.WsLibCssService;
using SyneLin.Common;


namespace ConModeler.ConnectionPlugIn
{
	[DataContract]
	public class WeldDataCmdProp
	{
		public WeldDataCmdProp()
		{
			// Since the enum is Flags, values can be combined; the default here is the single
			// DoubleFillet flag.
			WeldType = WeldTypeCode.DoubleFillet;
			// Size is in millimetres.
			Size = 0; //mm
			Material = null;
		}

		[DataMember]
		public WeldTypeCode WeldType { get; set; }

		[DataMember]
		public SyneLin.WsLibCssService.MaterialMprlData Material { get; set; }

		[DataMember]
		public double Size { get; set; }

		[Flags]
		public enum WeldTypeCode
		{
			/// <summary>
			/// Zero means no flag is set. Every other member is a distinct power of two, so the
			/// members can be combined with bitwise OR.
			/// </summary>
			NotSpecified = 0,
			Fillet = 1,
			DoubleFillet = 2,
			Bevel = 4,
			Square = 8,
			Plug = 16,
			LengthAtHaunch = 32,
			FilletRear = 64,
			Contact = 128,

			// Values that files of another version name (ApplyParametersCommand, WeldDataPropertyVMBase): appended, so stored numbers keep theirs.
			ButtWefOpt = 0x100,
			ButtWefPartialOpt = 0x200,
			ButtWefTotalOpt = 0x400,
			Discontinued = 0x800,
			DoubleFilletFix = 0x1000,

			// Values that files of another version name (WeldSubLibCmd): appended, so stored numbers keep theirs.
			NoWeld = 0x2000,
			NoNe = 0x4000,
			SkewedGeometry = 0x8000,

			// Values that files of another version name (library commands): appended, so stored numbers keep theirs.
			Butt = 0x10000,
			Continuous = 0x20000,
			FilletTwoSides = 0x40000,
			Fillet_Butt = 0x80000,
			YesNoGap = 0x100000,
			MemberWeb = 0x200000,
			CornerFillet = 0x400000,
			TongueWeld = 0x800000,
			BothSides = 0x1000000
		};

	}
}
