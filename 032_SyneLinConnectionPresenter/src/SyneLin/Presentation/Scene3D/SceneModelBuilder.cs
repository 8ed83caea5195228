using System.Collections.Generic;
using System.Linq;
using CI.DataModel;

namespace SyneLin.Presentation.Scene3D
{
	/// <summary>
	/// Builds a scene data model from tasks keyed by their view flag. The flag, not the order of
	/// registration, fixes where a task stands: tasks run in ascending flag order.
	/// </summary>
	public class SceneModelBuilder<M, S> : ISceneModelBuilder<M, S>
	{
		private readonly SortedDictionary<int, ISceneBuilderTask<M, S>> tasks = new SortedDictionary<int, ISceneBuilderTask<M, S>>();
		private readonly Dictionary<int, List<IModelItem>> cacheCollection = new Dictionary<int, List<IModelItem>>();
		private IDataModel sceneModel;

		public SceneModelBuilder(IDataModel sceneModel)
		{
			this.sceneModel = sceneModel;
		}

		public void BuildScene(M source, IList<int> add, IList<int> update, IList<int> remove, S setup, bool disableNotify = false)
		{
			// What the target still holds untold is told first (a target no one listens to, as a decorator's
			// private draw model, so forgets it): after the build its untold lists hold this build's changes only.
			sceneModel.Notify();
			foreach (int flag in remove.Distinct())
			{
				if (cacheCollection.TryGetValue(flag, out List<IModelItem> cache) && cache.Count > 0)
				{
					sceneModel.RemoveDataElements(cache.ToList());
					cache.Clear();
				}
			}

			foreach (KeyValuePair<int, ISceneBuilderTask<M, S>> task in tasks.Where(t => add.Contains(t.Key)).ToList())
			{
				task.Value.ExecuteTask(source, setup, sceneModel, GetCache(task.Key));
			}

			foreach (int flag in update.Distinct().Where(f => !add.Contains(f)))
			{
				if (cacheCollection.TryGetValue(flag, out List<IModelItem> cache))
				{
					foreach (IModelItem item in cache)
					{
						// Without notifying, the change waits in the target's list for whoever copies it on.
						if (disableNotify)
						{
							sceneModel.UpdatedItems.Add(item);
						}
						else
						{
							sceneModel.UpdateDataElement(item);
						}
					}
				}
			}
		}

		public void ClearCache()
		{
			foreach (List<IModelItem> cache in cacheCollection.Values)
			{
				cache.Clear();
			}
		}

		public bool RegisterTask(int viewFlag, ISceneBuilderTask<M, S> task)
		{
			bool added = !tasks.ContainsKey(viewFlag);
			tasks[viewFlag] = task;
			GetCache(viewFlag);
			return added;
		}

		public void SetSceneModel(IDataModel sceneModel)
		{
			ClearCache();
			this.sceneModel = sceneModel;
		}

		private List<IModelItem> GetCache(int viewFlag)
		{
			if (!cacheCollection.TryGetValue(viewFlag, out List<IModelItem> cache))
			{
				cache = new List<IModelItem>();
				cacheCollection.Add(viewFlag, cache);
			}

			return cache;
		}
	}
}
