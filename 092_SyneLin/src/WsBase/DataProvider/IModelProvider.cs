using System;
using System.IO;
using CI.SceneDrw2D;
using GALVENO.Services.Common;
using SyneLin.Common;

namespace SyneLin.WsBase.DataProvider
{
    /// <summary>
    /// The model behind a Ws data provider: holds the data, updates it from the structural program,
    /// calculates it and draws it.
    /// </summary>
    /// <typeparam name="D">model data</typeparam>
    /// <typeparam name="S">drawing setup</typeparam>
    public interface IModelProvider<D, S> : IModel<D>
        where D : class
    {
        /// <summary>
        /// The structural program's input the model was opened with.
        /// </summary>
        IServiceInputParam ServiceInputParam { get; }

        /// <summary>
        /// True once the last calculation succeeded.
        /// </summary>
        bool IsCalculate { get; set; }

        /// <summary>
        /// Updates the modeler's data from the structural program; false with a message on failure.
        /// </summary>
        bool UpdateModelerData(D data, IWsServiceCallback callback, out string message);

        /// <summary>
        /// Calculates the model; false with a message on failure.
        /// </summary>
        bool GoCalculate(IWsServiceCallback callback, out string message);

        /// <summary>
        /// The stream that the id names, made from the given data.
        /// </summary>
        MemoryStream CreateStream(string id, byte[] data);

        /// <summary>
        /// The model's two scenes for the drawing setup.
        /// </summary>
        Tuple<Scene2D, Scene2D> Draw(D data, S drawingSetup);
    }
}
