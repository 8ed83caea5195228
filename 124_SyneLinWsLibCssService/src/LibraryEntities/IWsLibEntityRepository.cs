using System;

namespace SyneLin.WsLibCssService.LibraryEntities
{
	/// <summary>
	/// A library repository that tells when its entities change (051's ContainerStorageService then
	/// refreshes the store's cross-sections and materials); WsLibEntityRepository is one.
	/// </summary>
	public interface IWsLibEntityRepository
	{
		event EventHandler Updated;
	}
}
