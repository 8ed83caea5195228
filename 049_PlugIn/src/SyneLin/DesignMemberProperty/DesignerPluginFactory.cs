/*
 * Decides which design plugins a project's plugin manager holds and then adds a report plugin. It
 * first records which plugins are already present and works out licence flags. It then narrows the
 * steel and concrete flags to two norm codes. Each plugin block creates its plugin when it is
 * absent and allowed, or removes it when it is present and no longer allowed. Two static flags,
 * set once per process from marker files, switch the connection and user-defined-forces plugins
 * on.
 */
namespace SyneLin.DesignMemberProperty
{
    using SyneLin.Common.PlugIn;
    using SyneLin.DesignMemberProperty.PlugIn;
    using SyneLin.WsBase;
    using SyneLin.WsBase.ReportPlugIn;
    using System;
    using System.IO;
    using System.Linq;
    using Unity;

    /// <summary>
    /// Creates the design plugins for a project.
    /// </summary>
    internal class DesignerPluginFactory : IPluginModule
    {
        /// <summary>
        /// Used to resolve plugins created by type name, passed to plugin constructors, and used to
        /// hold the report plugin registrations.
        /// </summary>
        IUnityContainer container;
        /// <summary>
        /// Set once by the static constructor when its marker file exists in the application base
        /// directory; gates creation of the connection plugin.
        /// </summary>
        static bool isConnectionPlugin;
        /// <summary>
        /// Set once by the static constructor from a second marker file; gates the
        /// user-defined-forces plugin.
        /// </summary>
        static bool isUserDefinedForces;

        /// <summary>
        /// Initializes a new instance of the <see cref="DesignerPluginFactory"/> class.
        /// </summary>
        /// <param name="container">The container for unity.</param>
        internal DesignerPluginFactory(IUnityContainer container)
        {
            this.container = container;
        }
        /// <summary>
        /// Gets or sets the container.
        /// </summary>
        protected IUnityContainer Container { get => container; private set => container = value; }

        /// <summary>
        /// Creates plugins for project
        /// </summary>
        public void CreatePluginsForProject(IProjectInfo projectInfo, IWsPluginManager pluginManager)
        {
            // These presence checks are taken before any change, so every create or remove below
            // is decided against the state at entry; a plugin is created only if absent and
            // removed only if present.
            bool isInPluginManager = pluginManager.Plugins.Any(p => p is PlugInConcreteCheck);
            bool isSteelPluginUsed = pluginManager.Plugins.Any(p => p is global::PlugIn.SteelClient.PlugInSteelCheck);
            bool isTendonPluginUsed = pluginManager.Plugins.Any(p => p is global::PlugIn.TendonClient.PlugInTendonCheck);
            bool isApplyDesignSummaryPlugin = pluginManager.Plugins.Any(p => p is global::PlugIn.DesignSummary.PlugInDesignSummary);

            // The initial true values are replaced at once by the protection checks below.
            bool IsConcretePluginLicenced = true;
            bool bIsSteelLicenced = true;
            IsConcretePluginLicenced = IsProtectionConcrete();
            bIsSteelLicenced = IsProtectionSteel();
            bool isTendonLicenced = IsProtectionTendon();

            // A licence only counts for the DE and CZ variants of the norm; for example, an admin
            // user on any other norm code starts with bIsSteelLicenced true and ends with false,
            // which later triggers removal of existing plugins.
            if (bIsSteelLicenced)
            {
                if (projectInfo.NormCode != NormCode.CSN_EN_1992_1_1_DE &&
                     projectInfo.NormCode != NormCode.CSN_EN_1992_1_1_CZ)
                {
                    bIsSteelLicenced = false;
                }
            }
            if (IsConcretePluginLicenced)
            {
                if (projectInfo.NormCode != NormCode.CSN_EN_1992_1_1_DE &&
                     projectInfo.NormCode != NormCode.CSN_EN_1992_1_1_CZ)
                {
                    IsConcretePluginLicenced = false;
                }
            }

            // User defined forces plugin
            if (isUserDefinedForces)
            {
                // The type is looked up by its assembly-qualified name, and the factory resolves
                // an instance of that type from the container.
                Type udfPluginType = Type.GetType("SyneLin.DesignMemberProperty._50_BridgeLoadRating.UserDefinedForcesForCombo.SyneLin.DesignMemberProperty.UserDefinedForcesForCombo, SyneLin.DesignMemberProperty.UserDefinedForcesForCombo");
                pluginManager.CreatePlugin(udfPluginType, new Func<Type, IPlugIn>((t) => (IPlugIn)container.Resolve(udfPluginType)));
            }

            // Create concrete plugin only for a concrete project.
            if ((projectInfo.IsConcreteProject) && (!isInPluginManager) && (IsConcretePluginLicenced != false))
            {
                // Reached only for a concrete project with a concrete licence when no concrete
                // check plugin is registered yet.
                pluginManager.CreatePlugin(typeof(PlugInConcreteCheck), (_) => new PlugInConcreteCheck(Container, projectInfo.ProjectData, false, null));
            }
            else if (((!projectInfo.IsConcreteProject) || (!IsConcretePluginLicenced)) && isInPluginManager)
            {
                // First finds a match here because isInPluginManager was true and nothing above
                // removed this plugin.
                pluginManager.Remove(pluginManager.Plugins.First(p => p is PlugInConcreteCheck));
            }

            // Load rating needs its own protection bit on top of a bridge project, a concrete
            // project and the concrete licence.
            bool b50CreateqdBridgeLoadRating = IsProtectionBLR();

            //50CreatedBridgeLoadRating plugin manager reference
            bool isLoadRatingPluginUsed = pluginManager.Plugins.Any(p => p is _50_BridgeLoadRating.BridgeLoadRatingPlugin);


            // 50 Bridge Load Rating plugin with the concrete plugin
            if (projectInfo.IsBridgeProject && projectInfo.IsConcreteProject && (!isLoadRatingPluginUsed)
                 && IsConcretePluginLicenced && b50CreateqdBridgeLoadRating)
            {
                // The create and remove conditions are exact opposites, so an existing load rating
                // plugin stays untouched when all requirements still hold.
                pluginManager.CreatePlugin(typeof(_50_BridgeLoadRating.BridgeLoadRatingPlugin), (_) => new _50_BridgeLoadRating.BridgeLoadRatingPlugin(Container));
            }
            else if (((!projectInfo.IsConcreteProject) || !IsConcretePluginLicenced || !projectInfo.IsBridgeProject ||
                  !b50CreateqdBridgeLoadRating) && isLoadRatingPluginUsed)
            {
                pluginManager.Remove(pluginManager.Plugins.First(p => p is _50_BridgeLoadRating.BridgeLoadRatingPlugin));
            }

            // In this block only the connection plugin is created, and only for a steel project
            // with a steel licence and the marker flag set; the steel check plugin itself is only
            // ever removed, in the branch below.
            if (!isSteelPluginUsed)
            {
                if (projectInfo.IsSteelProject)
                {
                    if (bIsSteelLicenced)
                    {
                        if (isConnectionPlugin)
                        {
                            Type connectionPluginType = Type.GetType("Concrete_CodeCheck.Connection_CodeCheck.SyneLin.DesignMemberProperty.PlugIn, SyneLin.DesignMemberProperty.PlugIn.Connection");
                            pluginManager.CreatePlugin(connectionPluginType, (_) => (IPlugIn)container.Resolve(connectionPluginType));
                        }
                    }
                }
            }
            else if (isSteelPluginUsed)
            {
                // The steel check plugin is dropped when the project is not a steel project or the
                // steel licence failed, including on a norm-code mismatch.
                if (!projectInfo.IsSteelProject || !bIsSteelLicenced)
                {
                    pluginManager.Remove(pluginManager.Plugins.First(p => p is global::PlugIn.SteelClient.PlugInSteelCheck));
                }
            }

            // The summary is wanted when steel or concrete qualifies; for example, a licensed
            // concrete project without steel still gets it, and removal below needs both to fail.
            if (!isApplyDesignSummaryPlugin)
            {
                if (projectInfo.IsSteelProject && bIsSteelLicenced != false
                        || projectInfo.IsConcreteProject && IsConcretePluginLicenced != false)
                {
                    pluginManager.CreatePlugin(typeof(global::PlugIn.DesignSummary.PlugInDesignSummary), _ => new global::PlugIn.DesignSummary.PlugInDesignSummary(Container));
                }
            }
            else if (isApplyDesignSummaryPlugin)
            {
                if (!projectInfo.IsSteelProject || !bIsSteelLicenced)
                {
                    if (!projectInfo.IsConcreteProject || !IsConcretePluginLicenced)
                    {
                        pluginManager.Remove(pluginManager.Plugins.First(p => p is global::PlugIn.DesignSummary.PlugInDesignSummary));
                    }
                }
            }
            // Runs on every call, after all design plugin decisions.
            CreateReportPlugin(pluginManager);//Report plugin
        }

        /// <summary>
        /// Runs once per process before first use, so adding or deleting a marker file takes effect
        /// only after a restart.
        /// </summary>
        static DesignerPluginFactory()
        {
            if (File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CONNECTION_PLUGIN_FILE")))
            {
                isConnectionPlugin = true;
            }
            if (File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "USER_DEFINED_FORCES_FILE")))
            {
                isUserDefinedForces = true;
            }
        }

        /// <summary>
        /// Only admin users can be licensed; for them the result is true when either of two
        /// protection bitmap entries reads back as non-zero.
        /// </summary>
        private bool IsProtectionConcrete()
        {
            bool isLicenced = ApplicationEnvironment.IsAdminUser;
            object value = null;
            if (isLicenced)
            {
                bool isConcrete = false;
                ApplicationEnvironment.CurrentProtectionSectioB.PropertiesData.IsReadProlectPropertyBitmap(1001, ref value);
                if (value != null)
                {
                    isConcrete = (uint)value != 0u;
                }
                bool isConcreteCZ = false;
                ApplicationEnvironment.CurrentProtectionSectioB.PropertiesData.IsReadProlectPropertyBitmap(1009, ref value);
                if (value != null)
                {
                    isConcreteCZ = (uint)value != 0u;
                }
                isLicenced = isConcrete | isConcreteCZ;
            }
            return isLicenced;
        }

        /// <summary>
        /// Steel licensing depends only on the admin flag here; the norm-code restriction is
        /// applied by the caller.
        /// </summary>
        private bool IsProtectionSteel()
        {
            return ApplicationEnvironment.IsAdminUser;
        }

        /// <summary>
        /// Reports no tendon licence in every case.
        /// </summary>
        private bool IsProtectionTendon()
        {
            return false;
        }

        /// <summary>
        /// Returns true only when the bitmap entry is read as a non-zero value; unlike the concrete
        /// check it does not require an admin user.
        /// </summary>
        private bool IsProtectionBLR()
        {
            object value = null;
            ApplicationEnvironment.CurrentProtectionSectioB.PropertiesData.IsReadProlectPropertyBitmap(1036, ref value);
            if (value != null && (uint)value > 0)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Create a Report plugin for the Concrete splugin
        /// </summary>
        private void CreateReportPlugin(IWsPluginManager pluginManager)
        {
            //Create a Report plugin with a ReportEditorVM
            var rpgin = new ReportPlugIn<ReportEditorVM>(Container)
            {
                OnelineMode = true
            };
            //The plugin is added to container.
            container.RegisterInstance<IPlugIn>("Report", rpgin);
            // The same instance is registered under the name "Report" as IPlugIn and as the
            // default IReportPlugIn, so both lookups return one object.
            container.RegisterInstance<IReportPlugIn>(rpgin);

            // The factory hands back the instance built above instead of constructing a new one,
            // so the manager and the container share it.
            pluginManager.CreatePlugin(typeof(ReportPlugIn<ReportEditorVM>), t => rpgin);
        }
    }
}
