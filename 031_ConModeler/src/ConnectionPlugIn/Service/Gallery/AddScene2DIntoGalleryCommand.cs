/*
 * Captures a 2D connection drawing into the project gallery. The presenter writes a snapshot into
 * a temporary folder under the project directory, and the thumbnail path and tags go to the
 * gallery controller. The folder is deleted afterwards, whatever the outcome. It takes the same
 * argument as AddSnapshotIntoGalleryCommand but needs a 2D gallery presenter and ignores the
 * viewport.
 */
using System.IO;
using System.Collections.Generic;

namespace ConModeler.ConnectionPlugIn.Service.Gallery
{
	/// <summary>
	/// Add capture of connection 2D into gallery
	/// </summary>
	public class AddScene2DIntoGalleryCommand : CommandBase
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public AddScene2DIntoGalleryCommand()
		{
		}

		public override void Execute(object parameter)
		{
			if (parameter is AddSnapshotIntoGalleryCommandArg)
			{
				AddSnapshotIntoGalleryCommandArg arg = parameter as AddSnapshotIntoGalleryCommandArg;

				if (arg.Presenter is SyneLin.PictureGallery.GallerySupportForConnection2D)
				{
					SyneLin.PictureGallery.GallerySupportForConnection2D presenter = arg.Presenter as SyneLin.PictureGallery.GallerySupportForConnection2D;

					// The folder name uses the first 8 hex digits of the connection ID, e.g. ID
					// 3f2504e0-4f89-11d3-9a0c-0305e82c3301 gives Gallery3f2504e0.
					string path = Path.Combine(arg.ProjectPathRoot, CI.Common.DefaultFileNames.ProjectDir, "Gallery" + arg.ConnectionID.ToString("N").Substring(0, 8));
										
					try
					{			
						var snapshot = presenter.CreateSnapshot(path, arg.CheckSetup, arg.DrawSetup);

						if (snapshot != null)
						{
							string pictureFilePath = Path.Combine(path, snapshot.ThumbnailFileName);

							List<string> listTag = new List<string>();
							listTag.Add("Connection");
							listTag.Add(arg.ConnectionID.ToString("N"));
							if (arg.DrawSetup.Transparency == eConnectionTransparency.Results)
								listTag.Add("Results");
							else
								listTag.Add("Design");
						

							// The gallery must finish with the picture here, because the finally
							// block removes the folder right after.
							arg.Gallery.AddPictureIntoGallery(arg.WindowOwner, pictureFilePath, snapshot, listTag);
						}
					}
					finally
					{
						try
						{
							if (Directory.Exists(path))
								Directory.Delete(path, true);
						}
						catch
						{
						}
					}
				}
			}
		}

	}
}
