namespace PrideZa.SMember
{
	/// <summary>
	/// The holder call of <see cref="ToolboxInfoDirectorySerializer"/> (declared in Shapes.cs with its field only), given to it as a
	/// static extension member: gives a text of the report (a heading, caption or explanation); it takes nothing, and what it stands for is in no file, so it gives no text.
	/// </summary>
	internal static class ToolboxInfoDirectorySerializerHolder
	{
		extension(ToolboxInfoDirectorySerializer)
		{
			internal static string UpdateDirectory()
			{
				return null;
			}
		}
	}
}
