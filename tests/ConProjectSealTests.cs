using System.Collections.Generic;
using ConModeler.ConnectionPlugIn;
using ConModeler.Data;
using ConModeler.Tools;
using SyneLin.WsLibCssService;
using Xunit;

namespace Tests
{
	// 143's ISTools seals a connection project: a token and a hash over the beams and operations,
	// and the student flag that the licence sets in the shared data (key 1030).
	[Collection("DE licence data")]
	public class ConProjectSealTests
	{
		static ConDataContract Project()
		{
			var data = ConDataContract.CreateDefault(CodeType.EC);
			var con = ConnData.Default;
			con.Beams[1] = new BeamData { Id = 1, Name = "B1", IsBearing = true };
			con.OpCommands[1] = new OpCommandData { Name = "EP1" };
			data.Connections[1] = con;
			return data;
		}

		static void WithStudentLicence(uint value, System.Action body)
		{
			var shared = CI.Common.DE.Instance.Data;
			bool had = shared.TryGetValue(1030, out object before);
			if (value == 0) shared.Remove(1030); else shared[1030] = value;
			try { body(); }
			finally
			{
				if (had) shared[1030] = before; else shared.Remove(1030);
			}
		}

		[Fact]
		public void StudentLicenceMarksTheSealedProject()
		{
			WithStudentLicence(1u, () =>
			{
				var data = Project();
				ISTools.UpdateISInfo(data);

				Assert.True(data.IsStudent);
				Assert.Equal(200, data.Token.Length);
				string token = data.Token;
				ISTools.CheckISInfo(data);
				Assert.Equal(token, data.Token);
			});
		}

		// A project edited outside the program (a beam renamed after sealing) fails the check:
		// it is sealed anew and the running version is added to its history.
		[Fact]
		public void EditedProjectIsResealed()
		{
			WithStudentLicence(0u, () =>
			{
				var data = Project();
				ISTools.UpdateISInfo(data);
				string token = data.Token, seal = data.SecurityString;

				data.Connections[1].Beams[1].Name = "B2";
				ISTools.CheckISInfo(data);

				Assert.False(data.IsStudent);
				Assert.NotEqual(token, data.Token);
				Assert.NotEqual(seal, data.SecurityString);
				Assert.Single(data.UsersHistory);
			});
		}
	}
}
