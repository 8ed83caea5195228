using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using CI.DataModel;
using GALVENO.StructModel.Structure;
using GALVENO.StructModel.Loading;
using CI.Common;

namespace GALVENO.Prestress.TendonDesignerProject
{
    /// <summary>
    /// Represents strategy of generating extremes.
    /// </summary>
    public enum GenerationExtremeStrategy
    {
        /// <summary>
        /// Members have no explicit values, so All is 0 and ExtremeOnly 1; inserting a member
        /// earlier changes the numbers of those after it.
        /// </summary>
        All,
        ExtremeOnly,
    }

    /// <summary>
    /// Represents position of Z axis on the screen.
    /// </summary>
    public enum ZAxisOrientation
    {
        /// <summary>
        /// Upward is 0 and Downward 1 by declaration order; DefaultLocalZAxisOrientation returns
        /// one of them.
        /// </summary>
        Upward,
        Downward
    }

    /// <summary>
    /// Represents log location type.
    /// </summary>
    public enum ResultLocationType
    {
        /// <summary>
        /// IDEA path
        /// </summary>
        IDEA,
        /// <summary>
        /// RFEM path
        /// </summary>
        RFEM,
        /// <summary>
        /// RSTAB path
        /// </summary>
        RSTAB
    }

    /// <summary>
    /// TendonPointsDimType
    /// </summary>
    public enum TendonPointsDimType
    {
        /// <summary>
        /// No draw
        /// </summary>
        NoDraw,

        /// <summary>
        /// Grid set in X
        /// </summary>
        GrigSetInX,

        /// <summary>
        /// Grid set in YZ
        /// </summary>
        GridSetInYZ,

        SetInX,

        SetInYorZ
    }


    /// <summary>
    /// Type of TendonDimPositionXFrom; Tendon is 0 and DesignMember 1 by declaration order.
    /// </summary>
    public enum PositionXFrom
    {
        Tendon,
        DesignMember,
    }


    /// <summary>
    /// Type of TendonVerticalPositionRelatedTo; TendonAxis is 0 and GridBarAxis 1.
    /// </summary>
    public enum TendonOnXBeamDistRelatedTo
    {
        TendonAxis,
        GridBarAxis
    }

    /// <summary>
    /// Contains attributes for Tendon Designer Project.
    /// </summary>
	[Guid("7C0FDF63-8BAB-4A57-8748-76C3A8AD7C5C")]
	public interface ITendonDesignerProjectAttribute
	{
        /// <summary>
        /// This property represents default of Class of the structure in ULS.
        /// </summary>
        int DefaultClassULS { get; set; }

        /// <summary>
        /// This property represents default of Class of the structure in SLS Characteristic combination.
        /// </summary>
        int DefaultClassSLSChar { get; set; }

        /// <summary>
        /// This property represents default of Class of the structure in SLS Fequent combination.
        /// </summary>
        int DefaultClassSLSFreq { get; set; }

        /// <summary>
        /// This property represents default of Class of the structure in SLS Quasi-permanent combination.
        /// </summary>
        int DefaultClassSLSQP { get; set; }

        /// <summary>
        /// This property represents default of Class of the structure in ULS Accidental combination.
        /// </summary>
        int DefaultClassULSAcc { get; set; }

        /// <summary>
        /// This property represents default of Class of the structure in ULS Fatigue combination.
        /// </summary>
        int DefaultClassULSFat { get; set; }

        /// <summary>
        /// Gets or sets the generation strategy.
        /// </summary>
        /// <value>
        /// The generation strategy.
        /// </value>
        GenerationExtremeStrategy GenerationStrategy { get; set; }

        /// <summary>
        /// Indicates load case used for as load balancing load in the EN 1992-1-1:2004 prestress check. Added in version 8.1.
        /// </summary>
        IModelItem LoadBalancingLoad { get; set; }


        /// <summary>
        /// NoDraw is the first member and so the default value of this property's type.
        /// </summary>
        TendonPointsDimType TendonPointsDimType { get; set; }
        double TendonDimGridDistX { get; set; }
        VerticalDistanceFrom TendonDimGridXVertDist { get; set; }
        PositionXFrom TendonDimPositionXFrom { get; set; }
        TendonDimLineGridYZSetting TendonDimLineGridY { get; set; }
        TendonDimLineGridYZSetting TendonDimLineGridZ { get; set; }
        TendonOnXBeamDistRelatedTo TendonVerticalPositionRelatedTo { get; set; }

        double GridBarDiameter { get; set; }


        /// <summary>
        /// Return IDs of default combinations.
        /// </summary>
        /// <returns></returns>
        IEnumerable<int> GetDefaultResultClassIds();

    }
}
