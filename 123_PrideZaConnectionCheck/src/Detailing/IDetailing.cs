using PrideZa.ConnectionBasicTypes;

namespace PrideZa.ConnectionCheck.Detailing
{
	/// <summary>
	/// A detailing check of one bolt, anchor or weld: run it, then read whether it passed and
	/// which rules it broke.
	/// </summary>
	public interface IDetailing
	{
		void ExecuteChecks();

		bool HasDetailingCheckPassed();

		DetailingErrorsInfo GetDetailingErrorsInfo();
	}
}
