using System.Collections.Generic;
using CI.DataModel;

namespace SyneLin.Presentation.Scene3D
{
	/// <summary>
	/// One step of building a scene: puts the items it makes from the source into the target data
	/// model and keeps them in its cache, so that a later run can take them away again.
	/// </summary>
	/// <typeparam name="M">The source the items are made from.</typeparam>
	/// <typeparam name="S">The setup of the build.</typeparam>
	public interface ISceneBuilderTask<M, S>
	{
		/// <summary>
		/// Adds the task's items to the target and to the cache.
		/// </summary>
		void ExecuteTask(M source, S setup, IDataModel target, List<IModelItem> cache);
	}
}
