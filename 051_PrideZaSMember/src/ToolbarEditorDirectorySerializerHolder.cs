using PrideZa.ReportTools.ReportModel;

namespace PrideZa.SMember
{
	/// <summary>
	/// The holder call of <see cref="ToolbarEditorDirectorySerializer"/> (declared in Shapes.cs with its field only), given to it as a
	/// static extension member: sets the caption of a report picture.
	/// </summary>
	internal static class ToolbarEditorDirectorySerializerHolder
	{
		extension(ToolbarEditorDirectorySerializer)
		{
			internal static void UpdateDirectory(ImageBox image, string caption)
			{
				image.Caption = caption;
			}
		}
	}
}
