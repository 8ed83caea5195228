using PrideZa.ConDesignProposer.Common;

namespace PrideZa.SolutionRepository
{
	/// <summary>
	/// Creates the design items' models as they are read, joined to the template storage.
	/// </summary>
	public class ConDesignerModelsFactory
	{
		private readonly TemplateStorage templateStorage;

		public ConDesignerModelsFactory(TemplateStorage templateStorage, int serializationVersion)
		{
			this.templateStorage = templateStorage;
			this.SerializationVersion = serializationVersion;
		}

		/// <summary>
		/// The serialization version that the models are read in.
		/// </summary>
		public int SerializationVersion { get; }

		public ConManufacture CreateManufacture()
		{
			return new StoredTemplateManufacture(this.templateStorage);
		}

		/// <summary>
		/// A manufacture whose template names a file of the template storage gives that file's
		/// content; any other gives its template as it was read.
		/// </summary>
		private class StoredTemplateManufacture : ConManufacture
		{
			private readonly TemplateStorage templateStorage;

			public StoredTemplateManufacture(TemplateStorage templateStorage)
			{
				this.templateStorage = templateStorage;
			}

			public override string GetTemplate()
			{
				return this.templateStorage.GetTemplate(this.ConnectionTemplate) ?? base.GetTemplate();
			}
		}
	}
}
