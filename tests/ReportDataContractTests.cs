using System.IO;
using System.Runtime.Serialization;
using FrameModeler.DataProviderService.Data;
using SyneLin.Common.PlugIn;
using SyneLin.Services.DataProvider.Results.Report;
using Xunit;

namespace Tests
{
    // 068's redistribution report requests travel as data contracts over their common base.
    public class ReportDataContractTests
    {
        [Fact]
        public void RedistributionReportRequestCrossesTheWire()
        {
            var sent = new InternalForcesRedistrReportData
            {
                Member = new ModelItemIdentifier { ContainerType = "DesignMember", Id = 7 },
                ResultClassId = 3,
                SelectedConstructionStage = 2,
                TypeExtreme = TypeExtreme.Member,
            };
            var serializer = new DataContractSerializer(typeof(ReportDataCommon), new[] { typeof(InternalForcesRedistrReportData) });
            var stream = new MemoryStream();
            serializer.WriteObject(stream, sent);
            stream.Position = 0;

            var got = Assert.IsType<InternalForcesRedistrReportData>(serializer.ReadObject(stream));
            Assert.Equal(sent.Member, got.Member);
            Assert.Equal(3, got.ResultClassId);
            Assert.Equal(2, got.SelectedConstructionStage);
        }
    }
}
