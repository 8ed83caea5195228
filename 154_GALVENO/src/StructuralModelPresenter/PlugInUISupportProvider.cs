/*
 * Builds one adapter UI object per supported plug-in from the constructor's context, then returns
 * them by identifier name.
 */
using System.Collections.Generic;
using SyneLin.Common.PlugIn.AdapterUI;

namespace GALVENO.StructuralModelPresenter
{
	class PlugInUISupportProvider
	{
		#region Fields
		Dictionary<string, IPluginAdapterUI> myCollection;
		#endregion

		#region Constructors
		public PlugInUISupportProvider(object context)
		{
			Initialize(context);
		}
		#endregion

		#region Methods
		public IPluginAdapterUI GetPluginUISupport(string ident)
		{
			// An ident that is not one of the four registered keys throws KeyNotFoundException,
			// and a null ident throws ArgumentNullException.
			return myCollection[ident];
		}
		#endregion

		#region Support Methods
		void Initialize(object context)
		{
			myCollection = new Dictionary<string, IPluginAdapterUI>();

			// Each key is the enum member's name from ToString, so callers must pass that exact,
			// case-sensitive text.
			myCollection.Add(PluginAdapterID.Idea.ToString(), new SyneLin.Common.PlugIn.AdapterUI.Idea.IdeaPlugInAdapterUI(context));
			myCollection.Add(PluginAdapterID.Robot.ToString(), new SyneLin.Common.PlugIn.AdapterUI.Robot.RobotPlugInAdapterUI(context));
			myCollection.Add(PluginAdapterID.SAP2000.ToString(), new SyneLin.Common.PlugIn.AdapterUI.SAP2000.SAP2000PlugInAdapterUI(context));
			myCollection.Add(PluginAdapterID.CSI_ETABS.ToString(), new SyneLin.Common.PlugIn.AdapterUI.ETABS.ETABSPlugInAdapterUI(context));
		}
		#endregion
	}
}
