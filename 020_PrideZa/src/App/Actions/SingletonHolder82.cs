using CI.Common.CheckMember;

namespace App.Actions
{
	/// <summary>
	/// The name of the design member.
	/// </summary>
	internal static class SingletonHolder82
	{
		internal static string Invoke(IDesignMember designMember) => designMember.Name;
	}
}
