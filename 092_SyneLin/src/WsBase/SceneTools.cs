using System;
using System.IO;
using CI.ControlLibraryWpf;
using CI.SceneDrw2D;

namespace SyneLin.WsBase
{
    /// <summary>
    /// Pictures of a service's scenes.
    /// </summary>
    public static class SceneTools
    {
        /// <summary>
        /// The scene and its legend as a PNG picture, its coordinates shown as coordShape says.
        /// </summary>
        /// <param name="pictWidth">picture width</param>
        /// <param name="pictHeight">picture height</param>
        /// <param name="scene">display list</param>
        /// <param name="legend">work point</param>
        /// <param name="coordShape">how the scene shows its coordinates</param>
        /// <returns>the PNG data from its start, or null where the picture could not be made</returns>
        public static MemoryStream SceneToMemoryStream(double pictWidth, double pictHeight, Scene2D scene, Scene2D legend, WpfPresenterScene2D.StatusCoordShape coordShape)
        {
            try
            {
                MemoryStream stream = new MemoryStream();
                PngFromScene2D.Go(scene, legend, coordShape, pictWidth, pictHeight, stream);
                stream.Position = 0;
                return stream;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
