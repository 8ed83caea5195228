using System;

namespace CI.DataModel
{
	/// <summary>
	/// Makes a program's model: a new one (whose defaults the given callback may set before it is
	/// handed out), or one read from a file of the program's own format or of its XML format.
	/// </summary>
	public interface IModelFactory
	{
		object CreateNewModel(Action<GALVENO.Services.Concrete.IConcreteProjectDefaults, object, IContainerStorage> defaultData);

		object ReadModelFromFile(string fileName);

		object ReadModelFromXMLFile(string fileName);
	}
}
