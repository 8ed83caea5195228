using CI.DataModel;

namespace PrideZa.EyeshotTools.Services
{
	/// <summary>
	/// What the program tells the 3D scene about an entity shown: its description and the item of the
	/// model it stands for.
	/// </summary>
	public class EntityInfo
	{
		/// <summary>
		/// How the entity is named to the user.
		/// </summary>
		public EntityDescription Description { get; set; }

		/// <summary>
		/// The item of the model the entity stands for, or null.
		/// </summary>
		public IModelItem ModelEntity { get; set; }
	}
}
