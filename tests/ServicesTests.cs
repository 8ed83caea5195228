using GALVENO.Analysis;
using GALVENO.ConcServicePresentation.Protocol;
using Xunit;

namespace Tests
{
	public class ServicesTests
	{
		private class SectionResult
		{
			public ReinfSectModelType ModelType { get; set; }

			public ReinfSectModelType ModelTypeIni { get; set; }
		}

		// The concrete check's report draws each picture with the section model that the result
		// holds in the property the picture setting names; a name the result has no property for
		// gives Error.
		[Fact]
		public void ReportReadsTheSectionModelTypeThePictureSettingNames()
		{
			var result = new SectionResult { ModelType = ReinfSectModelType.SLSFrequent, ModelTypeIni = ReinfSectModelType.ULS };

			Assert.Equal(ReinfSectModelType.SLSFrequent, ProtocolBuilderTools.GetModelTypeFromProperty(result, "ModelType"));
			Assert.Equal(ReinfSectModelType.ULS, ProtocolBuilderTools.GetModelTypeFromProperty(result, "ModelTypeIni"));
			Assert.Equal(ReinfSectModelType.Error, ProtocolBuilderTools.GetModelTypeFromProperty(result, "ModelTypeFinal"));
		}
	}
}
