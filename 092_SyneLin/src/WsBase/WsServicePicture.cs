using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Media.Imaging;
using CI.ControlLibraryWpf;
using CI.SceneDrw2D;
using SyneLin.WsBase.Properties;

namespace SyneLin.WsBase
{
    /// <summary>
    /// picture helper class
    /// </summary>
    public static class WsServicePicture
    {
        /// <summary>
        /// creates output of outline
        /// </summary>
        /// <param name="width">width</param>
        /// <param name="height">height</param>
        /// <param name="makeScene">get scene method implementation</param>
        public static byte[] CreateOutput(int width, int height, Func<Scene2D> makeScene)
        {
            // The second array element is the legend; this overload always renders without one.
            return CreateOutput(width, height, () => new Scene2D[] { makeScene(), null });
        }

        /// <summary>
        /// creates output of outline
        /// </summary>
        /// <param name="width">width</param>
        /// <param name="height">height</param>
        /// <param name="makeScene">get scene method implementation</param>
        /// <param name="leftOff">scene item array</param>
        /// <param name="leftOn">scene item array</param>
        public static byte[] CreateOutput(int width, int height, Func<Scene2D> makeScene,
            IEnumerable<ISceneItem[]> leftOff, IEnumerable<ISceneItem[]> leftOn)
        {
            // Renders without a legend while still passing the item arrays through.
            return CreateOutput(width, height, () => new Scene2D[] { makeScene(), null }, leftOff, leftOn);
        }

        /// <summary>
        /// creates output of outline
        /// </summary>
        /// <param name="width">width</param>
        /// <param name="height">height</param>
        /// <param name="makeScene">get scene method implementation</param>
        public static byte[] CreateOutput(int width, int height, Func<Scene2D[]> makeScene)
        {
            // The scene factory runs inside the rendering delegate, so with a dispatcher pool it
            // executes on the pooled thread.
            return CreateStream(() =>
            {
                var scenes = makeScene();
                return SceneToMemoryStream(width, height, scenes[0], scenes[1]);
            });
        }

        /// <summary>
        /// creates output of outline
        /// </summary>
        /// <param name="width">width</param>
        /// <param name="height">height</param>
        /// <param name="makeScene">get scene method implementation</param>
        /// <param name="leftOff">scene item array</param>
        /// <param name="leftOn">scene item array</param>
        public static byte[] CreateOutput(int width, int height, Func<Scene2D[]> makeScene,
            IEnumerable<ISceneItem[]> leftOff, IEnumerable<ISceneItem[]> leftOn)
        {
            return CreateStream(() =>
            {
                var scenes = makeScene();
                return SceneToMemoryStream(width, height, scenes[0], scenes[1], leftOff, leftOn);
            });
            
        }

        /// <summary>
        /// creates output of outline
        /// </summary>
        /// <param name="makeMemStream">get image method implementation</param>
        public static byte[] CreateStream(Func<MemoryStream> makeMemStream)
        {
            MemoryStream ms = null;
            // With no pool the delegate runs on the calling thread, and its exceptions reach the
            // caller instead of being logged.
            if (SharedAppData.DispatcherPool != null)
            {
                System.Windows.Threading.Dispatcher ds = null;
                try
                {
                    ds = SharedAppData.DispatcherPool.GetDispatcher();
                    var t = ds.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new ThreadStart(() =>
                    {
                        try
                        {
                            // Exceptions are only logged here, so a failed render leaves ms null
                            // and the method returns null.
                            ms = makeMemStream();
                        }
                        catch (Exception ex)
                        {
                            System.Diagnostics.Trace.TraceError($"WsServicePicture.CreateStream error - {ex.Message}, {ex.Source ?? string.Empty}, {ex.StackTrace ?? string.Empty}");
                        }
                    }));
                    // Blocks the caller for at most one minute. An operation that is not Completed
                    // by then is aborted and reported as a TimeoutException.
                    var s = t.Wait(System.TimeSpan.FromMinutes(1));
                    if (s != System.Windows.Threading.DispatcherOperationStatus.Completed)
                    {
                        t.Abort();
                        throw new TimeoutException(Resources.TimeOutExceptionMsg);
                    }
                }
                finally
                {
                    // The dispatcher goes back to the pool on every path, including timeout and
                    // exceptions.
                    if (ds != null) SharedAppData.DispatcherPool.ReleaseDispatcher(ds);
                }
            }
            else
            {
                ms = makeMemStream();
            }

            if (ms != null)
            {
                // Trimming capacity to length makes GetBuffer return exactly the written bytes,
                // e.g. 1500 bytes written into 2048 capacity gives a 1500-byte array.
                ms.Capacity = (int)ms.Length;
                return ms.GetBuffer();
            }
            return null;
        }

        /// <summary>
        /// converts trimed display list to bitmapImage 
        /// </summary>
        /// <param name="pictWidth">stream width</param>
        /// <param name="pictHeight">stream height</param>
        /// <param name="scene">display list</param>
        /// <param name="legend">work point</param>
        /// <returns>memory stream</returns>
        public static MemoryStream SceneToMemoryStream(double pictWidth, double pictHeight, Scene2D scene, Scene2D legend = null)
        {
            try
            {
                MemoryStream stream = new MemoryStream();
                PngFromScene2D.Go(scene, legend, WpfPresenterScene2D.StatusCoordShape.Zero, pictWidth, pictHeight, stream);
                // Rewinds so readers start at the beginning of the PNG data.
                stream.Position = 0;
                return stream;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// converts trimed display list to bitmapImage 
        /// </summary>
        /// <param name="pictWidth">stream width</param>
        /// <param name="pictHeight">stream height</param>
        /// <param name="scene">display list</param>
        /// <param name="legend">workpoint</param>
        /// <param name="leftOff">scene item array</param>
        /// <param name="leftOn">scene item array</param>
        /// <returns>memory stream</returns>
        public static MemoryStream SceneToMemoryStream(double pictWidth, double pictHeight, Scene2D scene, Scene2D legend,
            IEnumerable<ISceneItem[]> leftOff, IEnumerable<ISceneItem[]> leftOn)
        {
            try
            {
                MemoryStream stream = new MemoryStream();
                PngFromScene2D.Go(scene, legend, WpfPresenterScene2D.StatusCoordShape.Zero, leftOff, leftOn, pictWidth, pictHeight, stream);
                stream.Position = 0;
                return stream;
            }
            catch (Exception)
            {
                return null;
            }
        }
        
        /// <summary>
        /// create a buffer (array) from the mem stream
        /// </summary>
        /// <param name="makeBitmap">get BitmapImage method implementation</param>
        public static byte[] CreateOutput(Func<BitmapImage> makeBitmap)
        {
            byte[] buff = null;
            if (SharedAppData.DispatcherPool != null)
            {
                System.Windows.Threading.Dispatcher ds = null;
                // The caller's UI culture is captured here because the pooled thread has its own
                // culture. Without it, localized text in the bitmap could differ from the request.
                var currentCulture = Thread.CurrentThread.CurrentUICulture;
                try
                {
                    ds = SharedAppData.DispatcherPool.GetDispatcher();
                    var t = ds.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new ThreadStart(() =>
                    {
                        Thread.CurrentThread.CurrentUICulture = currentCulture;
                        try
                        {
                            // A failure is logged and leaves buff null, so the method returns
                            // null.
                            buff = WsPictureHelper.BitmapImageToMemoryStream(makeBitmap());
                        }
                        catch (Exception ex)
                        {
                            System.Diagnostics.Trace.TraceError($"WsServicePicture.CreateStream error - {ex.Message}, {ex.Source ?? string.Empty}, {ex.StackTrace ?? string.Empty}");
                        }
                    }));
                    var s = t.Wait(System.TimeSpan.FromMinutes(1));
                    if (s != System.Windows.Threading.DispatcherOperationStatus.Completed)
                    {
                        // Timeouts are traced before aborting, so they appear in the log.
                        System.Diagnostics.Trace.TraceError("WsServicePicture.CreateOutput timeout\n");
                        t.Abort();
                        throw new TimeoutException(Resources.TimeOutExceptionMsg);
                    }
                }
                finally
                {
                    if (ds != null) SharedAppData.DispatcherPool.ReleaseDispatcher(ds);
                }

            }
            else
            {
                buff = WsPictureHelper.BitmapImageToMemoryStream(makeBitmap());
            }
            return buff;
        }
    }
}
