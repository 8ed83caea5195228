using System;

namespace PrideZa.EyeshotTools.Services
{
	/// <summary>
	/// The entity information service under the name the 3D views call it by.
	/// </summary>
	public static class EntityInfoServiceExtensions
	{
		/// <summary>
		/// Hands the information on <paramref name="entity"/> to <paramref name="callback"/> (see
		/// <see cref="IEntityInfoService.GetEntityInfo(object, Action{EntityInfo})"/>).
		/// </summary>
		public static void GetInfoAsync(this IEntityInfoService service, object entity, Action<EntityInfo> callback)
			=> service.GetEntityInfo(entity, callback);
	}
}
