namespace PrideZa.SMember
{
	/// <summary>
	/// The holder call of <see cref="ComponentLayout"/> (declared in Components.cs with its field only), given to it as a
	/// static extension member: formats a text with two values.
	/// </summary>
	internal static class ComponentLayoutHolder
	{
		extension(ComponentLayout)
		{
			internal static string UpdateDirectory(string format, string first, object second)
			{
				return string.Format(format, first, second);
			}
		}
	}
}
