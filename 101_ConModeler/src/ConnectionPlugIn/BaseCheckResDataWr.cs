using PrideZa.ConnectionBasicTypes;
using SyneLin.Common;
using Unity;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Base of the wrappers over one check result row, which the result view models
	/// (BaseCheckResDataVM) read: the values common to every check, over the wrapped result.
	/// </summary>
	public abstract class BaseCheckResDataWr<T> : DiWrapper<T>, IBaseCheckResData where T : BaseCheckResData
	{
		public BaseCheckResDataWr(IUnityContainer unity) : base(unity)
		{
		}

		public override int GetID(T from) { return from.Id; }

		public override void SetID(T to, int id) { to.Id = id; }

		public override void Copy(T from, T to) { CopyBase(from, to); }

		public string Name { get { return myValue.Name; } set { myValue.Name = value; } }

		public bool CheckStatus { get { return myValue.CheckStatus; } set { myValue.CheckStatus = value; } }

		public bool LimitCheckStatus { get { return myValue.LimitCheckStatus; } set { myValue.LimitCheckStatus = value; } }

		public int LoadCaseId { get { return myValue.LoadCaseId; } set { myValue.LoadCaseId = value; } }

		public string LoadCase { get { return myValue.LoadCase; } set { myValue.LoadCase = value; } }

		public double MaxUnityCheck { get { return myValue.MaxUnityCheck; } set { myValue.MaxUnityCheck = value; } }

		public string Form { get { return myValue.Form; } set { myValue.Form = value; } }
	}
}
