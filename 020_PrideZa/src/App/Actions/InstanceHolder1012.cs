using CI.DataModel;

namespace App.Actions
{
	/// <summary>
	/// The id of the model item (a load case, a design member).
	/// </summary>
	internal static class InstanceHolder1012
	{
		internal static int Invoke(IModelItem item) => item.Id;
	}
}
