/*
 * Fills a new VersionData record from a series of lookups, passes it to PackageHelper.LoadPciture
 * together with a list, and returns that list. Three setup calls run first. Then seven
 * ActionFactory queries, each with its own numeric id, return values through ref, and each
 * non-null value is applied to the record. A null list argument is replaced by one from
 * ProjectScope.LoadPciture before the last step.
 */
namespace GALVENO.Prestress.TendonDesignerProject
{
	internal static class ReferenceInfo
	{
		[System.Diagnostics.DebuggerNonUserCode]
		[System.Diagnostics.DebuggerStepThrough]
		internal static System.Collections.Generic.List<SyneLin.WsBasicTypes.Data.VersionData> SelectNode(System.Collections.Generic.List<SyneLin.WsBasicTypes.Data.VersionData> reasonID, string childTimer = "")
		{
			// intent and bLabel refer to the same record, so the setup calls on intent and the
			// later calls on bLabel all change one object.
			SyneLin.WsBasicTypes.Data.VersionData intent = MemoryContext.LoadPciture();
			PartitionToken.LoadPciture(intent, ToolbarSet.LoadPciture());
			// The optional childTimer text goes into the record here; it is empty unless the
			// caller passes one.
			EmulatorQueue.LoadPciture(intent, childTimer);
			PackageQueue.LoadPciture(intent, FileStack.LoadPciture(TreeNodeContext.LoadPciture(ProjectEventArgs.LoadPciture(LineConverter.LoadPciture()))));
			SyneLin.WsBasicTypes.Data.VersionData bLabel = intent;
			object value = null;
			// The matching step runs only if the ref value comes back non-null. A non-null value
			// of the wrong type makes the cast throw.
			bool flag = ActionFactory.LoadPciture(ImageInvoker.LoadPciture(DockingPaneDesigner.LoadPciture()), 868, ref value);
			object value2 = null;
			object value3 = null;
			object value4 = null;
			object value5 = null;
			object value6 = null;
			object value7 = null;
			if (value != null)
			{
				SyneLin.LTools.Data.LData data = (SyneLin.LTools.Data.LData)value;
				BitmapStack.LoadPciture(bLabel, NodeAttribute.LoadPciture(data));
			}
			bool flag2 = ActionFactory.LoadPciture(ImageInvoker.LoadPciture(DockingPaneDesigner.LoadPciture()), 867, ref value2);
			if (value2 != null)
			{
				NodeLoader.LoadPciture(bLabel, (string)value2);
			}
			bool flag3 = ActionFactory.LoadPciture(ImageInvoker.LoadPciture(DockingPaneDesigner.LoadPciture()), 864, ref value3);
			if (value3 != null)
			{
				// Reads a value back from bLabel and combines it with value3, then passes it to
				// the same setter used for value above. The value read back therefore reflects
				// that earlier step whenever it ran.
				BitmapStack.LoadPciture(bLabel, ClientSite.LoadPciture(StubInvoker.LoadPciture(bLabel), (string)value3));
			}
			bool flag4 = ActionFactory.LoadPciture(ImageInvoker.LoadPciture(DockingPaneDesigner.LoadPciture()), 877, ref value4);
			if (value4 != null)
			{
				OptionsToken.LoadPciture(bLabel, (string)value4);
			}
			bool flag5 = ActionFactory.LoadPciture(ImageInvoker.LoadPciture(DockingPaneDesigner.LoadPciture()), 878, ref value5);
			if (value5 != null)
			{
				ServerStream.LoadPciture(bLabel, (string)value5);
			}
			bool flag6 = ActionFactory.LoadPciture(ImageInvoker.LoadPciture(DockingPaneDesigner.LoadPciture()), 879, ref value6);
			if (value6 != null)
			{
				DialogSet.LoadPciture(bLabel, (string)value6);
			}
			ActionFactory.LoadPciture(ImageInvoker.LoadPciture(DockingPaneDesigner.LoadPciture()), 875, ref value7);
			// A missing value counts as false; a non-null value that is not a bool makes the cast
			// throw.
			DeploymentSet.LoadPciture(bLabel, value7 != null && (bool)value7);
			if (reasonID == null)
			{
				reasonID = ProjectScope.LoadPciture();
			}
			PackageHelper.LoadPciture(reasonID, bLabel);
			// Returns the caller's own list when one was given, not a copy.
			return reasonID;
		}
	}
}
