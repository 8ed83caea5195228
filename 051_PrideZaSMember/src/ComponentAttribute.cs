/*
 * Runs as a scene-builder step. When the cache list already holds items, it first passes target
 * and cache to two calls. It then walks the IPoint3D container found in source, if any, and hands
 * each point, cast with as to IModelItem, first to a call with target and then to a call with
 * cache.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CI.DataModel;
using CI.Geometry3D;
using SyneLin.Presentation.Scene3D;
using PrideZa.Structure.Presentation;

namespace PrideZa.SMember
{
	internal class ComponentAttribute : ISceneBuilderTask<IPresentationData, SMemberSceneBuilderSetup>
	{
		public void ExecuteTask(IPresentationData source, SMemberSceneBuilderSetup setup, IDataModel target, List<IModelItem> cache)
		{
			// Any is the gate, so an empty cache skips both calls.
			if (cache.Any<IModelItem>())
			{
				PageServiceXmlFileInvoker.UpdateDirectory(target, cache);
				DriveTokenXmlFileInvoker.UpdateDirectory(cache);
			}
			IContainer<IPoint3D> container;
			if (StreamOptionsXmlFileInvoker.UpdateDirectory(source).TryGetContainer<IPoint3D>(out container))
			{
				IEnumerator<IPoint3D> enumerator = OptionsSite.UpdateDirectory(container);
				try
				{
					while (enumerator.MoveNext())
					{
						IPoint3D point = enumerator.Current;
						// The as cast yields null for a point that does not implement IModelItem.
						XmlFileTokenXmlFileInvoker.UpdateDirectory(target, point as IModelItem);
						ConnectionHelperXmlFileInvoker.UpdateDirectory(cache, point as IModelItem);
					}
				}
				finally
				{
					if (enumerator != null)
					{
						enumerator.Dispose();
					}
				}
			}
		}
	}
}
