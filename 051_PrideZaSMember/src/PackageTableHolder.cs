namespace PrideZa.SMember
{
	/// <summary>
	/// The holder call of <see cref="PackageTable"/> (declared with its field only), given to it as a static extension member: gives a number as text.
	/// </summary>
	internal static class PackageTableHolder
	{
		extension(PackageTable)
		{
			internal static string UpdateDirectory(ref int value)
			{
				return value.ToString();
			}
		}
	}
}
