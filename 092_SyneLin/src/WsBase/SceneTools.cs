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
        /// <returns>the PNG data from its start; a picture that can't be made throws (the service's
        /// picture call reports the error and answers with an empty picture)</returns>
        public static MemoryStream SceneToMemoryStream(double pictWidth, double pictHeight, Scene2D scene, Scene2D legend, WpfPresenterScene2D.StatusCoordShape coordShape)
        {
            MemoryStream stream = new MemoryStream();
            PngFromScene2D.Go(scene, legend, coordShape, pictWidth, pictHeight, stream);
            stream.Position = 0;
            return stream;
        }
    }
}
