using Unity;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Wrapper over one AnalysisCheckResData row of the check results, with the values its view model shows.
	/// </summary>
	public class AnalysisCheckResDataWr : BaseCheckResDataWr<AnalysisCheckResData>
	{
		[InjectionConstructor]
		public AnalysisCheckResDataWr(IUnityContainer unity) : base(unity)
		{
		}

		public double AppliedLoadPercentage { get { return myValue.AppliedLoadPercentage; } }

		public double CriticalLoadCoeff { get { return myValue.CriticalLoadCoeff; } }

		public string Message { get { return myValue.Message; } }
	}
}
