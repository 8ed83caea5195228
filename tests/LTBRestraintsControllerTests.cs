using CI.DataModel;
using CI.Geometry3D;
using GALVENO.StructModel;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Services.ServiceOne.LTBRestraints.Controller;
using GALVENO.UI.Services.ServiceOne.LTBRestraints.NewEditVM;
using Unity;
using Xunit;

namespace Tests
{
	public class LTBRestraintsControllerTests
	{
		// The steel check's restraint grid: the member's point and line restraints are listed as editors,
		// the point's place measured along the member; a restraint chosen by its model selects its editor,
		// and the lock disables editing while copying stays open.
		[Fact]
		public void MemberRestraintsAreListedAndSelected()
		{
			var model = new StructuralModel();
			var factory = new StructureItemFactory(model.ContainerStorage);
			var member = (Member1D)factory.CreateMember1D();
			member.Geometry = new PolyLine3D(new ISegment3D[] { new LineSegment3D(new Point3D(0, 0, 0), new Point3D(8, 0, 0)) });
			IPointOnLine place = new GeomItemFactory3D(null).CreatePointOnLine();
			place.PolyLine = member.Geometry;
			place.Position = 0.25;
			ILTBRestraintPoint point = factory.CreateLTBRestraintPoint(place);
			member.AddAttribute(point);
			member.AddAttribute(factory.CreateLTBRestraintLine(member.Geometry));

			var controller = new LTBRestraintsController(model, new UnityContainer());
			controller.SelectedMember = member;
			Assert.Equal(2.0, Assert.Single(controller.LTBPointsList).FromBegAbs, 9);
			Assert.Equal(8.0, Assert.Single(controller.LTBLinesList).X2EndAbs, 9);

			controller.SelectedLTBRestraint = point;
			Assert.Same(controller.LTBPointsList[0], controller.SelectedLTBRestraintVM);
			Assert.True(controller.EditSelectedLTBRestraint.CanExecute(null));
			controller.CommandLock = true;
			Assert.False(controller.DeleteSelectedLTBRestraint.CanExecute(null));
			Assert.True(controller.CopySelectedLTBRestraint.CanExecute(null));
		}
	}
}
