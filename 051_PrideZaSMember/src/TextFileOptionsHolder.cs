using SyneLin.Common;

namespace PrideZa.SMember
{
	/// <summary>
	/// The holder call of <see cref="TextFileOptions"/> (declared in Shapes.cs with its field only), given to it as a
	/// static extension member: gives a setting's unit.
	/// </summary>
	internal static class TextFileOptionsHolder
	{
		extension(TextFileOptions)
		{
			internal static TypeUnit UpdateDirectory(ref TypeUnit? unit)
			{
				return unit.GetValueOrDefault();
			}
		}
	}
}
