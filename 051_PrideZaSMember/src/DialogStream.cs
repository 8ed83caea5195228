/*
 * Produces a point from another: a point that is ICopyable goes through EmulatorProvider plus two
 * element steps, and any other point goes through MethodSetDirectorySerializer.
 */
namespace PrideZa.SMember;

using CI.DataModel;
using CI.Geometry3D;

internal static class DialogStream
{
	[System.Diagnostics.DebuggerStepThrough]
	[System.Diagnostics.DebuggerNonUserCode]
	internal static IPoint3D UpdateDirectory(IPoint3D point)
	{
		ICopyable copyable = point as ICopyable;
		if (copyable != null)
		{
			// A result that is not an IPoint3D becomes null and is returned as null.
			IPoint3D copy = EmulatorProvider.UpdateDirectory(copyable) as IPoint3D;
			ElementBase element = copy as ElementBase;
			if (element != null)
			{
				FunctionContext.UpdateDirectory(element, ProcessAttribute.UpdateDirectory(point as ElementBase));
				BitmapScope.UpdateDirectory(element);
			}
			return copy;
		}
		return MethodSetDirectorySerializer.UpdateDirectory(point);
	}
}
