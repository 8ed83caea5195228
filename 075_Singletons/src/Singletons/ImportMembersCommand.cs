/*
 * Runs a member import as a command and turns its outcome into a CommandResult. ImportState holds
 * the generator, file, section, target name and input parameter. Its Execute runs the import, then
 * returns either the mapped result for a non-default status, a Success result or, on any
 * exception, a logged Failed result. CreateImportedItems builds a tree of imported items from the
 * cross-sections and one-dimensional members of the input parameter's model. ResultFactory hands
 * out CommandResult objects with status None.
 */
namespace Singletons
{
    using GALVENO.StartupApp;
    using PrideZa.Diagnostics;
    using SyneLin.OpenModel;
    using GALVENO.Services.Common;
    using System;
    using System.Collections.ObjectModel;
    using CI.DataModel;
    using GALVENO.StructModel.Conversion;
    using GALVENO.StructModel.Libraries.CrossSection;
    using GALVENO.StructModel.Structure;
    using GALVENO.Imports;

    internal class ImportMembersCommand : CommandBase<CommandResult>
    {
        #region Private Fields

        private string sourcePath;
        /// <summary>
        /// Created per command instance, before the constructor body runs; ImportState.Execute
        /// writes to it through its owner when the import throws.
        /// </summary>
        private PrideZa.Diagnostics.IIdeaLogger logger = InstanceHolder095.Create(ResourceStringTable.Get(14774), default(PrideZa.Diagnostics.LoggerCreationOptions));

        #endregion
        #region Internal Constructors

        internal ImportMembersCommand(GALVENO.StartupApp.MainViewController controller, string sourcePath) : base(controller)
        {
            this.sourcePath = sourcePath;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Returns a collection with one root item whose object is null. The root has a child per
        /// cross-section, and each section child has a child for every member. With 2 sections and
        /// 3 members the tree holds 1 + 2 + 6 = 9 items. With no sections the root is still
        /// returned, childless.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<GALVENO.StructModel.Conversion.IImportedItem> CreateImportedItems(GALVENO.Services.Common.IServiceInputParam inputParam)
        {
            System.Collections.ObjectModel.ObservableCollection<GALVENO.StructModel.Conversion.IImportedItem> e = ServiceHolder039.Create();
            // Both containers come from the same model of inputParam, filtered by type handle; the
            // loops below cast each element to that interface.
            CI.DataModel.IContainer ao = ServiceHolder119.Invoke(Marker09.Invoke(ModelAccessor.Invoke(inputParam)), BrineHolder.Create(typeof(GALVENO.StructModel.Libraries.CrossSection.ICrossSection).TypeHandle), false);
            CI.DataModel.IContainer s = ServiceHolder119.Invoke(Marker09.Invoke(ModelAccessor.Invoke(inputParam)), BrineHolder.Create(typeof(GALVENO.StructModel.Structure.IMember1D).TypeHandle), false);
            GALVENO.StructModel.Conversion.ImportedItem ac = ZincHolder.Create(null, ResourceStringTable.Get(14739), false);
            foreach (GALVENO.StructModel.Libraries.CrossSection.ICrossSection ae in ao)
            {
                GALVENO.StructModel.Conversion.ImportedItem af = ZincHolder.Create(ae, NameAccessor.Invoke(ae), false);
                // The inner loop restarts for each cross-section, so every member appears once
                // under each section item.
                foreach (GALVENO.StructModel.Structure.IMember1D ah in s)
                {
                    GALVENO.StructModel.Conversion.ImportedItem ai = ZincHolder.Create(ah, NameAccessor.Invoke(ah), false);
                    TimberHolder.Invoke(Holder060.Invoke(af), ai);
                }
                // The section item is attached to the root only after all its member children have
                // been added.
                TimberHolder.Invoke(Holder060.Invoke(ac), af);
            }
            TimberHolder.Invoke(e, ac);
            return e;
        }

        #endregion

        #region Public Methods

        public override string GetCmdDescription()
        {
            return DiffuserSentinel.Create();
        }

        [System.Serializable]
        internal sealed class ResultFactory
        {
            #region Public Static Fields

            public static readonly ImportMembersCommand.ResultFactory Instance = JasperHolder.Create();

            public static System.Func<CommandResult> SuccessFactory;

            public static System.Func<CommandResult> FailureFactory;

            #endregion

            #region Public Constructors

            public ResultFactory()
            {
            }

            #endregion

            #region Internal Methods

            /// <summary>
            /// Gives the same result as CreateDefault: a new CommandResult with status None.
            /// </summary>
            internal CommandResult CreateEmpty()
            {
                CommandResult e = new CommandResult();
                InstanceHolder0932.Invoke(e, CommandResult.ResultStatus.None);
                return e;
            }

            internal CommandResult CreateDefault()
            {
                CommandResult e = new CommandResult();
                InstanceHolder0932.Invoke(e, CommandResult.ResultStatus.None);
                return e;
            }

            #endregion
        }

        /// <summary>
        /// All fields must be set before Execute. owner supplies MainController for the import call
        /// and the logger for the catch block.
        /// </summary>
        private sealed class ImportState
        {
            #region Public Fields

            public GALVENO.Services.Common.IStructModelGenerator generator;

            public string fileName;

            public string sectionName;

            public ImportMembersCommand owner;

            public GALVENO.Services.Common.IServiceInputParam inputParam;

            public string targetName;

            #endregion

            #region Public Constructors

            public ImportState()
            {
            }

            #endregion

            #region Internal Methods

            internal CommandResult Execute()
            {
                try
                {
                    // inputParam is passed by ref, so the field afterwards holds what the import
                    // call left there, and every later step uses that value.
                    GALVENO.Imports.IImportResult e = Holder051.Invoke(generator, fileName, sectionName, CoreSentinel.Invoke(owner.MainController), null, ref inputParam);
                    // Any status other than the enum default returns here through
                    // ImportResultMapper, which skips the follow-up steps and the Success result
                    // below.
                    if (ReelSentinel.Invoke(e) != default(GALVENO.Imports.ImportStatus))
                    {
                        return ImportResultMapper.FromImportResult(e);
                    }

                    InstanceHolder049.Create(fileName, inputParam);
                    Holder082.Invoke(inputParam, InstanceHolder112.Create(ModelAccessor.Invoke(inputParam), ModelDataAccessor.Invoke(inputParam), ModelSettingsAccessor.Invoke(inputParam)));
                    WindowSentinel.Invoke(inputParam, targetName);
                    // The Success result carries the updated inputParam, a fixed message and a
                    // value taken from the import result e.
                    CommandResult ap = new CommandResult();
                    ServiceHolder055.Invoke(ap, inputParam);
                    InstanceHolder0932.Invoke(ap, CommandResult.ResultStatus.Success);
                    GlowSentinel.Invoke(ap, ResourceStringTable.Get(18736));
                    Holder069.Invoke(ap, StaticHolder142.Invoke(e));
                    return ap;
                }
                catch (System.Exception ac)
                {
                    // The log message joins resource strings with sectionName and fileName; a null
                    // name becomes an empty string, so the array holds no nulls.
                    LogWriter.Invoke(owner.logger, KelpHolder.Create(new string[]
                    {
                        ResourceStringTable.Get(18745),
                        sectionName == null ? string.Empty : sectionName,
                        ResourceStringTable.Get(17914),
                        fileName != null ? fileName : string.Empty,
                        ResourceStringTable.Get(18860)
                    }), ac, null);
                    // An exception from the import call or from any follow-up step ends here as a
                    // Failed result instead of propagating to the caller.
                    CommandResult bi = new CommandResult();
                    InstanceHolder0932.Invoke(bi, CommandResult.ResultStatus.Failed);
                    GlowSentinel.Invoke(bi, ImportErrorMessage.Create());
                    return bi;
                }
            }

            #endregion
        }

        #endregion
    }
}
