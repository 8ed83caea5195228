using System.Linq;
using CI.Common.CheckMember;
using CI.Geometry3D;
using GALVENO.StructModel.Structure;
using StructuralModelTools;
using Xunit;

namespace Tests
{
	public class DesignMemberToolTests
	{
		private static DesignMember Make(int id, double x1, double x2, double y = 0)
		{
			var member = new Member1D { Geometry = new PolyLine3D(new ISegment3D[] { new LineSegment3D(new Point3D(x1, y, 0), new Point3D(x2, y, 0)) }) };
			var dm = new DesignMember { Id = id };
			dm.AddMember(member, null);
			return dm;
		}

		// A member drawn the other way (4 to 3) from the chain's end is not merged.
		[Fact]
		public void MergeFollowsTheStraightChainAndPointFindsItsMembers()
		{
			DesignMember a = Make(1, 0, 1), b = Make(2, 1, 2), c = Make(3, 2, 3), side = Make(4, 1, 2, 1), back = Make(5, 4, 3);
			var chain = DesignMemberTool.GetDesignMembersPossibleToMerge(b, new IDesignMember[] { c, side, back, a, b }).ToList();
			Assert.Equal(new[] { 1, 2, 3 }, chain.Select(m => m.Id));
			var related = DesignMemberTool.GetMembersRelatedWithPoint(new Point3D(2, 0, 0), new IDesignMember[] { a, b, c, side });
			Assert.Equal(new[] { 2, 3 }, related.Select(m => m.Id));
		}
	}
}
