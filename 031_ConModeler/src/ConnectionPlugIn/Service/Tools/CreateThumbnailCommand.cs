/*
 * Renders a thumbnail of a connection editor item into a file. Execute makes sure the target
 * folder exists, builds a picture gallery item bound to the given presenter with a fixed drawing
 * setup, and asks the presenter to write the picture to the file name held in
 * CreateThumbnailCommandArg. Any exception is caught and logged, so the caller gets no error and
 * the file may simply not be written.
 */
using ConModeler.ConnectionPlugIn;
using SyneLin.PictureGallery;
using SyneLin.PictureGallery.Model;
using System;
using System.IO;

namespace ConModeler.ConnectionPlugIn.Service.Tools
{
  /// <summary>
  /// Create thumbnail
  /// </summary>
  public class CreateThumbnailCommand
  {

    ///<inheritdoc/>
    public CreateThumbnailCommand()
    {


    }

    private static readonly PrideZa.Diagnostics.IIdeaLogger ideaLogger = PrideZa.Diagnostics.IdeaDiagnostics.GetLogger(
         "conmodeler.dataproviderservice.createthumbnailcommand");

    /// <summary>
    /// Execute command
    /// </summary>
    public static void Execute(CreateThumbnailCommandArg arg)
    {
      // Argument access also runs inside the try, so a null argument ends up as a logged error
      // rather than an exception.
      try
      {
        var controller = arg.ConnEditorItem.GetPictureGalleryController();

        // CreatePicture writes to arg.FileName, so its folder is created first; CreateDirectory
        // also creates missing parent folders.
        if (!Directory.Exists(Path.GetDirectoryName(arg.FileName)))
        {
          Directory.CreateDirectory(Path.GetDirectoryName(arg.FileName));
        }

        IPictureGalleryItem pictureGalleryItem = controller.GetFactory().CreateItem();
        // The item carries the presenter's registration ID so that presenter draws the picture.
        pictureGalleryItem.PresenterID = arg.Presenter.RegistrationID;
        // These entries switch off deformation, loads, labels, beam LCS, perspective and bolt
        // forces; each stores its value type name as text beside the value.
        pictureGalleryItem.Setup.Add(new SetupItem { Key = "DrawingSetup.AnalysisModelDeformed", Value = false, ValueType = typeof(bool).ToString() });
        pictureGalleryItem.Setup.Add(new SetupItem { Key = "DrawingSetup.DisplayLoad", Value = false, ValueType = typeof(bool).ToString() });
        pictureGalleryItem.Setup.Add(new SetupItem { Key = "DrawingSetup.DisplayMemberLabel", Value = false, ValueType = typeof(bool).ToString() });
        pictureGalleryItem.Setup.Add(new SetupItem { Key = "DrawingSetup.DisplayPlateLabel", Value = false, ValueType = typeof(bool).ToString() });
        pictureGalleryItem.Setup.Add(new SetupItem { Key = "DrawingSetup.DrawBeamLCS", Value = false, ValueType = typeof(bool).ToString() });
        pictureGalleryItem.Setup.Add(new SetupItem { Key = "DrawingSetup.PerspectiveProjection", Value = false, ValueType = typeof(bool).ToString() });
        // Scene view and transparency take the connection drawing defaults, stored as strings.
        pictureGalleryItem.Setup.Add(new SetupItem { Key = "DrawingSetup.SceneView", Value = ConnectionDrawingSetup.PropertyDefaultSceneView.ToString(), ValueType = typeof(string).ToString() });
        pictureGalleryItem.Setup.Add(new SetupItem { Key = "DrawingSetup.Transparency", Value = ConnectionDrawingSetup.PropertyDefaultsTransparency.ToString(), ValueType = typeof(string).ToString() });
        pictureGalleryItem.Setup.Add(new SetupItem { Key = "DrawingSetup.BoltForces", Value = false, ValueType = typeof(bool).ToString() });
        pictureGalleryItem.Setup.Add(new SetupItem { Key = "DrawingSetup.DrawMesh", Value = false, ValueType = typeof(double).ToString() });

        arg.Presenter.CreatePicture(arg.FileName, pictureGalleryItem, null, 1, null);
      }
      catch (Exception ex)
      {
        ideaLogger.LogError($"Create thumbnail execute failed: {ex}");
      }
    }

  }

  /// <summary>
  /// Create Thumbnail Command arguments
  /// </summary>
  public class CreateThumbnailCommandArg
  {
    ///<inheritdoc/>
    public CreateThumbnailCommandArg(IConnEditorItem conItem, IGalleryItemPresenter presenter, string filename)
    {
      // Only stores the three values; none is checked.
      ConnEditorItem = conItem;
      Presenter = presenter;
      FileName = filename;
    }
    ///<inheritdoc/>
    public IConnEditorItem ConnEditorItem { get; set; }
    ///<inheritdoc/>
    public IGalleryItemPresenter Presenter { get; set; }
    ///<inheritdoc/>
    public string FileName { get; set; }
  }

}
