using System.IO;
using System.Runtime.Serialization;
using CssModeler.Data;
using CssModeler.PlugIn;
using SyneLin.Common;
using SyneLin.WsBase;
using Unity;
using Xunit;

namespace Tests
{
	public class ConnReportTests
	{
		static CssDataContract SaveAndRead(CssDataContract data)
		{
			var serializer = new DataContractSerializer(typeof(CssDataContract));
			using (var stream = new MemoryStream())
			{
				serializer.WriteObject(stream, data);
				stream.Position = 0;
				return (CssDataContract)serializer.ReadObject(stream);
			}
		}

		// A new cross-section project reports every chapter; a chapter turned off through the
		// report setup's wrapper stays off once the project is saved and read back, and the
		// extremes option is offered only while the stress checks are reported.
		[Fact]
		public void ReportSetupIsSavedAndRead()
		{
			CssDataContract data = CssDataContract.CreateDefault();
			Assert.True(data.ReportSetup.StressChecksExtremes);
			var setup = new ReportSetupWr(new UnityContainer());
			setup.SetDataAndParents(data.ReportSetup, 1, null, false);
			Assert.True(setup.IsEnableExtremes);

			setup.StressChecks = false;
			setup.CssPicture = false;
			Assert.False(setup.IsEnableExtremes);

			CssDataContract read = SaveAndRead(data);
			Assert.False(read.ReportSetup.StressChecks);
			Assert.False(read.ReportSetup.CssPicture);
			Assert.True(read.ReportSetup.StressChecksExtremes);
			Assert.False(read.NewVersionUpdate());
			Assert.Equal(1, read.InternalForces[1].MatrixId);
			Assert.Equal(new[] { 1 }, read.Matrixes[1].InternalForcesIds);
		}

		// A load matrix's view model lists the force sets of its own matrix: a force set added for
		// another matrix shows only in that matrix's list.
		[Fact]
		public void MatrixListsOnlyItsOwnForces()
		{
			CssDataContract data = CssDataContract.CreateDefault();
			data.Matrixes.Add(2, new MatrixData { Id = 2, Name = "SLS", Type = TypeDesign.SLSchar });
			var container = new UnityContainer();
			var forces = new DiWrapperDictionary<InternalForces, InternalForcesWr>(container, data.InternalForces, DataType.InternalForces.ToString(), true);
			var matrixes = new DiWrapperDictionary<MatrixData, MatrixDataWr>(container, data.Matrixes, "Matrixes", true);
			var list = new DiViewModelList<MatrixDataVM>(container, matrixes, null);
			MatrixDataVM uls = list.Find(1), sls = list.Find(2);
			Assert.Single(uls.InternalForces.Items);
			Assert.Empty(sls.InternalForces.Items);

			var added = new InternalForcesWr(container);
			added.SetDataAndParents(new InternalForces { MatrixId = 2, Name = "F2" }, 0, null, false);
			forces.Add(added, null);

			Assert.Single(uls.InternalForces.Items);
			Assert.Equal("F2", Assert.Single(sls.InternalForces.Items).Name);
		}

		// A force set taken out of the checks stays out when it is copied.
		[Fact]
		public void CopiedForceSetKeepsItsCheck()
		{
			CssDataContract data = CssDataContract.CreateDefault();
			var forces = new DiWrapperDictionary<InternalForces, InternalForcesWr>(new UnityContainer(), data.InternalForces, DataType.InternalForces.ToString(), true);
			InternalForcesWr source = forces.GetData(1);
			source.Check = false;

			int copy = forces.AddCopy(source);
			Assert.False(data.InternalForces[copy].Check);
		}
	}
}
