namespace Singletons
{
	/// <summary>Holder of 113's structure analysis operations: the members a design member is made of.</summary>
	internal static class Holder130
	{
		internal static System.Collections.Generic.IList<CI.DataModel.IModelItem> Invoke(CI.Common.CheckMember.IDesignMember designMember)
		{
			return designMember.Members;
		}
	}
}
