using CI.ProjectData;

namespace GALVENO.Services.Concrete
{
	/// <summary>
	/// The data a new concrete project starts from, offered to the user before it is made: the
	/// project's data, its concrete data and the material library.
	/// </summary>
	public interface IConcreteProjectDefaults
	{
		IProjectData ProjectData { get; }

		IProjectDataConcrete ProjectDataConcrete { get; }

		SyneLin.MPRL.IMprlManager MprlManager { get; }
	}
}
