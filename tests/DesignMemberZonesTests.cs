using System;
using System.Linq;
using CI.Common.CheckMember;
using CI.Geometry3D;
using GALVENO.Services.Common;
using GALVENO.Services.Setup.Concrete.Ec2;
using GALVENO.StructModel.Structure;
using SyneLin.Services.Concrete.ServiceOne;
using Xunit;

namespace Tests
{
	public class DesignMemberZonesTests
	{
		// A straight member along x of elements of the given lengths, in a design member, in the
		// compound member that the concrete service cuts into zones of constant stiffness.
		private static CompoundCheckMember1D Member(params double[] elementLengths)
		{
			var member = new Member1D { Geometry = new PolyLine3D() };
			double x = 0;
			foreach (double length in elementLengths)
			{
				var segment = new LineSegment3D(new Point3D(x, 0, 0), new Point3D(x + length, 0, 0));
				member.Geometry.Add(segment);
				member.Elements1D.Add(new Element1D { Segment = segment });
				x += length;
			}

			var designMember = new DesignMember();
			designMember.AddMember(member, null);
			var compound = new CompoundCheckMember1D(null);
			compound.AddDesignMember(designMember, null);
			return compound;
		}

		// By hand: 2 m + 3 m, the setup's 10 parts and 1 m at most give zones of 0.5 m; the joint
		// at 0.4 stays, 0-0.4 is cut into 4 and 0.4-1 into 6: every tenth of the member. Over 8 m +
		// 12 m the 10 parts would be 2 m long: the setup's 1 m cuts it into 20, every twentieth.
		[Fact]
		public void DesignMemberIsCutIntoZonesOfConstantStiffness()
		{
			var setup = new ConcSetupEc2();
			var positions = CalculationsDmHelper.GetZonesPositions(setup, Member(2.0, 3.0));

			Assert.Equal(Enumerable.Range(0, 11).Select(i => i / 10.0), positions, new Tolerance());
			Assert.Equal(Enumerable.Range(0, 21).Select(i => i / 20.0), CalculationsDmHelper.GetZonesPositions(setup, Member(8.0, 12.0)), new Tolerance());
		}

		// A member of no length can't be cut: the service says so instead of dividing by zero.
		[Fact]
		public void MemberOfNoLengthHasNoZones()
		{
			Assert.Throws<CalcServiceException>(() => CalculationsDmHelper.GetZonesPositions(new ConcSetupEc2(), Member(0.0)));
		}

		private class Tolerance : System.Collections.Generic.IEqualityComparer<double>
		{
			public bool Equals(double a, double b) => Math.Abs(a - b) < 1e-9;

			public int GetHashCode(double value) => 0;
		}
	}
}
