/*
 * Provides the shared lifecycle for both communicator sides: Init creates the read and write
 * folders if needed, validates them, stores the configuration and starts watching ReadFolder with
 * the user callback, after which Execute hands each outgoing message to the writer for
 * WriteFolder. A non-null configuration is the only sign of being initialized, so Init can succeed
 * once and Execute throws before it. Subclasses choose which configured folder is read and which
 * is written. Dispose releases only the folder watcher.
 */
using System;
using System.IO;
using DraneNia.ThirdParty.SDK.Models.Commands;
using DraneNia.ThirdParty.SDK.Services.Utils;

namespace DraneNia.ThirdParty.SDK.Services.Communication {
    internal abstract class ApiCommunicatorBase<TRead, TWrite> : IApiCommunicator<TRead, TWrite>, IDisposable
        where TRead : ApiBase
        where TWrite : ApiBase {

        private bool disposed;
        protected Models.Configuration.ApiConfiguration configuration;
        private readonly IApiFileWriter<TWrite> writer;
        private readonly IApiCommandFolderWatcher<TRead> readFolderWatcher;

        public abstract string ReadFolder { get; }
        public abstract string WriteFolder { get; }


        internal ApiCommunicatorBase(IApiCommandFolderWatcher<TRead> readFolderWatcher, IApiFileWriter<TWrite> writer) {
            this.readFolderWatcher = readFolderWatcher;
            this.writer = writer;
        }

        /// <summary>
        /// The configuration must be assigned before FolderWatcherInfo is built, because the
        /// subclass ReadFolder reads it and returns an empty string while it is null, which
        /// CheckFolder rejects. If the watcher step throws, the configuration stays set, so
        /// IsInitialized reports true and a retry of Init throws.
        /// </summary>
        public virtual void Init(Models.Configuration.ApiConfiguration configurationInput, System.Action<TRead> userCallback) {
            if (IsInitialized()) {
                throw new InvalidOperationException("ApiCommunicator already initialized !");
            }


            configuration = CheckConfiguration(CreateDirectories(configurationInput));
            Models.Communication.FolderWatcherInfo folderWatcherInfo = new Models.Communication.FolderWatcherInfo(this.ReadFolder);
            readFolderWatcher.WatchFolder(folderWatcherInfo, userCallback);
        }

        public virtual void Execute(TWrite command) {
            if (!IsInitialized()) {
                throw new InvalidOperationException("ApiCommunicator is not initialized !");
            }

            this.writer.Write(this.WriteFolder, command);
        }

        public void Dispose() {
            this.Dispose(true);
        }

        /// <summary>
        /// The disposed flag turns repeated Dispose calls into no-ops; there is no finalizer, so
        /// only an explicit Dispose releases the watcher.
        /// </summary>
        protected virtual void Dispose(bool isDisposing) {
            if (this.disposed) {
                return;
            }
            if (isDisposing) {
                this.readFolderWatcher.Dispose();
            }

            this.disposed = true;
        }

        protected bool IsInitialized() {
            return configuration != null;
        }

        /// <summary>
        /// Directory.CreateDirectory also creates missing parent folders, and TempFolder is left
        /// alone; the same configuration object is returned so it can feed straight into
        /// CheckConfiguration.
        /// </summary>
        private static Models.Configuration.ApiConfiguration CreateDirectories(Models.Configuration.ApiConfiguration configurationInput) {

            if (!Directory.Exists(configurationInput.ReadFolder)) {
                Directory.CreateDirectory(configurationInput.ReadFolder);
            }

            if (!Directory.Exists(configurationInput.WriteFolder)) {
                Directory.CreateDirectory(configurationInput.WriteFolder);
            }


            return configurationInput;
        }
        /// <summary>
        /// Internal and static, so it can be used without a communicator; it throws
        /// ArgumentException when the configuration is null or either folder is missing.
        /// </summary>
        internal static Models.Configuration.ApiConfiguration CheckConfiguration(Models.Configuration.ApiConfiguration configuration) {

            if (configuration == null) {
                throw new ArgumentException("ApiCommunicator configuration is not set !");
            }

            if (!Directory.Exists(configuration.ReadFolder)) {
                throw new ArgumentException("ApiCommunicator ReadFolder: " + configuration.ReadFolder + " does not exits !");
            }

            if (!Directory.Exists(configuration.WriteFolder)) {
                throw new ArgumentException("ApiCommunicator WriteFolder: " + configuration.WriteFolder + " does not exits !");
            }

            return configuration;
        }
    }
}
