using CI.Geometry3D;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Services.ServiceOne.LTBRestraints.NewEditVM;
using Xunit;

namespace Tests
{
	public class LTBRestraintEditorTests
	{
		// The LTB controller edits a restraint through a shallow copy of its editor and writes the fields
		// back on OK: the copy moves its own point, so the member's restraint keeps its place until then.
		[Fact]
		public void PointRestraintIsEditedOnACopy()
		{
			var member = new Member1D { Geometry = new PolyLine3D(new ISegment3D[] { new LineSegment3D(new Point3D(0, 0, 0), new Point3D(6, 0, 0)) }) };
			IPointOnLine point = new GeomItemFactory3D(null).CreatePointOnLine();
			point.PolyLine = member.Geometry;
			point.Position = 0.5;
			var editor = new LTBRestraintPointNewEditVM(new StructureItemFactory(null).CreateLTBRestraintPoint(point), member);
			Assert.Equal(3.0, editor.FromBegAbs, 9);

			var copy = (LTBRestraintPointNewEditVM)editor.GetShallowCopy();
			copy.FromBegAbs = 1.5;
			copy.RestraintOrientation = LTBRestraintOrientation.Bottom;
			Assert.Equal(3.0, editor.FromBegAbs, 9);
			Assert.Equal(LTBRestraintOrientation.Top, editor.RestraintOrientation);

			editor.FromBegAbs = copy.FromBegAbs;
			Assert.Equal(0.25, editor.Model.Point.RelativePositionFromStart, 9);
		}

		// The steel member data editor works on a copy of the data (its handler's, its own shallow
		// copy): moving the copy's check range leaves the member's data as it is.
		[Fact]
		public void SteelMemberDataIsEditedOnACopy()
		{
			var member = new Member1D { Geometry = new PolyLine3D(new ISegment3D[] { new LineSegment3D(new Point3D(0, 0, 0), new Point3D(6, 0, 0)) }) };
			var editor = new GALVENO.UI.StructModel.SteelMemberDataNewEditVM(new StructureItemFactory(null).CreateSteelMemberData(member), member);

			var copy = (GALVENO.UI.StructModel.SteelMemberDataNewEditVM)editor.GetShallowCopy();
			copy.X2EndRel = 0.25;

			Assert.Equal(4.5, copy.X2AbsFromBeg, 9);
			Assert.Equal(6.0, editor.X2AbsFromBeg, 9);
		}

		// The check range's end is measured back from the member's end: a negative one, past the
		// end, is refused, relative or absolute, and the range still ends at 6 m.
		[Fact]
		public void SteelMemberDataRefusesAnEndPastTheMember()
		{
			var member = new Member1D { Geometry = new PolyLine3D(new ISegment3D[] { new LineSegment3D(new Point3D(0, 0, 0), new Point3D(6, 0, 0)) }) };
			var editor = new GALVENO.UI.StructModel.SteelMemberDataNewEditVM(new StructureItemFactory(null).CreateSteelMemberData(member), member);

			editor.X2EndRel = -0.25;
			editor.X2EndAbs = -1.5;

			Assert.Equal(6.0, editor.X2AbsFromBeg, 9);
		}

		// A new member data checks the whole member: its editor shows the end 0 back from the member's
		// end, and a beginning moved 1.5 m along a 6 m member is taken (the range 1.5 to 6 m).
		[Fact]
		public void NewSteelMemberDataTakesAMovedBeginning()
		{
			var member = new Member1D { Geometry = new PolyLine3D(new ISegment3D[] { new LineSegment3D(new Point3D(0, 0, 0), new Point3D(6, 0, 0)) }) };
			var editor = new GALVENO.UI.StructModel.SteelMemberDataNewEditVM(new StructureItemFactory(null).CreateSteelMemberData(member), member);
			Assert.Equal(0.0, editor.X2EndRel, 9);

			editor.X1BegAbs = 1.5;

			Assert.Equal(1.5, editor.Model.CheckFieldBegin.AbsolutePositionFromStart, 9);
			Assert.Equal(6.0, editor.X2AbsFromBeg, 9);
		}
	}
}
