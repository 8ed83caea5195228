using System.Collections.Generic;
using CI.Common.CheckMember;
using CI.DataModel;

namespace App.Actions
{
	/// <summary>
	/// The members the design member is made of.
	/// </summary>
	internal static class SingletonHolder123
	{
		internal static IList<IModelItem> Invoke(IDesignMember designMember) => designMember.Members;
	}
}
