using CI.DataModel;

namespace GALVENO.Concrete.SingleCheckProject
{
	/// <summary>
	/// The storage that a concrete check works on in place of the project's: 190's
	/// <see cref="ContainerStorageProxy"/> over the project's storage, its items taken as they are or
	/// as copies, its changes written back to the project's storage on commit or kept apart.
	/// </summary>
	public class RcsContainerStorageProxy : ContainerStorageProxy
	{
		public RcsContainerStorageProxy(IContainerStorage source, bool copyItems, bool commitToSource)
			: base(source, copyItems, commitToSource)
		{
		}
	}
}
