/*
 * Builds a snapshot picture from a presenter and adds it to a picture gallery, tagged with the
 * design ID and the active task. The command acts only on an argument object that bundles the
 * viewport, presenter, gallery controller, setup data, scene type, project root, design ID and
 * owner window. Snapshot files go into a temporary folder under the project root, which is removed
 * afterwards whether or not adding succeeds.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CI.GraphicModel;
using SyneLin.PictureGallery;
using SyneLin.PictureGallery.Model;

namespace DRDModeler.DRDPlugIn.Service.Gallery
{
	internal class AddSnapshotIntoGalleryCommand : Tools.CommandBase
	{
		public AddSnapshotIntoGalleryCommand()
		{
		}

		public override void Execute(object parameter)
		{
			if (parameter is AddSnapshotIntoGalleryCommandArg)
			{
				AddSnapshotIntoGalleryCommandArg arg = parameter as AddSnapshotIntoGalleryCommandArg;

				// Any other parameter or presenter type makes the command do nothing.
				if (arg.Presenter is GallerySupportForDRD || arg.Presenter is GallerySupportForGraph)
				{
					GallerySupportForDRD presenterDRD = arg.Presenter as GallerySupportForDRD;
					GallerySupportForGraph presenterGraph = arg.Presenter as GallerySupportForGraph;
					// Example: for a design ID starting 1234abcd-..., the "N" format drops hyphens
					// and the first 8 characters give the folder "Gallery1234abcd".
					string tmpPath = Path.Combine(arg.ProjectPathRoot, "Gallery" + arg.DRDesignID.ToString("N").Substring(0, 8));
					try
					{
						// If the presenter implements both interfaces, the DRD overload wins; the
						// graph overload takes no viewport, geometry setup or scene type.
						IPictureGalleryItem item = presenterDRD == null ?
							presenterGraph.CreateSnapshot(tmpPath, arg.DrawSetup, arg.LoadsSetup, arg.ReinfSetup, arg.CheckSetup) :
							presenterDRD.CreateSnapshot(tmpPath, arg.Viewport, arg.DrawSetup, arg.GeomSetup, arg.LoadsSetup, arg.ReinfSetup, arg.CheckSetup, arg.GallerySceneType);
						// A null item adds nothing, but the temporary folder is still deleted.
						if (item != null)
						{
							string thumbnailFile = Path.Combine(tmpPath, item.ThumbnailFileName);
							List<string> tags = new List<string>();
							// Tags come in order: "Gallery", "DRD", the 32-character design ID,
							// then one task tag.
							tags.Add(string.Format("Gallery"));
							tags.Add(string.Format("DRD"));
							tags.Add(arg.DRDesignID.ToString("N"));
							// Tasks other than the four listed are tagged "Screenshot".
							switch (arg.DrawSetup.ActualTaskID)
							{
								case TaskIdent.mDRDGeometry:
									tags.Add("Geometry");
									break;
								case TaskIdent.mDRDLoads:
									tags.Add("Loads");
									break;
								case TaskIdent.mDRDReinfor:
									tags.Add("Reinforcement");
									break;
								case TaskIdent.mDRDCheck:
									tags.Add("Check");
									break;
								default:
									tags.Add("Screenshot");
									break;
							}
							// This runs before the finally block deletes the folder, so the
							// thumbnail file exists only during this call.
							arg.Gallery.AddPictureIntoGallery(arg.WindowOwner, thumbnailFile, item, tags, Guid.Empty);
						}
					}
					finally
					{
						// Deletion errors are swallowed so a cleanup failure cannot replace the
						// result or an exception thrown by snapshot creation.
						try
						{
							if (Directory.Exists(tmpPath))
								Directory.Delete(tmpPath, true);
						}
						catch { }
					}
				}
			}
		}
	}

	/// <summary>
	/// Properties are set only by the constructor and are read-only from outside.
	/// </summary>
	internal class AddSnapshotIntoGalleryCommandArg
	{
		public AddSnapshotIntoGalleryCommandArg(IViewport viewport, IGalleryItemPresenter presenter, IPictureGalleryController gallery, DRDDrawingSetup drawSetup, GeometrySetupData geomSetup,
			LoadsSetupData loadsSetup, ReinforSetupData reinfSetup, CheckSetupData checkSetup, eGallerySceneType sceneType, string projectPathRoot, Guid dRDesignID,
			System.Windows.Window windowOwner)
		{
			Viewport = viewport;
			Presenter = presenter;
			Gallery = gallery;
			DrawSetup = drawSetup;
			GeomSetup = geomSetup;
			LoadsSetup = loadsSetup;
			ReinfSetup = reinfSetup;
			CheckSetup = checkSetup;
			GallerySceneType = sceneType;
			WindowOwner = windowOwner;
			ProjectPathRoot = projectPathRoot;
			DRDesignID = dRDesignID;
		}

		public IViewport Viewport { get; private set; }
		public IGalleryItemPresenter Presenter { get; private set; }
		public IPictureGalleryController Gallery { get; private set; }
		public DRDDrawingSetup DrawSetup { get; private set; }
		public GeometrySetupData GeomSetup { get; private set; }
		public LoadsSetupData LoadsSetup { get; private set; }
		public ReinforSetupData ReinfSetup { get; private set; }
		public CheckSetupData CheckSetup { get; private set; }
		public eGallerySceneType GallerySceneType { get; private set; }
		public System.Windows.Window WindowOwner { get; private set; }
		public string ProjectPathRoot { get; private set; }
		public Guid DRDesignID { get; private set; }
	}
}
