namespace StructuralModelTools
{
	/// <summary>A holder of the user's own forces import (UserDefForcesFromXML): gives a part of a plate result's path in the XML result file.</summary>
	internal static class KestrelMarker
	{
		internal static string Get()
		{
			// The text this stands for is in no file (the holder takes nothing and gives hidden text).
			return null;
		}
	}
}
