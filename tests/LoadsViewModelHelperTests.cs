using System.Collections.Generic;
using CI.Common.CheckMember;
using CI.DataModel;
using CI.Geometry3D;
using GALVENO.StructModel.Structure;
using PrideZa.SMember.ViewModels.Structure;
using Xunit;

namespace Tests
{
	public class LoadsViewModelHelperTests
	{
		private static DesignMemberInSubStructure Member(int id, IPolyLine3D axis, IPolyLine3D evaluation)
		{
			var designMember = new DesignMember { Id = id };
			designMember.Members.Add(new Member1D { Geometry = axis });
			return new DesignMemberInSubStructure { DesignMember = designMember, EvaluationModel = evaluation };
		}

		[Fact]
		public void LoadLineFindsItsMemberByEvaluationLineOrElseByAxis()
		{
			var evaluated = new PolyLine3D();
			var axis = new PolyLine3D();
			var members = new List<IDesignMemberInSubStructure>
			{
				Member(1, axis, evaluated), // its axis matches, but it has an evaluation line, so only that counts
				Member(2, axis, null),
				Member(3, axis, null),
			};

			Assert.Equal(2, LoadsViewModelHelper.GetMember(axis, members).Id);
			Assert.Equal(1, LoadsViewModelHelper.GetMember(evaluated, members).Id);
			Assert.Null(LoadsViewModelHelper.GetMember(new PolyLine3D(), members));
		}
	}
}
