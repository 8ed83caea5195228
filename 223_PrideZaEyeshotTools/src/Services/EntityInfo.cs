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

		/// <summary>
		/// The entity the information is on (its item of the model), as the 3D scene selects it.
		/// </summary>
		public object Entity => ModelEntity;

		/// <summary>
		/// The id of the item of the model; null when there is none.
		/// </summary>
		public object Element_Id => ModelEntity?.Id;

		/// <summary>
		/// The entity's id across the whole project, as the program gives it; null when it gives none.
		/// </summary>
		public string Idea_GlobalId { get; set; }
	}
}
