using SyneLin.WsLibCssClient;
using PrideZa.ConDesignProposer.Common.Models;
using System;

namespace ConModeler.PlugIn
{
    /// <summary>
    /// Extends ICBaseMaterialVM, so implementers also satisfy that contract.
    /// </summary>
    public interface IConEditorVM : ICBaseMaterialVM
    {
        IConEditorWr Wrapper { get; }

        ProjectDataVM ProjectSetup { get; }

        void RaiseMainSceneRegenerate();

		void ActualConnDeleteResult();

		/// <summary>
		/// Both out values are assigned before the method returns, as C# requires for out
		/// parameters.
		/// </summary>
		void GetCapacityDesignProperty(out int beamId, out double beamMy);

		void RefreshUI();

		/// <summary>
		/// Gets the directory where the images for thumbnails are saved.
		/// </summary>
		/// <param name="callback">The callback to return the directory.</param>
		void GetThumbnailDirectory(Action<string> callback);
    }
}
