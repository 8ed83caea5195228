/*
 * Adds a snapshot of the current connection result view to the project gallery. A temporary folder
 * under the project directory is named from the connection ID. The gallery presenter renders the
 * viewport into that folder. The thumbnail path, the snapshot and a tag list go to the gallery
 * controller. The folder is then deleted in a finally block. The command does nothing unless the
 * parameter is an AddSnapshotIntoGalleryCommandArg whose presenter supports connection snapshots.
 * The argument class is shared with the 2D scene command and holds every input both commands need.
 */
using System;
using System.IO;
using CI.GraphicModel;
using GALVENO.Results;
using GALVENO.Results.Presenter;
using Wpf2D = GALVENO.Presenter;
using System.Collections.Generic;
using System.Windows;

using SyneLin.PictureGallery;
using SyneLin.PictureGallery.Model;

namespace ConModeler.ConnectionPlugIn.Service.Gallery
{
	/// <summary>
	/// Add current result view snapshot into gallery
	/// </summary>
	public class AddSnapshotIntoGalleryCommand : CommandBase
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public AddSnapshotIntoGalleryCommand()
		{
		}

		public override void Execute(Object parameter) 
		{
			if (parameter is AddSnapshotIntoGalleryCommandArg)
			{
				AddSnapshotIntoGalleryCommandArg arg = parameter as AddSnapshotIntoGalleryCommandArg;

				if (arg.Presenter is SyneLin.PictureGallery.GallerySupportForConnection)
				{
					SyneLin.PictureGallery.GallerySupportForConnection presenter = arg.Presenter as SyneLin.PictureGallery.GallerySupportForConnection;

					// This folder has the same name as the one the 2D scene command uses, so for
					// one connection both commands write to and delete the same folder.
					string path = Path.Combine(arg.ProjectPathRoot, CI.Common.DefaultFileNames.ProjectDir, "Gallery" + arg.ConnectionID.ToString("N").Substring(0, 8));
										
					try
					{			
						var snapshot = presenter.CreateSnapshot(path, arg.Viewport, arg.DrawSetup, arg.CheckSetup);

						if (snapshot != null)
						{
							string pictureFilePath = Path.Combine(path, snapshot.ThumbnailFileName);

							List<string> listTag = new List<string>();
	                        // Unlike the 2D command, this tag list starts with Gallery. The last
	                        // tag is Results when the drawing transparency is set to results,
	                        // otherwise Design.
	                        listTag.Add("Gallery");
							listTag.Add("Connection");
							listTag.Add(arg.ConnectionID.ToString("N"));
							if (arg.DrawSetup.Transparency == eConnectionTransparency.Results)
								listTag.Add("Results");
							else
								listTag.Add("Design");
						

							arg.Gallery.AddPictureIntoGallery(arg.WindowOwner, pictureFilePath, snapshot, listTag);
						}
					}
					finally
					{
						// Cleanup failures are swallowed so they cannot replace an exception from
						// the snapshot step or fail the command.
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

	/// <summary>
	/// arguments for commands of <see cref="AddSnapshotIntoGalleryCommand"/>
	/// </summary>
	internal class AddSnapshotIntoGalleryCommandArg
	{
		/// <summary>
		/// Construct
		/// </summary>
		/// <param name="viewport"></param>
		/// <param name="presenter"></param>
		/// <param name="gallery"></param>
		/// <param name="drawSetup"></param>
		/// <param name="checkSetup"></param>
		/// <param name="projectPathRoot"></param>
		/// <param name="connectionID"></param>
		/// <param name="windowOwner"></param>
		public AddSnapshotIntoGalleryCommandArg(IViewport viewport, IGalleryItemPresenter presenter, IPictureGalleryController gallery,
			ConnectionDrawingSetup drawSetup, CheckSetupData checkSetup, string projectPathRoot, Guid connectionID, Window windowOwner)
		{
			// Values are set only here; the private setters keep the argument unchanged while a
			// command runs.
			Viewport = viewport;
			Presenter = presenter;
			Gallery = gallery;
			DrawSetup = drawSetup;
			CheckSetup = checkSetup;
			WindowOwner = windowOwner;
			ProjectPathRoot = projectPathRoot;
			ConnectionID = connectionID;
		}

		public IViewport Viewport { get; private set; }

		public IGalleryItemPresenter Presenter { get; private set; }

		public IPictureGalleryController Gallery { get; private set; }

		public ConnectionDrawingSetup DrawSetup { get; private set; }

		public CheckSetupData CheckSetup { get; private set; }

		public Window WindowOwner { get; private set; }

		public string ProjectPathRoot { get; private set; }

		public Guid ConnectionID { get; private set; }		
	}
}
