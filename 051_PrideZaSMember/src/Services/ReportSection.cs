/*
 * Provides the base that every report section derives from, so each can write its part of the
 * report in one culture. Subclasses implement Create and receive the culture through the
 * constructor. They share three static resource managers and a Translate helper, which looks keys
 * up in that culture.
 */
using System.Globalization;
using System.Resources;
using System.Threading;
using PrideZa.ReportTools.ReportBuilder;
using PrideZa.Structure.Presentation;
using PrideZa.Utilities;

namespace PrideZa.SMember.Services
{
	public abstract class ReportSection
	{
		public abstract void Create(IPresentationData state, string outputDirectory, IReportBuilder builder, CancellationToken token);

		protected ReportSection(CultureInfo culture)
		{
			this.culture = culture;
		}

		/// <summary>
		/// The static managers are set once per type and shared by all section instances.
		/// </summary>
		private static readonly ResourceManager conReMan = ConnectionReportResources.ResourceManager;

		private static readonly ResourceManager conResMan = ConnectionResources.ResourceManager;

		private static readonly ResourceManager structResMan = StructureResources.ResourceManager;

		private readonly CultureInfo culture;

		protected static ResourceManager ConReMan
		{
			get
			{
				return conReMan;
			}
		}

		protected static ResourceManager ConResMan
		{
			get
			{
				return conResMan;
			}
		}

		protected static ResourceManager StructResMan
		{
			get
			{
				return structResMan;
			}
		}

		protected CultureInfo Culture
		{
			get
			{
				return this.culture;
			}
		}

		protected string Translate(string key, ResourceManager resourceManager = null)
		{
			return ReportTools.Translate(resourceManager ?? MemberResources.ResourceManager, key, this.Culture);
		}

		/// <summary>
		/// The sections' translation under the name their holder calls give it.
		/// </summary>
		protected string UpdateDirectory(string key, ResourceManager resourceManager)
		{
			// It forwards unchanged, so passing null here also falls back to MemberResources.
			return this.Translate(key, resourceManager);
		}
	}
}
