using System.Collections.Generic;
using CI.DataModel;

namespace SyneLin.Presentation.Scene3D
{
	/// <summary>
	/// Builds a scene data model from tasks registered under view flags.
	/// </summary>
	public interface ISceneModelBuilder<M, S>
	{
		/// <summary>
		/// Takes away the items of the flags in remove, runs the tasks of the flags in add and tells
		/// the scene that the items of the flags in update changed (with disableNotify, only lists them in
		/// the scene's UpdatedItems).
		/// </summary>
		void BuildScene(M source, IList<int> add, IList<int> update, IList<int> remove, S setup, bool disableNotify = false);

		/// <summary>Forgets the cached items of every task; the scene keeps them.</summary>
		void ClearCache();

		/// <summary>Registers the task under the flag; false when it replaced a task already there.</summary>
		bool RegisterTask(int viewFlag, ISceneBuilderTask<M, S> task);

		/// <summary>Points the builder at another scene data model.</summary>
		void SetSceneModel(IDataModel sceneModel);
	}
}
