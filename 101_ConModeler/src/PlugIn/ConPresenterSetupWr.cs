/*
 * Wraps a ConPresenterSetup for client-side use and keeps ActualTaskID in the base class's named
 * property store under the key "ActualTaskID".
 */
namespace ConModeler.PlugIn
{
	using ConModeler.Data;
	using SyneLin.Common;

	public class ConPresenterSetupWr : UrClientComplex<ConPresenterSetup>
	{
		public ConPresenterSetupWr()
			: base(UrClientType.Client)
		{
		}

		public TaskID ActualTaskID
		{
			get
			{
				return this.GetProperty<TaskID>("ActualTaskID");
			}
			set
			{
				this.SetProperty<TaskID>("ActualTaskID", value);
			}
		}

		public void Initialize(int actualDesignDataID, int actualForcesID)
		{
		}
	}
}
