/*
 * Turns a model given as streams into a converted file or into updates of an existing connection
 * file, and can then start an external viewer and wait for it. ImportModel reads the streams into
 * an ImportContext, builds the service parameter with CreateServiceParam, and then takes one of
 * two routes. It either opens a wizard whose close callback, ImportContext.OnWizardClosed,
 * finishes the work, or it drives the wizard steps at once and finishes inline. Either route ends
 * in WriteConvertedModel when no project file was queued, or in ExportConnections when one was.
 * ConvertModel is a shorter route with no wizard and no project file. The only state shared across
 * calls is the static logger.
 */
using SyneLin.Wizard;
using SyneLin.Controls;
using System;
using System.IO;
using System.Collections.Generic;
using SyneLin.OpenModel;
using IdeaProjectClass = SyneLin.IdeaProject.IdeaProject;

namespace App.Holders
{
    /// <summary>
    /// Keeps no per-call state in static fields; each import carries its state in an ImportContext,
    /// so the wizard callback can finish the same import after the wizard closes.
    /// </summary>
    internal static class ModelImporter
    {
        /// <summary>
        /// Created once when the type is first used; WriteConvertedModel, both viewer runners and
        /// CreateServiceParam write their success and failure messages to it.
        /// </summary>
        private static PrideZa.Diagnostics.IIdeaLogger logger = SentinelNine.Invoke(StringTable.Get(4233), PrideZa.Diagnostics.LoggerCreationOptions.Default);

        /// <summary>
        /// The model stream is read with no null check, while the result, data and project streams
        /// are optional. When disposeStreams is true, every non-null stream is disposed in a
        /// finally block, also when reading throws. The returned path is whatever
        /// context.OutputPath holds at the end; in the wizard branch it is set by OnWizardClosed
        /// rather than here.
        /// </summary>
        internal static string ImportModel(Stream modelStream, Stream resultStream, Stream projectStream, Stream dataStream, SyneLin.OpenModel.Connection.IdeaConImportSettings importSettings, bool disposeStreams, SyneLin.ConnectionLink.ConnectionLink link)
        {
            // The context object exists so that the wizard callback can reach the same settings,
            // project, model bytes and output path that this method prepared.
            ModelImporter.ImportContext context = new ModelImporter.ImportContext();
            context.ImportSettings = importSettings;
            string settingsInfo = null;
            if (context.ImportSettings != null)
            {
                // settingsInfo stays null when no settings are given, and Relay02 receives it
                // either way.
                settingsInfo = Relay01.Call(context.ImportSettings);
            }
            Relay02.Invoke(settingsInfo);
            context.OutputPath = null;
            // The default name is built from two string-table entries around a part taken from
            // SingletonHolder035's result with the arguments 0 and 8. ConvertModel and
            // WriteConvertedModel build names the same way, so a change to the naming belongs in
            // all three places.
            string fileName = SingletonHolder087.Invoke(StringTable.Get(2596), Holder077.Call(SingletonHolder035.Invoke().ToString(), 0, 8), StringTable.Get(2621));
            // When the settings carry a file name that fails the Holder043 check, that name
            // replaces the default and OutputPath is set at once. Otherwise OutputPath stays null,
            // and WriteConvertedModel later builds its own default path.
            if (context.ImportSettings != null)
            {
                if (!Holder043.Invoke(Holder070.Call(context.ImportSettings)))
                {
                    fileName = Holder070.Call(context.ImportSettings);
                    context.OutputPath = Relay03.Invoke(SyneLin.ConnectionLink.ConnectionLink.WorkingDirectory, fileName);
                }
            }
            // The manager comes from the container returned by Holder016, the same container that
            // ExportConnections uses to build its export service.
            SyneLin.MPRL.IMprlManager mprlManager = Unity.UnityContainerExtensions.Resolve<SyneLin.MPRL.IMprlManager>(Holder016.Invoke(), Array.Empty<Unity.Resolution.ResolverOverride>());
            // The flag starts false and becomes true only after the project stream has been
            // written to disk and registered. It later decides between writing a converted file
            // and exporting into the project's connection file.
            context.IsServiceQueued = false;
            // context.Project receives the copied project file and the exported connections, and
            // is disposed in the outermost finally, after the viewer has run.
            context.Project = Relay04.Invoke(mprlManager);
            try
            {
                // This project object is the one the service parameter is built from and given to;
                // the inner finally disposes it before the viewer starts.
                IdeaProjectClass project = Relay04.Invoke(mprlManager);
                try
                {
                    context.OpenModel = null;
                    // modelResult stays null when no result stream is given, and
                    // CreateServiceParam then skips loading results.
                    SyneLin.OpenModel.Result.OpenModelResult modelResult = null;
                    context.ModelBytes = null;
                    MemoryStream memoryStream;
                    FileStream fileStream;
                    try
                    {
                        context.OpenModel = SingletonHolder038.Invoke(modelStream);
                        if (resultStream != null)
                        {
                            modelResult = SingletonHolder135.Invoke(resultStream);
                        }
                        if (dataStream != null)
                        {
                            // The data stream is copied into a memory stream, and its bytes are
                            // kept in ModelBytes for WriteConvertedModel. The memory stream is
                            // disposed whether or not the copy succeeds.
                            memoryStream = Holder136.Invoke();
                            try
                            {
                                StaticHolder068.Call(dataStream, memoryStream);
                                context.ModelBytes = StaticHolder013.Call(memoryStream);
                            }
                            finally
                            {
                                if (memoryStream != null)
                                {
                                    StaticHolder126.Call(memoryStream);
                                }
                            }
                        }
                        // The project stream is only consumed when it is present and this settings
                        // check passes. The disposal step at line 124 disposes it when asked to,
                        // even if it was never read here.
                        if (projectStream != null && Relay05.Call(context.ImportSettings))
                        {
                            // With a settings value X, OutputPath first becomes the
                            // working-directory combination of X and is then replaced by X as
                            // given. With no such value, it stays the combination with the default
                            // name.
                            if (context.ImportSettings != null)
                            {
                                if (!Holder043.Invoke(Holder070.Call(context.ImportSettings)))
                                {
                                    fileName = Holder070.Call(context.ImportSettings);
                                }
                            }
                            context.OutputPath = Relay03.Invoke(SyneLin.ConnectionLink.ConnectionLink.WorkingDirectory, fileName);
                            if (context.ImportSettings != null)
                            {
                                if (!Holder043.Invoke(Holder070.Call(context.ImportSettings)))
                                {
                                    context.OutputPath = Holder070.Call(context.ImportSettings);
                                }
                            }
                            // FileMode.CreateNew is requested, so a file already present at
                            // OutputPath makes this open fail instead of being overwritten.
                            fileStream = Holder131.Invoke(context.OutputPath, FileMode.CreateNew, FileAccess.Write);
                            try
                            {
                                StaticHolder068.Call(projectStream, fileStream);
                                Holder087.Call(fileStream);
                            }
                            finally
                            {
                                if (fileStream != null)
                                {
                                    StaticHolder126.Call(fileStream);
                                }
                            }
                            // The flag is set only after the file is written and handed to
                            // context.Project through Holder072, so an exception in either step
                            // leaves it false.
                            Holder072.Call(context.Project, context.OutputPath, null);
                            context.IsServiceQueued = true;
                        }
                    }
                    finally
                    {
                        if (disposeStreams)
                        {
                            if (modelStream != null)
                            {
                                Holder087.Call(modelStream);
                            }
                            if (resultStream != null)
                            {
                                Holder087.Call(resultStream);
                            }
                            if (dataStream != null)
                            {
                                Holder087.Call(dataStream);
                            }
                            if (projectStream != null)
                            {
                                Holder087.Call(projectStream);
                            }
                        }
                    }
                    // This call runs after the stream finally block, so any streams asked to be
                    // disposed are already gone; everything it needs has been read into OpenModel
                    // and modelResult.
                    context.ServiceParam = CreateServiceParam(mprlManager, project, context.OpenModel, modelResult, context.ImportSettings);
                    Holder064.Call(project, context.ServiceParam);
                    GALVENO.IDEAStructureType structureType;
                    BIMWizardController controller;
                    IntPtr ownerHandle;
                    // StaticHolder054 on the settings picks the branch. One branch opens the
                    // wizard through Relay07 with a close callback; the other drives the
                    // controller directly and finishes inline.
                    if (StaticHolder054.Call(context.ImportSettings))
                    {
                        context.WizardVm = Holder101.Invoke(context.ServiceParam, null, 0, null, null);
                        // Steel is the default structure type, and Concrete is used only when
                        // SingletonHolder127 reports true for the settings; the other branch uses
                        // the same rule.
                        structureType = GALVENO.IDEAStructureType.Steel;
                        if (SingletonHolder127.Call(context.ImportSettings))
                        {
                            structureType = GALVENO.IDEAStructureType.Concrete;
                        }
                        SingletonHolder005.Call(context.WizardVm, Relay06.Call(context.ImportSettings));
                        // Only this branch passes OutputPath to the wizard's StaticHolder129
                        // value, as ExportWizardModel does with its file path.
                        SingletonHolder110.Call(StaticHolder129.Call(context.WizardVm), context.OutputPath);
                        controller = StaticHolder113.Invoke(context.WizardVm, structureType, null, null);
                        Holder137.Call(context.WizardVm, controller);
                        // IntPtr.Zero passes no owner window to Relay07.
                        ownerHandle = IntPtr.Zero;
                        Holder060.Call(context.WizardVm, StaticHolder056.Invoke(context.ImportSettings, context.OpenModel));
                        // From here on, saving, result handling and writing or exporting happen
                        // only inside context.OnWizardClosed; this branch does none of them
                        // itself.
                        Holder047.Call(Relay07.Invoke(controller, ownerHandle, new Action<WizardArgs>(context.OnWizardClosed)), false, false, false);
                    }
                    else
                    {
                        // The wizard is kept in a local here, so context.WizardVm stays null in
                        // this branch.
                        BIMWizardVM wizardVm = Holder101.Invoke(context.ServiceParam, null, 0, null, null);
                        structureType = GALVENO.IDEAStructureType.Steel;
                        if (SingletonHolder127.Call(context.ImportSettings))
                        {
                            structureType = GALVENO.IDEAStructureType.Concrete;
                        }
                        SingletonHolder005.Call(wizardVm, Relay06.Call(context.ImportSettings));
                        controller = StaticHolder113.Invoke(wizardVm, structureType, null, null);
                        Holder137.Call(wizardVm, controller);
                        Holder060.Call(wizardVm, StaticHolder056.Invoke(context.ImportSettings, context.OpenModel));
                        // The controller, wizard and controller calls run in this order before
                        // saving, the same sequence as in ExportWizardModel; keep the order when
                        // changing either method.
                        SingletonHolder113.Call(controller, null);
                        SentinelSeven.Call(wizardVm);
                        StaticHolder118.Call(controller);
                        SaveWizardModel(context.ServiceParam, wizardVm);
                        // Holder124 of the service parameter is passed to Relay09, and Relay08
                        // then looks up its connection result class. When one exists, Relay10 gets
                        // the negation of StaticHolder076 for the settings before Holder007 runs.
                        // ConvertModel and OnWizardClosed repeat this step.
                        GALVENO.StructModel.Loading.IResultClass resultClass = Relay08.Call(Relay09.Invoke(Holder124.Call(context.ServiceParam)), GALVENO.StructModel.Loading.TypeResultsClass.Connection);
                        if (resultClass != null)
                        {
                            Relay10.Call(resultClass, !StaticHolder076.Call(context.ImportSettings));
                            Holder007.Call(resultClass);
                        }
                        if (!context.IsServiceQueued)
                        {
                            // OutputPath may still be null here, and WriteConvertedModel then
                            // picks a default name. A null return means nothing was written, which
                            // later skips the viewer.
                            context.OutputPath = WriteConvertedModel(context.ServiceParam, context.ImportSettings, context.OutputPath, null, context.ModelBytes, context.OpenModel);
                        }
                        else
                        {
                            // In the queued case, OutputPath keeps the path of the project file
                            // copied earlier, and the connections are merged into that project's
                            // connection file.
                            ExportConnections(context.ServiceParam, context.ImportSettings, context.Project);
                            SentinelEleven.Call(context.Project);
                        }
                    }
                }
                finally
                {
                    if (project != null)
                    {
                        StaticHolder126.Call(project);
                    }
                }
                // The viewer starts only when OutputPath passes the Holder043 check and Relay05
                // holds, the same Relay05 check that gated reading the project stream. It gets no
                // extra arguments and the caller's link.
                if (!Holder043.Invoke(context.OutputPath))
                {
                    if (Relay05.Call(context.ImportSettings))
                    {
                        RunViewerAndWait(context.OutputPath, context.ImportSettings, null, link);
                    }
                }
            }
            finally
            {
                if (context.Project != null)
                {
                    StaticHolder126.Call(context.Project);
                }
            }
            return context.OutputPath;
        }
        /// <summary>
        /// Runs without a wizard and always writes under a freshly generated name in the working
        /// directory, ignoring any file name in the settings. It builds its service parameter with
        /// SingletonHolder102 instead of CreateServiceParam. It returns the written path, or null
        /// when WriteConvertedModel wrote nothing.
        /// </summary>
        internal static string ConvertModel(Stream modelStream, Stream resultStream, Stream projectStream, Stream dataStream, SyneLin.OpenModel.Connection.IdeaConImportSettings importSettings, bool disposeStreams)
        {
            string outputPath = null;
            SyneLin.MPRL.IMprlManager mprlManager = Unity.UnityContainerExtensions.Resolve<SyneLin.MPRL.IMprlManager>(Holder016.Invoke(), Array.Empty<Unity.Resolution.ResolverOverride>());
            IdeaProjectClass project = Relay04.Invoke(mprlManager);
            try
            {
                SyneLin.OpenModel.OpenModel openModel = null;
                SyneLin.OpenModel.Result.OpenModelResult modelResult = null;
                byte[] modelBytes = null;
                GALVENO.Services.Common.IServiceInputParam serviceParam;
                string fileName;
                GALVENO.StructModel.Loading.IResultClass resultClass;
                try
                {
                    openModel = SingletonHolder038.Invoke(modelStream);
                    if (resultStream != null)
                    {
                        modelResult = SingletonHolder135.Invoke(resultStream);
                    }
                    if (dataStream != null)
                    {
                        MemoryStream memoryStream = Holder136.Invoke();
                        try
                        {
                            StaticHolder068.Call(dataStream, memoryStream);
                            modelBytes = StaticHolder013.Call(memoryStream);
                        }
                        finally
                        {
                            if (memoryStream != null)
                            {
                                StaticHolder126.Call(memoryStream);
                            }
                        }
                    }
                }
                finally
                {
                    // When disposeStreams is true, each non-null stream read above is disposed
                    // here, also when reading threw.
                    if (disposeStreams)
                    {
                        if (modelStream != null)
                        {
                            Holder087.Call(modelStream);
                        }
                        if (resultStream != null)
                        {
                            Holder087.Call(resultStream);
                        }
                        if (dataStream != null)
                        {
                            Holder087.Call(dataStream);
                        }
                    }
                }
                // SingletonHolder102 and StaticHolder134 take the place of CreateServiceParam on
                // this route, so the result-loading and stage-path steps in that method do not run
                // here.
                serviceParam = SingletonHolder102.Invoke(mprlManager, project, openModel, modelResult, importSettings);
                StaticHolder134.Invoke(serviceParam);
                Holder064.Call(project, serviceParam);
                fileName = SingletonHolder087.Invoke(StringTable.Get(2596), Holder077.Call(SingletonHolder035.Invoke().ToString(), 0, 8), StringTable.Get(2621));
                outputPath = Relay03.Invoke(SyneLin.ConnectionLink.ConnectionLink.WorkingDirectory, fileName);
                // When Holder104 reports true for the generated path, StaticHolder063 is run on it
                // first, because WriteConvertedModel opens the file with FileMode.CreateNew.
                if (Holder104.Invoke(outputPath))
                {
                    StaticHolder063.Invoke(outputPath);
                }
                resultClass = Relay08.Call(Relay09.Invoke(Holder124.Call(serviceParam)), GALVENO.StructModel.Loading.TypeResultsClass.Connection);
                if (resultClass != null)
                {
                    Relay10.Call(resultClass, !StaticHolder076.Call(importSettings));
                    Holder007.Call(resultClass);
                }
                outputPath = WriteConvertedModel(serviceParam, importSettings, outputPath, null, modelBytes, openModel);
            }
            finally
            {
                if (project != null)
                {
                    StaticHolder126.Call(project);
                }
            }
            // ConvertModel always passes its extra viewer argument and no link. It starts the
            // viewer only when the write returned a path.
            if (!Holder043.Invoke(outputPath))
            {
                RunViewerAndWait(outputPath, importSettings, StringTable.Get(307), null);
            }
            return outputPath;
        }
        /// <summary>
        /// Produces the bytes through StaticHolder040 and writes them to a new file. A null result
        /// returns null without creating a file, and a null outputPath gets the same default name
        /// as the import routes. Any exception, including one from an existing file under
        /// CreateNew, is logged and turns into a null return. Callers treat null as nothing written
        /// and then skip the viewer.
        /// </summary>
        internal static string WriteConvertedModel(GALVENO.Services.Common.IServiceInputParam serviceParam, SyneLin.OpenModel.Connection.IdeaConImportSettings importSettings, string outputPath, List<int> connectionIds, byte[] modelBytes, SyneLin.OpenModel.OpenModel openModel)
        {
            byte[] content;
            string result;
            try
            {
                content = StaticHolder040.Invoke(serviceParam, importSettings, connectionIds, modelBytes, openModel, null);
                if (content == null)
                {
                    return null;
                }
                if (outputPath == null)
                {
                    string fileName = SingletonHolder087.Invoke(StringTable.Get(2596), Holder077.Call(SingletonHolder035.Invoke().ToString(), 0, 8), StringTable.Get(2621));
                    outputPath = Relay03.Invoke(SyneLin.ConnectionLink.ConnectionLink.WorkingDirectory, fileName);
                }
                FileStream fileStream = Holder131.Invoke(outputPath, FileMode.CreateNew, FileAccess.Write);
                try
                {
                    // The whole buffer is written from offset 0, so the file holds exactly the
                    // bytes StaticHolder040 returned.
                    Relay11.Call(fileStream, content, 0, content.Length);
                    Holder087.Call(fileStream);
                }
                finally
                {
                    if (fileStream != null)
                    {
                        StaticHolder126.Call(fileStream);
                    }
                }
                // The success message includes the path, and it is logged only after the file
                // stream has been disposed.
                SingletonHolder017.Call(logger, SingletonHolder087.Invoke(StringTable.Get(2641), outputPath, StringTable.Get(2654)), null);
                result = outputPath;
            }
            catch (Exception ex)
            {
                Holder099.Call(logger, StringTable.Get(2683), ex, null);
                result = null;
            }
            return result;
        }
        /// <summary>
        /// The folder watcher is set up before the try block, so an exception during setup
        /// propagates and the cleanup below never runs for that watcher. Errors while starting or
        /// waiting for the process are logged and not rethrown.
        /// </summary>
        internal static void RunViewerAndWait(string hostFile, SyneLin.OpenModel.Connection.IdeaConImportSettings importSettings, string extraArguments = null, SyneLin.ConnectionLink.ConnectionLink link = null)
        {
            FileSystemEventHandler changedHandler = new FileSystemEventHandler(OnWatcherChanged);
            LinkedFolderWatcher watcher = new LinkedFolderWatcher(link);
            // The watcher watches the link working directory, with a value derived from the host
            // file through StaticHolder102. OnWatcherChanged forwards its events to the link.
            StaticHolder094.Call(watcher, SyneLin.ConnectionLink.ConnectionLink.WorkingDirectory);
            SingletonHolder033.Call(watcher, StaticHolder102.Invoke(hostFile));
            Holder088.Call(watcher, changedHandler);
            // Holder084 gets a flag computed from the watcher's StaticHolder123 value; the finally
            // passes false to the same call.
            Holder084.Call(watcher, StaticHolder103.Invoke(StaticHolder123.Call(watcher), ""));
            string viewerPath = Relay03.Invoke(StaticHolder033.Invoke(Relay12.Call(StaticHolder049.Invoke())), StringTable.Get(2768));
            Holder112.Invoke(hostFile);
            // The host file is formatted into a string-table template, and extra arguments, when
            // they pass the Holder043 check, are joined to it with a second template.
            string arguments = SingletonHolder094.Invoke(StringTable.Get(2805), hostFile);
            if (!Holder043.Invoke(extraArguments))
            {
                arguments = StaticHolder130.Invoke(StringTable.Get(2816), arguments, extraArguments);
            }
            SingletonHolder017.Call(logger, SingletonHolder071.Invoke(new string[]
            {
                StringTable.Get(2831),
                viewerPath,
                StringTable.Get(2868),
                arguments,
                StringTable.Get(1740)
            }), null);
            try
            {
                System.Diagnostics.Process process = Relay13.Invoke();
                try
                {
                    System.Diagnostics.ProcessStartInfo startInfo = Relay14.Invoke(viewerPath, arguments);
                    SingletonHolder112.Call(process, startInfo);
                    StaticHolder019.Call(process);
                    // The method waits only when the settings are null or Holder122 reports true
                    // for them. The loop then ends only when StaticHolder083 reports true for the
                    // process, calling SingletonHolder082 with 500 between checks. In every other
                    // case it returns right after starting the process.
                    if (importSettings == null)
                    {
                        SingletonHolder017.Call(logger, StringTable.Get(2905), null);
                        while (!StaticHolder083.Call(process))
                        {
                            SingletonHolder082.Call(process, 500);
                            OnWaitTick();
                        }
                    }
                    else if (Holder122.Call(importSettings))
                    {
                        SingletonHolder017.Call(logger, StringTable.Get(3032), null);
                        while (!StaticHolder083.Call(process))
                        {
                            SingletonHolder082.Call(process, 500);
                            OnWaitTick();
                        }
                    }
                    SingletonHolder017.Call(logger, StringTable.Get(3159), null);
                }
                finally
                {
                    if (process != null)
                    {
                        StaticHolder126.Call(process);
                    }
                }
            }
            catch (Exception ex)
            {
                Holder099.Call(logger, StringTable.Get(3222), ex, null);
            }
            finally
            {
                // Cleanup runs in this order: the flag is set to false, the handler is removed,
                // then Holder029 runs on the watcher. It runs whether the process started, failed
                // or finished.
                Holder084.Call(watcher, false);
                Holder063.Call(watcher, changedHandler);
                Holder029.Call(watcher);
            }
        }
        /// <summary>
        /// Mirrors RunViewerAndWait step for step and differs only in the string-table entries for
        /// the executable name and the log messages, so a change to one usually belongs in both.
        /// </summary>
        internal static void RunSecondaryViewerAndWait(string hostFile, SyneLin.OpenModel.Connection.IdeaConImportSettings importSettings, string extraArguments = null, SyneLin.ConnectionLink.ConnectionLink link = null)
        {
            FileSystemEventHandler changedHandler = new FileSystemEventHandler(OnWatcherChanged);
            LinkedFolderWatcher watcher = new LinkedFolderWatcher(link);
            StaticHolder094.Call(watcher, SyneLin.ConnectionLink.ConnectionLink.WorkingDirectory);
            SingletonHolder033.Call(watcher, StaticHolder102.Invoke(hostFile));
            Holder088.Call(watcher, changedHandler);
            Holder084.Call(watcher, StaticHolder103.Invoke(StaticHolder123.Call(watcher), ""));
            string viewerPath = Relay03.Invoke(StaticHolder033.Invoke(Relay12.Call(StaticHolder049.Invoke())), StringTable.Get(3297));
            Holder112.Invoke(hostFile);
            string arguments = SingletonHolder094.Invoke(StringTable.Get(2805), hostFile);
            if (!Holder043.Invoke(extraArguments))
            {
                arguments = StaticHolder130.Invoke(StringTable.Get(2816), arguments, extraArguments);
            }
            SingletonHolder017.Call(logger, SingletonHolder071.Invoke(new string[]
            {
                StringTable.Get(2831),
                viewerPath,
                StringTable.Get(2868),
                arguments,
                StringTable.Get(1740)
            }), null);
            try
            {
                System.Diagnostics.Process process = Relay13.Invoke();
                try
                {
                    System.Diagnostics.ProcessStartInfo startInfo = Relay14.Invoke(viewerPath, arguments);
                    SingletonHolder112.Call(process, startInfo);
                    StaticHolder019.Call(process);
                    if (importSettings == null)
                    {
                        SingletonHolder017.Call(logger, StringTable.Get(3326), null);
                        while (!StaticHolder083.Call(process))
                        {
                            SingletonHolder082.Call(process, 500);
                            OnWaitTick();
                        }
                    }
                    else if (Holder122.Call(importSettings))
                    {
                        SingletonHolder017.Call(logger, StringTable.Get(3445), null);
                        while (!StaticHolder083.Call(process))
                        {
                            SingletonHolder082.Call(process, 500);
                            OnWaitTick();
                        }
                    }
                    SingletonHolder017.Call(logger, StringTable.Get(3564), null);
                }
                finally
                {
                    if (process != null)
                    {
                        StaticHolder126.Call(process);
                    }
                }
            }
            catch (Exception ex)
            {
                Holder099.Call(logger, StringTable.Get(3619), ex, null);
            }
            finally
            {
                Holder084.Call(watcher, false);
                Holder063.Call(watcher, changedHandler);
                Holder029.Call(watcher);
            }
        }
        private static void OnWaitTick()
        {
        }
        /// <summary>
        /// The service parameter is filled through the ref argument of StaticHolder009 and is
        /// returned as built when there is no model result. With a result, a failure while loading
        /// it is logged and ignored, and the stage-path step still runs.
        /// </summary>
        internal static GALVENO.Services.Common.IServiceInputParam CreateServiceParam(SyneLin.MPRL.IMprlManager mprlManager, IdeaProjectClass project, SyneLin.OpenModel.OpenModel openModel, SyneLin.OpenModel.Result.OpenModelResult modelResult, SyneLin.OpenModel.Connection.IdeaConImportSettings importSettings)
        {
            string projectPath = SingletonHolder098.Call(project, null);
            SyneLin.StucturalModelFromOpenModel.IDEAOpenFormatModelGenerator generator = Holder114.Invoke(SentinelFourteen.Invoke());
            GALVENO.Services.Common.IServiceInputParam serviceParam = null;
            GALVENO.CountryCode countryCode = StaticHolder056.Invoke(importSettings, openModel);
            StaticHolder009.Call(generator, openModel, StringTable.Get(3686), ref serviceParam, projectPath, mprlManager, countryCode);
            if (modelResult != null)
            {
                try
                {
                    SingletonHolder060.Call(generator, modelResult, serviceParam);
                }
                catch (Exception ex)
                {
                    Holder099.Call(logger, StringTable.Get(3709), ex, null);
                }
                // The stage path is set only when Holder013 is null. It combines the
                // SingletonHolder106 value, the analysis-model directory and the first Linear
                // descriptor's Holder107 value. When no Linear descriptor exists, FirstOrDefault
                // gives null and that null goes to Holder107.
                if (Holder013.Call(serviceParam) == null)
                {
                    GALVENO.StructModel.IAnalysisModelDescriptor descriptor = System.Linq.Enumerable.FirstOrDefault<GALVENO.StructModel.IAnalysisModelDescriptor>(Relay15.Call(SingletonHolder051.Call(Holder124.Call(serviceParam)), GALVENO.StructModel.AnalysisType.Linear));
                    string stagePath = Holder142.Invoke(SingletonHolder106.Call(serviceParam), CI.Common.DefaultFileNames.AnalysisModelDirectory, Holder107.Call(descriptor));
                    Relay16.Call(serviceParam, StaticHolder028.Invoke(stagePath));
                }
            }
            return serviceParam;
        }
        /// <summary>
        /// Forwards a change to the link held by the watcher. Senders that are not a
        /// LinkedFolderWatcher, or that hold no link, are ignored, and any exception is caught so
        /// it never reaches the code that raised the event.
        /// </summary>
        private static void OnWatcherChanged(object sender, FileSystemEventArgs e)
        {
            try
            {
                LinkedFolderWatcher watcher = sender as LinkedFolderWatcher;
                if (watcher != null)
                {
                    if (SingletonHolder031.Call(watcher) != null)
                    {
                        SingletonHolder031.Call(watcher).OnTempFileChanged(e);
                    }
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Hands Holder118 the object reached from the wizard through SingletonHolder046 and
        /// SingletonHolder029, together with the wizard itself. Every caller here runs it only
        /// after the wizard steps have been driven.
        /// </summary>
        public static void SaveWizardModel(GALVENO.Services.Common.IServiceInputParam serviceParam, BIMWizardVM wizardVm)
        {
            Holder118.Invoke(SingletonHolder029.Call(SingletonHolder046.Call(wizardVm)), wizardVm);
        }
        /// <summary>
        /// A null stream yields default settings from StaticHolder071. Otherwise the stream is
        /// deserialized as IdeaConImportSettings, and the as cast yields null if the result is some
        /// other type. SingletonHolder024 is then applied with false in both cases. The stream is
        /// disposed only when asked, also when deserialization throws.
        /// </summary>
        internal static SyneLin.OpenModel.Connection.IdeaConImportSettings ReadImportSettings(Stream settingsStream, bool disposeStream)
        {
            SyneLin.OpenModel.Connection.IdeaConImportSettings settings = null;
            if (settingsStream == null)
            {
                settings = StaticHolder071.Invoke();
            }
            else
            {
                try
                {
                    settings = SingletonHolder077.Call(StaticHolder139.Invoke(StaticHolder121.Invoke(typeof(SyneLin.OpenModel.Connection.IdeaConImportSettings).TypeHandle)), settingsStream) as SyneLin.OpenModel.Connection.IdeaConImportSettings;
                }
                finally
                {
                    if (disposeStream)
                    {
                        Holder069.Call(settingsStream);
                    }
                }
            }
            SingletonHolder024.Call(settings, false);
            return settings;
        }
        /// <summary>
        /// Drives a Steel wizard with the ECEN country code and the caller's createModel, wrapped
        /// as the CreateIOM delegate. It saves the result into a file opened with FileMode.Create,
        /// so an existing file is replaced. filePath is updated from the written stream only when
        /// every step up to the flush succeeds; an exception leaves the caller's value unchanged.
        /// </summary>
        internal static void ExportWizardModel(Action<SyneLin.OpenModel.Message.IIOMSettings, SyneLin.OpenModel.Message.IDEAProgress> createModel, ref string filePath)
        {
            SyneLin.StucturalModelFromOpenModel.IDEAOpenFormatModelGenerator generator = Holder114.Invoke(SentinelFourteen.Invoke());
            BIMWizardVM wizardVm = Holder101.Invoke(null, null, 0, generator, null);
            SingletonHolder110.Call(StaticHolder129.Call(wizardVm), filePath);
            Holder060.Call(wizardVm, GALVENO.CountryCode.ECEN);
            BIMWizardVM.CreateIOM createIom = new BIMWizardVM.CreateIOM(createModel.Invoke);
            BIMWizardController controller = StaticHolder113.Invoke(wizardVm, GALVENO.IDEAStructureType.Steel, generator, createIom);
            Holder137.Call(wizardVm, controller);
            SingletonHolder113.Call(controller, null);
            SentinelSeven.Call(wizardVm);
            StaticHolder118.Call(controller);
            FileStream fileStream = Holder131.Invoke(Relay17.Call(StaticHolder129.Call(wizardVm)), FileMode.Create, FileAccess.Write);
            try
            {
                SaveWizardModel(SingletonHolder029.Call(SingletonHolder046.Call(wizardVm)), wizardVm);
                StaticHolder107.Call(SingletonHolder103.Call(Holder124.Call(SingletonHolder029.Call(SingletonHolder046.Call(wizardVm)))));
                StaticHolder039.Call(Holder124.Call(SingletonHolder029.Call(SingletonHolder046.Call(wizardVm))));
                SyneLin.OpenModel.Connection.IdeaConImportSettings settings;
                // This step matches the stage-path step in CreateServiceParam and runs only when
                // Holder013 is null.
                if (Holder013.Call(SingletonHolder029.Call(SingletonHolder046.Call(wizardVm))) == null)
                {
                    GALVENO.StructModel.IAnalysisModelDescriptor descriptor = System.Linq.Enumerable.FirstOrDefault<GALVENO.StructModel.IAnalysisModelDescriptor>(Relay15.Call(SingletonHolder051.Call(Holder124.Call(SingletonHolder029.Call(SingletonHolder046.Call(wizardVm)))), GALVENO.StructModel.AnalysisType.Linear));
                    string stagePath = Holder142.Invoke(SingletonHolder106.Call(SingletonHolder029.Call(SingletonHolder046.Call(wizardVm))), CI.Common.DefaultFileNames.AnalysisModelDirectory, Holder107.Call(descriptor));
                    Relay16.Call(SingletonHolder029.Call(SingletonHolder046.Call(wizardVm)), StaticHolder028.Invoke(stagePath));
                }
                settings = StaticHolder071.Invoke();
                // The as cast passes null to SingletonHolder032 when the wizard is not a
                // BIMWizardVMConnection.
                Holder074.Call(settings, SingletonHolder032.Call(wizardVm as BIMWizardVMConnection));
                StaticHolder075.Invoke(SingletonHolder029.Call(SingletonHolder046.Call(wizardVm)), fileStream, settings, null);
                Holder087.Call(fileStream);
                filePath = SingletonHolder039.Call(fileStream);
            }
            finally
            {
                if (fileStream != null)
                {
                    StaticHolder126.Call(fileStream);
                }
            }
            // StaticHolder067 runs on the wizard only after the file has been disposed, and it is
            // skipped if saving threw.
            StaticHolder067.Call(wizardVm);
        }
        /// <summary>
        /// Merges the freshly exported data into the project's existing connection file and never
        /// adds entries. Each exported material, cross section and connection key must already
        /// exist in the file, or the method throws with that key. Entries present only in the file
        /// stay as they are. For example, exported materials {1, 2} against a file holding {1}
        /// throw on key 2. Because the file is written only after all three loops finish, any throw
        /// leaves it unchanged.
        /// </summary>
        internal static void ExportConnections(GALVENO.Services.Common.IServiceInputParam serviceParam, SyneLin.OpenModel.Connection.IdeaConImportSettings importSettings, SyneLin.IIdeaProject project)
        {
            SyneLin.BimToConnections.Service.ConnectionExportService exportService = StaticHolder003.Invoke(Holder016.Invoke(), serviceParam);
            StaticHolder011.Call(exportService);
            ConModeler.Data.ConDataContract exported = StaticHolder020.Call(exportService, null, importSettings, null);
            string connectionFile = Relay18.Invoke(SingletonHolder106.Call(SingletonHolder029.Call(project)), true);
            // A connection file path that fails the Holder104 check stops the export with an
            // exception naming the path.
            if (!Holder104.Invoke(connectionFile))
            {
                throw Holder025.Invoke(SingletonHolder094.Invoke(StringTable.Get(3812), connectionFile));
            }
            ConModeler.Data.ConDataContract existing = StaticHolder072.Invoke(connectionFile);
            IEnumerator<KeyValuePair<int, SyneLin.WsLibCssService.MaterialData>> materials = StaticHolder062.Call(Holder054.Call(exported));
            KeyValuePair<int, SyneLin.WsLibCssService.MaterialData> materialEntry;
            SyneLin.WsLibCssService.MaterialData material, existingMaterial = default;
            try
            {
                while (StaticHolder096.Call(materials))
                {
                    materialEntry = SingletonHolder099.Call(materials);
                    material = SingletonHolder065.Invoke(ref materialEntry);
                    if (!Relay19.Call(Holder054.Call(existing), Relay20.Invoke(ref materialEntry), ref existingMaterial))
                    {
                        throw Holder025.Invoke(SingletonHolder094.Invoke(StringTable.Get(3921), Relay20.Invoke(ref materialEntry)));
                    }
                    // A matched material replaces the file's entry under the same key; the
                    // cross-section loop below does the same.
                    StaticHolder079.Call(Holder054.Call(existing), Relay20.Invoke(ref materialEntry), material);
                }
            }
            finally
            {
                if (materials != null)
                {
                    StaticHolder126.Call(materials);
                }
            }
            IEnumerator<KeyValuePair<int, SyneLin.WsLibCssService.CrossSectionData>> crossSections = StaticHolder100.Call(Relay21.Call(exported));
            KeyValuePair<int, SyneLin.WsLibCssService.CrossSectionData> crossSectionEntry;
            SyneLin.WsLibCssService.CrossSectionData crossSection, existingCrossSection = default;
            try
            {
                while (StaticHolder096.Call(crossSections))
                {
                    crossSectionEntry = Relay22.Call(crossSections);
                    crossSection = StaticHolder133.Invoke(ref crossSectionEntry);
                    if (!SingletonHolder093.Call(Relay21.Call(existing), StaticHolder066.Invoke(ref crossSectionEntry), ref existingCrossSection))
                    {
                        throw Holder025.Invoke(SingletonHolder094.Invoke(StringTable.Get(3921), StaticHolder066.Invoke(ref crossSectionEntry)));
                    }
                    Holder022.Call(Relay21.Call(existing), StaticHolder066.Invoke(ref crossSectionEntry), crossSection);
                }
            }
            finally
            {
                if (crossSections != null)
                {
                    StaticHolder126.Call(crossSections);
                }
            }
            Dictionary<int, ConModeler.Data.ConnData>.Enumerator connections = StaticHolder081.Call(Relay23.Call(exported));
            KeyValuePair<int, ConModeler.Data.ConnData> connectionEntry;
            ConModeler.Data.ConnData connection, existingConnection = default;
            try
            {
                while (StaticHolder069.Invoke(ref connections))
                {
                    connectionEntry = StaticHolder105.Invoke(ref connections);
                    connection = Holder034.Invoke(ref connectionEntry);
                    if (!StaticHolder137.Call(Relay23.Call(existing), Holder065.Invoke(ref connectionEntry), ref existingConnection))
                    {
                        throw Holder025.Invoke(SingletonHolder094.Invoke(StringTable.Get(4002), Holder065.Invoke(ref connectionEntry)));
                    }

                    // Before any values are copied, the Holder141 value of each connection's
                    // Holder078 must be equal in both. A mismatch throws with the connection's
                    // Holder049 value and both compared values.
                    if (Holder141.Call(Holder078.Call(existingConnection)) != Holder141.Call(Holder078.Call(connection)))
                    {
                        throw Holder025.Invoke(Holder126.Invoke(StringTable.Get(4087), Holder049.Call(existingConnection), Holder141.Call(Holder078.Call(existingConnection)), Holder141.Call(Holder078.Call(connection))));
                    }
                    // Four values are copied from the exported connection onto the existing one,
                    // so the file keeps its own connection object and only these parts change.
                    SingletonHolder137.Call(existingConnection, Holder078.Call(connection));
                    SingletonHolder123.Call(existingConnection, SingletonHolder122.Call(connection));
                    SingletonHolder134.Call(existingConnection, Holder005.Call(connection));
                    StaticHolder010.Call(existingConnection, Holder035.Call(connection));
                }
            }
            finally
            {
                // The dictionary enumerator is a struct advanced by ref, so it is disposed
                // directly rather than through a null check.
                connections.Dispose();
            }
            // SingletonHolder068 is applied with 0 to the merged data just before it replaces the
            // file through FileMode.Create.
            SingletonHolder068.Invoke(existing, 0);
            FileStream output = Holder131.Invoke(connectionFile, FileMode.Create, FileAccess.Write);
            try
            {
                SingletonHolder121.Invoke(output, existing);
                Holder087.Call(output);
            }
            finally
            {
                if (output != null)
                {
                    StaticHolder126.Call(output);
                }
            }
        }
        /// <summary>
        /// Carries one ImportModel call's state into OnWizardClosed; each field is set by
        /// ImportModel before the wizard opens.
        /// </summary>
        private sealed class ImportContext
        {
            public SyneLin.OpenModel.Connection.IdeaConImportSettings ImportSettings;
            /// <summary>
            /// True once the project stream has been copied to disk and registered; it makes the
            /// callback export into the project's connection file instead of writing a converted
            /// file.
            /// </summary>
            public bool IsServiceQueued;
            /// <summary>
            /// May still be null when the wizard closes, in which case WriteConvertedModel chooses
            /// a default path.
            /// </summary>
            public string OutputPath;
            public IdeaProjectClass Project;
            public GALVENO.Services.Common.IServiceInputParam ServiceParam;
            public byte[] ModelBytes;
            public SyneLin.OpenModel.OpenModel OpenModel;
            public BIMWizardVM WizardVm;

            /// <summary>
            /// Does nothing unless both checks on args.Result pass. It then repeats the save,
            /// result-class and write-or-export steps of ImportModel's inline branch. The early
            /// return after writing keeps the export from also running. It does not start the
            /// viewer.
            /// </summary>
            internal void OnWizardClosed(WizardArgs args)
            {
                if (Holder062.Invoke(ref args.Result))
                {
                    if (SingletonHolder045.Invoke(ref args.Result))
                    {
                        ModelImporter.SaveWizardModel(ServiceParam, WizardVm);
                        GALVENO.StructModel.Loading.IResultClass resultClass = Relay08.Call(Relay09.Invoke(Holder124.Call(ServiceParam)), GALVENO.StructModel.Loading.TypeResultsClass.Connection);
                        if (resultClass != null)
                        {
                            Relay10.Call(resultClass, !StaticHolder076.Call(ImportSettings));
                            Holder007.Call(resultClass);
                        }
                        if (!IsServiceQueued)
                        {
                            OutputPath = ModelImporter.WriteConvertedModel(ServiceParam, ImportSettings, OutputPath, null, ModelBytes, OpenModel);
                            return;
                        }
                        ModelImporter.ExportConnections(ServiceParam, ImportSettings, Project);
                        SentinelEleven.Call(Project);
                    }
                }
            }
        }
    }
}
