namespace Holders
{
	/// <summary>
	/// Result codes of a signature trust check.
	/// </summary>
	internal enum StatusCode : uint
	{
		/// <summary>
		/// Backed by uint because these values set the top bit and would overflow a signed int.
		/// </summary>
		Code00 = 0u,
		Code01 = 0x800B0001u,
		Code02 = 0x800B0002u,
		Code03 = 0x800B0003u,
		Code04 = 0x800B0004u,
		Code05 = 0x800B0100u,
		Code06 = 0x800B0111u,
		Code07 = 0x80096010u,
		Code08 = 0x800B0101u,
		Code09 = 0x800B010Cu,
		Code10 = 0x800B0109u,
	}
}
