/*
 * Asks for a target path, defaulting to the main window title plus .png. It then renders the
 * editor viewport at 1000 by 1000, scales the image down to 400 by 400 and writes it as PNG,
 * creating or overwriting the chosen file.
 */
using System.IO;
using Microsoft.Win32;
using System.Windows;
using System.Drawing;
using GALVENO.UI.Common;

namespace ConModeler.ConnectionPlugIn.Commands
{
    static public class Save3DViewIntoBitmap
    {
        static public void Execute(ShareArg arg)
        {
            SaveFileDialog saveDialog = new SaveFileDialog();
            saveDialog.FileName = Application.Current.MainWindow.Title + ".png";
            saveDialog.DefaultExt = ".png";
            bool? showDialog = saveDialog.ShowDialog();
            // ShowDialog returns null or false when the dialog is dismissed, and then nothing is
            // rendered or written.
            if (showDialog != null && (bool)showDialog)
            {
                Bitmap colorMap = (Bitmap)arg.MainVM.GetViewport().RenderToBitmap(1000, 1000);
                using (FileStream filestr = new FileStream(saveDialog.FileName, FileMode.Create, FileAccess.Write))
                {
                    using (Bitmap smallBitmap = BitmapHelper.ResizeBitmap(colorMap, new System.Drawing.Size(400, 400)))
                    {
                        smallBitmap.Save(filestr, System.Drawing.Imaging.ImageFormat.Png);
                    }
                }
            }
        }
    }
}
