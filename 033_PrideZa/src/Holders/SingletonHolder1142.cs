using System.Windows.Media.Media3D;

namespace Holders
{
	/// <summary>
	/// Sets the centre-of-gravity offset (global axes) of a connected beam. A holder of the Tekla link's beam data (BeamConnectionData).
	/// </summary>
	internal static class SingletonHolder1142
	{
		internal static void SetCentreOfGravityOffset(BeamConnectionData data, Vector3D offset)
		{
			data.CentOfGravityOffsetGCS = offset;
		}
	}
}
