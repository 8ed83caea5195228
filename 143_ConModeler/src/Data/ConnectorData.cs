using System;
using SyneLin.Common;
using SyneLin.Connections.Data;

namespace ConModeler.Data
{
    /// <summary>
	/// It is here for usage in ConDataContract.cs
    /// </summary>

	public enum TaskID
	{
        /// <summary>
        /// Without explicit values, members count up from 0 in declaration order, so reordering
        /// changes the stored numbers.
        /// </summary>
        conProject,
        conMaterial,
        conCrossSection,
        conConnectionList,
        conBoltAssembly,
        ProjectData,
        Materials,
        CrossSection,
        Connection,
        BoltAssembly
    }

    /// <summary>
    /// Defines possible values of Functionality elements in the model.
    /// </summary>

    public enum ConnectionFunctionality
    {
        Default = 0,
        Seismicity = 1
    }

    /// <summary>
    /// Implicit numbering from 0, so new members should only be appended at the end.
    /// </summary>
    public enum DataType
    {
        cnCodeSetup,
        Material,
        cnCss,
        cnProject,
        cnConn,
        cnReportSetup,
        cnBoltAssembly,
        ProjectData,
        CodeSetup,
        CrossSection,
        Connection,
        ReportSetup,
        BoltAssembly
    }

    [Flags]
    public enum VersionFlags
    {
        /// <summary>
        /// Each value is a single bit, so several version switches can be combined in one field.
        /// </summary>
        Nothing = 0,            // no version switching
        SwitchVersion3 = 1,     // switch +> -
        SwitchVersion4 = 2,     // switch +> -
        SwitchVersion9 = 4,     // switch +> -
        SwitchVersion10 = 8,    // switch +> -
        SwitchVersion10_1 = 16, // switch +> -
        SwitchVersion20 = 32,   // switch +> -
        SwitchVersion21 = 64,	// switch +> -
        // the values that the project editor (101's ConEditorVM) reads, of another version
        Version_9_1 = 128,
        Bool10_1 = 256,
        Version_10_1 = 512,
        Operation10_1 = 1024,
        Version_10_1_3 = 2048,
        Version_10_1_7 = 4096
    }

	#region see ConModelerM.ConnectionPlugin.Service ConnectionPlugIn.Client\Data\ConnectionInProject.cs

	public enum SceneViewType
    {
        Solid,
        Transparent,
        Wireframe
    };

    public enum ScenePresentationType
    {
        // coloring based on design
        Design = 0,
        // coloring based on capacity
        OverallCheck = 1,
        // coloring based on strain check
        StrainCheck = 2,
        // coloring based on equivalent stress ( total behaviour)
        EquivalentStress = 3,
        // colering based on plastic strain (individual components behaviour)
        PlasticStrain = 4
    }

    #endregion
}
