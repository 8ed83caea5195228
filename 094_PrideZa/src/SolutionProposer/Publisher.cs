using PrideZa.ConDesignProposer.Common;
using PrideZa.Diagnostics;
using PrideZa.SolutionProposer.Properties;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace PrideZa.SolutionProposer
{
    /// <summary>
    /// Helper class for publishing connection definitions using the Connection browser.
    /// </summary>
    public class Publisher : IPublisher
    {
        /// <summary>
        /// Logger.
        /// </summary>
        private static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("con.publisher", LoggerCreationOptions.Global);

        /// <summary>
        /// The Connection browser client.
        /// </summary>
        private IConnectionBrowserCloudClient myWebApiClient;

        /// <summary>
        /// Design set synchronizer.
        /// </summary>
        private IDesignSetSynchronizer mySynchronizer;

        /// <summary>
        /// Check availability of the connection browser.
        /// </summary>
        /// <returns>An asynchronous task.</returns>
        public async Task<bool> IsAvailableAsync()
        {
            // Awaits the client's check directly; any exception from the client propagates to the
            // caller rather than yielding false.
            return await myWebApiClient.IsAvailable();
        }

        /// <summary>
        /// Helper class for publishing connection definitions using the Connection browser.
        /// </summary>
        /// <param name="webApiClient">Client for cloud connection definition repository.</param>
        /// <param name="synchronizer">Design set synchronizer.</param>
        public Publisher(
            IConnectionBrowserCloudClient webApiClient,
            IDesignSetSynchronizer synchronizer)
        {
            // Both dependencies are stored without null checks, so a null argument only fails on
            // first use.
            myWebApiClient = webApiClient;
            mySynchronizer = synchronizer;
        }

        /// <summary>
        /// Publish new item.
        /// </summary>
        /// <param name="designItem">The design item to be published.</param>
        /// <param name="picture">Connection snapshot. If undefined, the image is rendered from the client model.</param>
        /// <param name="cancellationToken">Cancellation token.</param>
        /// <param name="type">Type of published catalogue data.</param>
        /// <returns>An asynchronous task.</returns>
        public async Task PublishAsync(IConDesignItem designItem, byte[] picture, CancellationToken cancellationToken, ConDesignSetType type)
        {
            // Identifiers are logged as strings through structured placeholders; designItem must
            // not be null, or this line throws before anything is sent.
            ideaLogger.LogDebug("Publishing name={ConBrowser_DesignItemName}, design item id={ConBrowser_DesignItemId} and design set ID={ConBrowser_DesignSetId}.", designItem.Name, designItem.ConDesignItemId.ToString(), designItem.ConDesignSetId.ToString());
            // The cancellation token is passed to both the publish and the resynchronisation, so a
            // cancel between the two leaves the item published in the cloud but not yet pulled
            // locally.
            await myWebApiClient.PublishAsync(designItem, picture, cancellationToken, type);
            // Runs only after the cloud publish has completed without throwing, so the local copy
            // is refreshed to include the new item; if publishing fails, the synchronizer is never
            // called and the local data stays as it was.
            await mySynchronizer.PullAllDataFromCloudAsync(cancellationToken);
            ideaLogger.LogDebug("Publishing successful name={ConBrowser_DesignItemName}, design item id={ConBrowser_DesignItemId} and design set ID={ConBrowser_DesignSetId}.", designItem.Name, designItem.ConDesignItemId.ToString(), designItem.ConDesignSetId.ToString());
        }
    }
}
