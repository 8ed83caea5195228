/*
 * Serves as its own editor context: ActualContext returns this same instance, which holds the
 * connection data, model and rounding given to the constructor. Data and model can be replaced
 * later, but rounding is fixed at construction.
 */
using CI.ApplicationSettings.PreDesign;
using SyneLin.Connections.Model;

namespace ConModeler.ConnectionPlugIn
{
	public class SelfConnectionEditorContextProvider:IConnectionEditorContextProvider, IConnectionEditorContext
	{
		private ConnectionDataContract myData;
		private IConnectionModel myModel;
		private PreferredRounding myRounding;

		public SelfConnectionEditorContextProvider(ConnectionDataContract wsData,IConnectionModel model, PreferredRounding rounding = default(PreferredRounding))
		{
			myData = wsData;
			myModel = model;
			myRounding = rounding;
		}

		/// <summary>
		/// This is an explicit implementation, so ActualContext can be reached only through the
		/// provider interface.
		/// </summary>
		IConnectionEditorContext IConnectionEditorContextProvider.ActualContext => this;

		public ConnectionDataContract DataWs
		{
			get { return myData; }
			set { myData = value; }
		}

		public IConnectionModel ConnectionModel
		{
			get { return myModel; }
			set { myModel = value; }
		}

		public PreferredRounding Rounding
		{
			get { return myRounding; }
		}
	}
}
