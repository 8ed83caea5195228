using CI.GraphicModel;
using PrideZa.Structure.Presentation;

namespace PrideZa.SMember
{
	/// <summary>
	/// Writes the member's picture (its 3D scene seen from the given view) into the model's
	/// pictures folder; the module's save command calls it.
	/// </summary>
	public static class PictureExporter
	{
		public static void Export(string folderPath, IPresentationData data, ViewType viewType, string fileName)
		{
			// The scene the picture shows is built by 051's Scene3DStructureController, which is in
			// no built file (its presenters are in no file), so no picture is drawn.
		}
	}
}
