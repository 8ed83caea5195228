using SyneLin.Connections.IO;
using SyneLin.WsLibCssService;
using PrideZa.ConnectionBasicTypes;
using System.Windows.Controls;

namespace ConModeler.ConnectionPlugIn
{
	public class CheckViewFactory
	{
		public CheckViewFactory()
		{
		}

		public static Control CreateCheckViewDataControl(CodeType designCode, object dataContext)
		{
#if DEBUG
			DebugTestManager.GetDebugCodeType(ref designCode);
#endif
			switch (designCode)
			{
				case CodeType.CSA23: return new View.Canada.CheckViewCAN(dataContext as TaskCheckVM);
				case CodeType.AS4600: return new View.AUS.CheckViewAUS(dataContext as TaskCheckVM);
				case CodeType.Eurocode: return new View.EN.CheckViewEN(dataContext as TaskCheckVM);
				case CodeType.AISC: return new View.AISC.CheckViewAISC(dataContext as TaskCheckVM);
				case CodeType.SP16: return new View.RUS.CheckViewRUS(dataContext as TaskCheckVM);
				case CodeType.CHN: return new View.CHN.CheckViewCHN(dataContext as TaskCheckVM);
				case CodeType.IS: return new View.IND.CheckViewIND(dataContext as TaskCheckVM);
				case CodeType.HKSDSC: return new View.HK.CheckViewHK(dataContext as TaskCheckVM);
				default: return new View.EN.CheckViewEN(dataContext as TaskCheckVM);
			}
		}
	}
}
