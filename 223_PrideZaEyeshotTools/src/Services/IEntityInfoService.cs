using System;

namespace PrideZa.EyeshotTools.Services
{
	/// <summary>
	/// Tells the 3D scene what an entity it shows is (the program implements it).
	/// </summary>
	public interface IEntityInfoService
	{
		/// <summary>
		/// The information on <paramref name="entity"/> (a model item or a list of them).
		/// </summary>
		EntityInfo GetEntityInfo(object entity);

		/// <summary>
		/// Hands the information on <paramref name="entity"/> to <paramref name="callback"/>.
		/// </summary>
		void GetEntityInfo(object entity, Action<EntityInfo> callback);
	}
}
