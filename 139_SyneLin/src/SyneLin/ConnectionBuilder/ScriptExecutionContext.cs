using CI.Geometry3D;
using GALVENO.Services.NonConformity;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using SyneLin.Connections;
using SyneLin.Connections.Model;
using SyneLin.Connections.Param;
using SyneLin.WsLibCssService;
using System;
using System.Collections.Generic;
using System.Linq;
using CI.ApplicationSettings.PreDesign;

namespace SyneLin.ConnectionBuilder {
  /// <summary>
  /// Shared state for one script run. Materials, cross-sections and connectors are cached by name
  /// for the lifetime of the instance, and operation and part numbering is kept here.
  /// </summary>
  public class ScriptExecutionContext : IScriptExecutionContext {
    /// <summary>
    /// Stays 0 until BeginOperation is called.
    /// </summary>
    private int mOperationId;
    private int mPartId;

    public ScriptExecutionContext() {
      ConnectorsByName = new Dictionary<string, ConnectorProperties>();
      mMaterials = new Dictionary<string, IMaterial>();
      mCrossSections = new Dictionary<string, ICrossSection>();

      DefaultBeamSegmentLength = 0;
      NonConformityIssues = new NonConformityIssues();
      DivisionCylindricalTubes = 3;
      DivisionRectangularTubes = 12;
      MemberLengthRatio = 3;
      ExtensionLengthRationOpenSections = 1;
      ExtensionLengthRationCloseSections = 2;

      DeactivatedBeams = new HashSet<int>();
      ConnectionPointLCS = new Matrix44();
    }

    #region IScriptExecutionContext
    /// <summary>
    /// Gets the current operation id in script.
    /// </summary>
    public int CurrentOperationId {
      get {
        return mOperationId;
      }
    }

    /// <summary>
    /// Gets or sets the default length of beam segment.
    /// </summary>
    public double DefaultBeamSegmentLength { get; set; }

    /// <summary>
    /// Gets or sets the max diameter of CHS used during a connection construction.
    /// </summary>
    public double MaxDiameterCHS { get; set; }

    /// <summary>
    /// Supported member id (has_conn True)
    /// </summary>
    public int SupportedMemberId { get; set; }

    /// <summary>
    /// Gets or sets the executed connection non-conformity issues.
    /// </summary>
    public INonConformityIssues NonConformityIssues { get; set; }

    /// <summary>
    /// Deactivated beams set
    /// </summary>
    public ISet<int> DeactivatedBeams { get; set; }

    /// <summary>
    /// Get connector by name
    /// </summary>
    /// <param name="connectorName">Name of the connector</param>
    /// <returns>Connector</returns>
    public IConnectorProperties GetConnectorByName(string connectorName) {
      ConnectorProperties theConnector;
      // The first request for a name creates an empty connector and stores it. Later calls return
      // that same instance, so settings a caller puts on it persist for every later lookup.
      if (!ConnectorsByName.TryGetValue(connectorName, out theConnector)) {
        theConnector = new ConnectorProperties();
        ConnectorsByName.Add(connectorName, theConnector);
      }
      return theConnector;
    }
    #endregion

    #region Material management
    private Dictionary<string, IMaterial> mMaterials;
    private Dictionary<string, ICrossSection> mCrossSections;

    public Dictionary<string, ConnectorProperties> ConnectorsByName { get; set; }

    public IMaterialFactory MaterialFactory { get; set; }

    public GALVENO.StructModel.Libraries.CrossSection.ICssFactory CssFactory { get; set; }

    /// <summary>
    /// Get material by name
    /// </summary>
    /// <param name="materialName">Name of the material</param>
    /// <returns>Material</returns>
    public IMaterial GetMaterialByName(string materialName) {
      IMaterial theMaterial;
      // Only successful lookups are cached. An unknown name throws every time and is looked up
      // again on each call.
      if (!mMaterials.TryGetValue(materialName, out theMaterial)) {
        // we try first json of steel 
        theMaterial = GALVENO.StructModel.Libraries.MaterialLib.Steel.MaterialLibrary.Instance.GetSteel(MaterialFactory, materialName);
        if (theMaterial == null) // if not steel, concrete
        {
          theMaterial = GALVENO.StructModel.Libraries.MaterialLib.Concrete.MaterialLibrary.Instance.GetConcrete(MaterialFactory, materialName);

          if (theMaterial == null) // there must be material
          {
            throw new KeyNotFoundException(string.Format(Constants.CannotFindMaterialX, materialName));
          }
        }

        mMaterials.Add(materialName, theMaterial);
      }

      return theMaterial;
    }

    /// <summary>
    /// Get cross-section by name
    /// </summary>
    /// <param name="cssName">Name of the cross section</param>
    /// <param name="materialName">Name of the material</param>
    /// <returns>CrossSection</returns>
    public ICrossSection GetCrossSectionByName(string cssName, string materialName) {
      // The material is resolved before the cache check, so an unknown material name throws even
      // when the cross-section is already cached.
      IMaterial material = GetMaterialByName(materialName);
      ICrossSection cs;
      // The cache is keyed by cross-section name and material name, so each material gets its own
      // section instance.
      string cacheKey = cssName + "|" + materialName;
      if (!mCrossSections.TryGetValue(cacheKey, out cs)) {
        cs = GALVENO.StructModel.Libraries.CrossSectionLib.CssLibrary.Instance.GetCrossSection(CssFactory, cssName, material, Guid.Empty, null);
        mCrossSections.Add(cacheKey, cs);
      }

      return cs;
    }

    /// <summary>
    /// Get material by type
    /// </summary>
    /// <param name="materialType">Type of the material</param>
    /// <returns>Material</returns>
    public IMaterial GetMaterialByType(MaterialType materialType) {
      switch (materialType) {
        case MaterialType.Steel:
          // This searches only materials already loaded through GetMaterialByName and returns null
          // when none of the requested kind has been loaded.
          return mMaterials.Values.Where(a => a is IMatSteel).FirstOrDefault();

        case MaterialType.Concrete:
          return mMaterials.Values.Where(a => a is IMatConcrete).FirstOrDefault();

        case MaterialType.Timber:
          return mMaterials.Values.Where(a => a is IMatTimber).FirstOrDefault();
      }

      // Any material type not handled above yields null.
      return null;
    }

    public PreferredRounding GetPreferredRounding()
    {
      // This always returns the type's default value, with no rounding preference taken from
      // settings.
      return default(PreferredRounding);
    }
    #endregion

    /// <summary>
    /// Gets or sets the division of cylindrical tube.
    /// </summary>
    public int DivisionCylindricalTubes { get; set; }

    /// <summary>
    /// Gets or sets the division of rectangular tube.
    /// </summary>
    public int DivisionRectangularTubes { get; set; }

    /// <summary>
    /// Gets or sets the member length ratio.
    /// </summary>
    public double MemberLengthRatio { get; set; }

    /// <summary>
    /// Gets or sets the extension length ration open sections.
    /// </summary>
    public double ExtensionLengthRationOpenSections { get; set; }

    /// <summary>
    /// Gets or sets the extension length ration close sections.
    /// </summary>
    public double ExtensionLengthRationCloseSections { get; set; }

    /// <summary>
    /// Gets or sets the connection point matrix
    /// </summary>
    public IMatrix44 ConnectionPointLCS { get; set; }

    /// <summary>
    /// Reset context
    /// </summary>
    public void Reset() {
    }

    /// <summary>
    /// Modifies context for the operation
    /// </summary>
    /// <param name="operationId">ID of the operation</param>
    public void BeginOperation(int operationId) {
      // Part numbering restarts with each operation, so part ids are unique only within one
      // operation.
      mOperationId = operationId;
      mPartId = 1;
    }

    /// <summary>
    /// Gets the generated id of the part which we are creating
    /// </summary>
    /// <returns>Part Identificator</returns>
    public int GetPartId() {
      // Post-increment: after BeginOperation the first call returns 1, the next returns 2, and so
      // on.
      return mPartId++;
    }
  }
}
