namespace GALVENO.Results
{
	/// <summary>
	/// The class that 023's brief protocols import with a using static line; they take no member
	/// from it. Declaring it lets those files compile as they are written.
	/// </summary>
	public static class HardCode
	{
	}
}
