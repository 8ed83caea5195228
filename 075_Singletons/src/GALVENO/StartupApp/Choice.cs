namespace GALVENO.StartupApp
{
	/// <summary>
	/// Which of two updates an XML command runs: the materials (First) or the prices (Second).
	/// </summary>
	internal enum Choice
	{
		First,
		Second,
	}
}
