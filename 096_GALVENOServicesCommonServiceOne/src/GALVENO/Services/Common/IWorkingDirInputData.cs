namespace GALVENO.Services.Common
{
	/// <summary>
	/// A project's input data kept in its working directory (075's start-up controller saves it
	/// before it deletes the folder of a new project that failed).
	/// </summary>
	public interface IWorkingDirInputData
	{
		void SaveInputData();
	}
}
