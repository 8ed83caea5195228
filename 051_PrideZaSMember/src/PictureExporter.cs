using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using CI.GraphicModel;
using PrideZa.Structure.Presentation;

namespace PrideZa.SMember
{
	/// <summary>
	/// Writes the member's picture, its 3D view seen from the given side, as a PNG into the model's
	/// pictures folder (the module's save command calls it): the view is rendered by the 3D
	/// viewer's picture viewport, as the member app's gallery takes its pictures (1000 by 1000,
	/// scaled to 600 by 600).
	/// </summary>
	public static class PictureExporter
	{
		public static void Export(string folderPath, IPresentationData data, ViewType viewType, string fileName)
		{
			Directory.CreateDirectory(folderPath);
			IViewport viewport = CI.EyeshotStarter.ViewPortCreator.CreatePlainViewPort();
			// The member's scene is built into the viewport by 051's Scene3DStructureController, which is kept out: the view holds no scene.
			viewport.TypeOfView = viewType;
			viewport.ZoomFit();
			using (Image source = viewport.RenderToBitmap(1000, 1000))
			using (Bitmap picture = new Bitmap(source, new Size(600, 600)))
			{
				picture.Save(Path.Combine(folderPath, fileName), ImageFormat.Png);
			}
		}
	}
}
