using Unity;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Wrapper over one SummaryCheckResData row of the check results, with the values its view model shows.
	/// </summary>
	public class SummaryCheckResDataWr : BaseCheckResDataWr<SummaryCheckResData>
	{
		[InjectionConstructor]
		public SummaryCheckResDataWr(IUnityContainer unity) : base(unity)
		{
		}

		public string UnityCheckMessage { get { return myValue.UnityCheckMessage(); } }

		public SummaryCheckResData.Context CheckContext { get { return myValue.CheckContext; } }
	}
}
