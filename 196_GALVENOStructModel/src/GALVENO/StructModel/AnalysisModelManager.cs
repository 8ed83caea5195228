using System.Collections.Generic;
using System.Linq;
using CI.DataModel;

namespace GALVENO.StructModel
{
	/// <summary>
	/// Keeps the descriptors of the analysis models in their container of the model's storage, in
	/// the order they were added.
	/// </summary>
	public class AnalysisModelManager : IAnalysisModelManager
	{
		private readonly IContainerStorage storage;

		public AnalysisModelManager(IContainerStorage storage)
		{
			this.storage = storage;
		}

		public int Count => GetDescriptors().Count();

		public IAnalysisModelDescriptor AnalysisModelDescriptorData => GetDescriptors().FirstOrDefault();

		public void AddDescriptor(IAnalysisModelDescriptor descriptor)
		{
			storage.GetContainer<IAnalysisModelDescriptor>().Add(descriptor);
		}

		public IEnumerable<IAnalysisModelDescriptor> GetDescriptors()
		{
			return storage.TryGetContainer(out IContainer<IAnalysisModelDescriptor> container)
				? container.GetElements().OrderBy(pair => pair.Key).Select(pair => pair.Value).ToList()
				: Enumerable.Empty<IAnalysisModelDescriptor>();
		}

		public IEnumerable<IAnalysisModelDescriptor> GetDescriptors(AnalysisType group)
		{
			return GetDescriptors().Where(descriptor => (descriptor.AnalysisType & group) != AnalysisType.None).ToList();
		}
	}
}
