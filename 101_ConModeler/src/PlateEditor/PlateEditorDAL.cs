/*
 * Client-side access to a remote plate editor through an IWsPipe, where each call names an
 * IPlateEditor member and passes the reply to a callback. ReadEditorData caches the editor data it
 * receives. MainScene2D and CommitEditorData send that cached copy back, so they must follow a
 * successful read or they send null.
 */
using CI.SceneDrw2D;
using ConModeler.PlateEditor.DataContract;
using SyneLin.Common;
using SyneLin.Connections.Data.PlateEditor;
using SyneLin.WsLib;
using System;
using System.Collections.Generic;

namespace ConModeler.PlateEditor
{
	public class PlateEditorDAL : IPlateEditorDAL
	{
		private IWsPipe myService;

		/// <summary>
		/// Holds the last non-null result of ReadEditorData and stays null until then.
		/// </summary>
		private PlateEditorDataContract myActualData;

		public IWsPipe WsPipe => myService;

		public void MainScene2D(PlateEditorSetup drawingSetup, Action<Scene2D> callback)
		{
			myService.ResolveInterface(delegate(IPlateEditor i)
			{
				// The scene is built from the cached data, so it reflects the last successful
				// read.
				Scene2D obj = i.MainScene2D(myActualData, drawingSetup);
				callback?.Invoke(obj);
			}, null);
		}

		public void InitializeData(PlateEditorEditableData data, PlateEditorReadOnlyData src, Action<bool> callback)
		{
			// A null reply is reported as false.
			myService.Invoke<IPlateEditor, BoolParam>(null, "InitializeData", new object[2] { data, src }, delegate(BoolParam ret)
			{
				callback?.Invoke(ret?.Value ?? false);
			});
		}

		public void ResultData(Action<PlateEditorEditableData> callback)
		{
			myService.Invoke<IPlateEditor, PlateEditorEditableData>(null, "ResultData", new object[0], delegate(PlateEditorEditableData ret)
			{
				callback?.Invoke(ret);
			});
		}

		public void ReadEditorData(Action<PlateEditorDataContract> callback)
		{
			myService.Invoke<IPlateEditor, PlateEditorDataContract>(null, "ReadEditorData", new object[0], delegate(PlateEditorDataContract ret)
			{
				if (ret != null)
				{
					// A null reply keeps the earlier cache, but the callback still receives null.
					myActualData = ret;
				}
				callback?.Invoke(ret);
			});
		}

		public void CommitEditorData(Action callback)
		{
			myService.Invoke<IPlateEditor>(null, "CommitEditorData", new object[1] { myActualData }, delegate
			{
				callback?.Invoke();
			});
		}

		public void GetOriginalBoltData(Action<Dictionary<int, BoltAnchoringData>> callback)
		{
			myService.Invoke<IPlateEditor, Dictionary<int, BoltAnchoringData>>(null, "GetOriginalBoltData", new object[0], delegate(Dictionary<int, BoltAnchoringData> r)
			{
				callback?.Invoke(r);
			});
		}

		public PlateEditorDataContract Data => myActualData;

		public PlateEditorDAL(IWsPipe service)
		{
			myService = service;
			myActualData = null;
		}
	}
}
