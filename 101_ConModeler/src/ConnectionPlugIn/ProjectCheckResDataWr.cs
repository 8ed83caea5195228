using Unity;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Wrapper over one ProjectCheckResData row of the check results, with the values its view model shows.
	/// </summary>
	public class ProjectCheckResDataWr : BaseCheckResDataWr<ProjectCheckResData>
	{
		[InjectionConstructor]
		public ProjectCheckResDataWr(IUnityContainer unity) : base(unity)
		{
		}

		public string Item { get { return myValue.Item; } }

		public string ItemInfo { get { return myValue.ItemInfo; } }
	}
}
