using System.Resources;
using PrideZa.Translation;

namespace PrideZa.ViewModels
{
	/// <summary>
	/// The launcher's texts and addresses (a missing text comes back as its key).
	/// </summary>
	internal static class Resources
	{
		private static readonly ResourceManager resourceManager = new KeyResourceManager("PrideZa.ViewModels.Resources", typeof(Resources).Assembly);

		/// <summary>
		/// The address of the news feed the home section shows.
		/// </summary>
		public static string UrlNewsFeed => resourceManager.GetString(nameof(UrlNewsFeed));

		/// <summary>
		/// The captions of the tiles and the texts of the sections.
		/// </summary>
		internal static class UITexts
		{
			private static readonly ResourceManager texts = new KeyResourceManager("PrideZa.ViewModels.Resources.UITexts", typeof(UITexts).Assembly);

			public static string ConcreteAnalysisCaption => texts.GetString(nameof(ConcreteAnalysisCaption));
			public static string ConnectionCaption => texts.GetString(nameof(ConnectionCaption));
			public static string FlexuralDesignCaption => texts.GetString(nameof(FlexuralDesignCaption));
			public static string BeamDesignCaption => texts.GetString(nameof(BeamDesignCaption));
			public static string ColumnDesignCaption => texts.GetString(nameof(ColumnDesignCaption));
			public static string FrameDesignCaption => texts.GetString(nameof(FrameDesignCaption));
			public static string SlabCalcCaption => texts.GetString(nameof(SlabCalcCaption));
			public static string GcssCaption => texts.GetString(nameof(GcssCaption));
			public static string CorbelCaption => texts.GetString(nameof(CorbelCaption));
			public static string BimCaption => texts.GetString(nameof(BimCaption));
			public static string MemberNodesCaption => texts.GetString(nameof(MemberNodesCaption));
			public static string CheckCaption => texts.GetString(nameof(CheckCaption));
			public static string InstallLinksCaption => texts.GetString(nameof(InstallLinksCaption));
			public static string OpenConnectoinDetailLite => texts.GetString(nameof(OpenConnectoinDetailLite));
			public static string OpenConnectoinDetailApp => texts.GetString(nameof(OpenConnectoinDetailApp));
			public static string FileNotFoundExceptionMessage => texts.GetString(nameof(FileNotFoundExceptionMessage));
		}
	}
}
