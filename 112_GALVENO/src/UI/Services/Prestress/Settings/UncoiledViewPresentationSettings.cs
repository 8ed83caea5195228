namespace GALVENO.UI.Services.Prestress.Settings;

using CI.Common;
using GALVENO.Prestress.TendonDesignerProject;
using GALVENO.StructModel.Structure;
using System.Windows;
using Properties = GALVENO.UI.Services.Prestress.Properties;

/// <summary>
/// Class that contains settings for the uncoiled view presentation. 
/// </summary>
public class UncoiledViewPresentationSettings : SettingsDataBase
{
    /// <summary>
    /// <inheritdoc cref="ScaleFactorXY" />
    /// </summary>
    private double scaleFactorXY;

    /// <summary>
    /// <inheritdoc cref="ScaleFactorXZ" />
    /// </summary>
    private double scaleFactorXZ;

    /// <summary>
    /// <inheritdoc cref="ViewXY" />
    /// </summary>
    private bool viewXY;

    /// <summary>
    /// <inheritdoc cref="ViewXZ" />
    /// </summary>
    private bool viewXZ;

    /// <summary>
    /// <inheritdoc cref="DimensionLines" />
    /// </summary>
    private bool dimensionLines;

    /// <summary>
    /// <inheritdoc cref="TendonPointsLabel" />
    /// </summary>
    private bool tendonPointsLabel;

    /// <summary>
    /// <inheritdoc cref="MemberNumber" />
    /// </summary>
    private bool memberNumber;

    /// <summary>
    /// <inheritdoc cref="BeamAxis" />
    /// </summary>
    private bool beamAxis;

    /// <summary>
    /// <inheritdoc cref="TendonShape" />
    /// </summary>
    private DrawDetailingTendonShape tendonShape;

    /// <summary>
    /// <inheritdoc cref="BeamReportType" />
    /// </summary>
    private BeamReportType beamReportType;

    /// <summary>
    /// Indicate which coordinate is used to apply dimension points (of segment defined by guid)
    /// </summary>
    private TendonPointsDimType tendonPointsDimType;

    /// <summary>
    /// Distance X of dim grid from XY, XZ grid line 
    /// </summary>
    private double tendonDimGridDistX;

    /// <summary>
    /// Indicate vertical distance  of dim grid X from Beam corners or tendon point (without dim point).
    /// </summary>
    private VerticalDistanceFrom tendonDimGridXVertDist;

    /// <summary>
    /// <inheritdoc cref="TendonDimPositionXFrom" />
    /// </summary>
    private PositionXFrom tendonDimPositionXFrom;

    /// <summary>
    /// <inheritdoc cref="TendonVerticalPositionRelatedTo" />
    /// </summary>
    private TendonOnXBeamDistRelatedTo tendonVerticalPositionRelatedTo;

    /// <summary>
    /// Backing field for GridBarDiameter. It has no range check, so zero or negative values are
    /// kept as given.
    /// </summary>
    private double gridBarDiameter;

    /// <summary>
    /// <inheritdoc cref="TendonDimLineGridY" />
    /// </summary>
    private TendonDimLineGridYZSetting? tendonDimLineGridY = null;

    /// <summary>
    /// <inheritdoc cref="TendonDimLineGridZ" />
    /// </summary>
    private TendonDimLineGridYZSetting? tendonDimLineGridZ = null;

    /// <summary>
    /// <inheritdoc cref="LabelSegmentCurvature" />
    /// </summary>
    private bool labelSegmentCurvature;

    private double txtHeightHeader;

    private double txtHeightDim;

    /// <summary>
    /// Backing field for TxtSizeByDevice. Its value decides the text returned by UnitTextSize.
    /// </summary>
    private bool txtSizeByDevice;

    /// <summary>
    /// Creates a new instance of <see cref="UncoiledViewPresentationSettings"/>.
    /// </summary>
    public UncoiledViewPresentationSettings()
    {
        // Default is a static, synchronized settings instance, so every instance of this class
        // shares one settings store.
        this.Settings = Properties.UncoiledViewPresentationSettings.Default;
    }

    /// <summary>
    /// Scale factor of view in XY plain.
    /// </summary>
    public double ScaleFactorXY
    {
        get
        {
            return this.scaleFactorXY;
        }

        set
        {
            // Notification is raised only on an actual change, so assigning the current value
            // again does not refresh bindings. The comparison is exact, with no tolerance.
            if (this.scaleFactorXY != value)
            {
                this.scaleFactorXY = value;
                this.NotifyPropertyChanged("ScaleFactorXY");
            }
        }
    }

    /// <summary>
    /// Scale factor of view in XZ plain.
    /// </summary>
    public double ScaleFactorXZ
    {
        get
        {
            return this.scaleFactorXZ;
        }

        set
        {
            if (this.scaleFactorXZ != value)
            {
                this.scaleFactorXZ = value;
                this.NotifyPropertyChanged("ScaleFactorXZ");
            }
        }
    }

    /// <summary>
    /// Display X-Y (horizontal) view in temporary graphic solid results
    /// </summary>
    public bool ViewXY
    {
        get
        {
            return this.viewXY;
        }

        set
        {
            if (this.viewXY != value)
            {
                this.viewXY = value;
                this.NotifyPropertyChanged("ViewXY");
            }
        }
    }

    /// <summary>
    /// Display X-Z (vertical) view in temporary graphic solid results
    /// </summary>
    public bool ViewXZ
    {
        get
        {
            return this.viewXZ;
        }

        set
        {
            if (this.viewXZ != value)
            {
                this.viewXZ = value;
                this.NotifyPropertyChanged("ViewXZ");
            }
        }
    }

    /// <summary>
    /// Display the dimension lines of deformation or stress in temporary graphic solid results
    /// </summary>
    public bool DimensionLines
    {
        get
        {
            return this.dimensionLines;
        }

        set
        {
            if (this.dimensionLines != value)
            {
                this.dimensionLines = value;
                this.NotifyPropertyChanged("DimensionLines");
            }
        }
    }

    /// <summary>
    /// Display the tendon points (indexes of segment's start and end coordinate) in temporary graphic solid results
    /// </summary>
    public bool TendonPointsLabel
    {
        get
        {
            return this.tendonPointsLabel;
        }

        set
        {
            if (this.tendonPointsLabel != value)
            {
                this.tendonPointsLabel = value;
                this.NotifyPropertyChanged("TendonPointsLabel");
            }
        }
    }

    /// <summary>
    /// Display coordinate members number labels in temporary graphic solid results
    /// </summary>
    public bool MemberNumber
    {
        get
        {
            return this.memberNumber;
        }

        set
        {
            if (this.memberNumber != value)
            {
                this.memberNumber = value;
                this.NotifyPropertyChanged("MemberNumber");
            }
        }
    }

    /// <summary>
    /// Display beam axis with member intersections labels in temporary graphic solid results
    /// </summary>
    public bool BeamAxis
    {
        get
        {
            return this.beamAxis;
        }

        set
        {
            if (this.beamAxis != value)
            {
                this.beamAxis = value;
                this.NotifyPropertyChanged("BeamAxis");
            }
        }
    }

    public DrawDetailingTendonShape TendonShape
    {
        get
        {
            return this.tendonShape;
        }
        set
        {
            if(this.tendonShape != value)
            {
                this.tendonShape = value;
                this.NotifyPropertyChanged("TendonShape");
            }
        }
    }

    public BeamReportType BeamReportType
    {
        get
        {
            return this.beamReportType;
        }
        set
        {
            if( this.beamReportType != value)
            {
                this.beamReportType = value;
                this.NotifyPropertyChanged("BeamReportType");
            }
        }
    }

    public double TxtHeightHeader
    {
        get
        {
            return this.txtHeightHeader;
        }
        set
        {
            // Text heights have no range check here. Zero or negative values are stored as given.
            if(this.txtHeightHeader != value)
            {
                this.txtHeightHeader = value;
                this.NotifyPropertyChanged(nameof(this.TxtHeightHeader));
            }
        }
    }

    public double TxtHeightDim
    {
        get
        {
            return this.txtHeightDim;
        }
        set
        {
            if (this.txtHeightDim != value)
            {
                this.txtHeightDim = value;
                this.NotifyPropertyChanged(nameof(this.TxtHeightDim));
            }
        }
    }

    /// <summary>
    /// Indicate Height of txt label used only in Solid results.
    /// </summary>
    public bool TxtSizeByDevice
    {
        get
        {
            return this.txtSizeByDevice;
        }
        set
        {
            // Setting the same flag again raises neither notification.
            if(value != this.txtSizeByDevice)
            {
                this.txtSizeByDevice = value;
                this.NotifyPropertyChanged(nameof(this.TxtSizeByDevice));
                // UnitTextSize is derived from this flag, so bindings to the unit label must also
                // be told that it changed.
                this.NotifyPropertyChanged(nameof(this.UnitTextSize));
            }
        }
    }

    public string UnitTextSize
    {
        get
        {
            // With device-sized text the unit is "mm". Otherwise it is an empty string, so the
            // label shows no unit.
            if (this.TxtSizeByDevice == false)
            {
                return string.Empty;
            }
            return "mm";
        }
    }


    #region Dimension Lines

    /// <summary>
    /// Indicate which coordinate is used to apply dimension points (of segment defined by guid)
    /// </summary>
    public TendonPointsDimType TendonPointsDimType
    {
        get
        {
            return this.tendonPointsDimType;
        }

        set
        {
            if (this.tendonPointsDimType != value)
            {
                this.tendonPointsDimType = value;
                this.NotifyPropertyChanged(nameof(this.TendonPointsDimType));
                // Both visibility properties are derived from TendonPointsDimType and must be
                // refreshed whenever it changes.
                this.NotifyPropertyChanged(nameof(this.TendonPointsDimTypeSetInXVisibility));
                this.NotifyPropertyChanged(nameof(this.TendonPointsDimTypeSetInYZVisibility));
            }
        }
    }

    public Visibility TendonPointsDimTypeSetInXVisibility
    {
        get
        {
            // Only one of the two visibility properties can be Visible at a time. Any dim type
            // other than SetInX or SetInYorZ collapses both.
            if (this.TendonPointsDimType != TendonPointsDimType.SetInX)
            {
                    return Visibility.Collapsed;
            }
            return Visibility.Visible;
        }
    }
    
    public Visibility TendonPointsDimTypeSetInYZVisibility
    {
        get
        {
            if (this.TendonPointsDimType != TendonPointsDimType.SetInYorZ)
            {
                return Visibility.Collapsed;
            }
            return Visibility.Visible;
        }
    }

    /// <summary>
    /// Distance X ob dim grid from XY, XZ grid line 
    /// </summary>
    public double TendonDimGridDistX
    {
        get
        {
            // A stored distance that IsZero treats as zero at tolerance 0.001 is replaced by 1 and
            // kept, so a stored 0.0005 reads back as 1. The replacement raises no change
            // notification.
            if(this.tendonDimGridDistX.IsZero(0.001) == true)
            {
                this.tendonDimGridDistX = 1;
            }
    
            return this.tendonDimGridDistX;
        }
        set
        {
            // The comparison is exact, so any nonzero difference counts as a change and notifies.
            if (this.tendonDimGridDistX != value)
            {
                this.tendonDimGridDistX = value;
                this.NotifyPropertyChanged(nameof(this.TendonDimGridDistX));
            }
        }
    }

    /// <summary>
    /// Indicate vertical distance  of dim grid X from Beam corners or tendon point (without dim point).
    /// </summary>
    public VerticalDistanceFrom TendonDimGridXVertDist
    {
        get
        {
            return this.tendonDimGridXVertDist;
        }
        set
        {
            if (this.tendonDimGridXVertDist != value)
            {
                this.tendonDimGridXVertDist = value;
                this.NotifyPropertyChanged(nameof(this.TendonDimGridXVertDist));
            }
        }
    }
    public PositionXFrom TendonDimPositionXFrom
    {
        get
        {
            return this.tendonDimPositionXFrom; 
        }
        set
        {
            if(value != this.tendonDimPositionXFrom)
            {
                this.tendonDimPositionXFrom = value;
                this.NotifyPropertyChanged(nameof(this.TendonDimPositionXFrom));
            }
        }
    }

    public TendonOnXBeamDistRelatedTo TendonVerticalPositionRelatedTo
    {
        get
        {
            return this.tendonVerticalPositionRelatedTo; 
        }
        set
        {
            // Only a different enum value raises a notification.
            if (value != this.tendonVerticalPositionRelatedTo)
            {
                this.tendonVerticalPositionRelatedTo = value;
                this.NotifyPropertyChanged(nameof(this.TendonVerticalPositionRelatedTo));
            }
        }
    }
    public double GridBarDiameter
    {
        get
        {
            return this.gridBarDiameter;
        }
        set
        {
            if (value != this.gridBarDiameter)
            {
                this.gridBarDiameter = value;
                this.NotifyPropertyChanged(nameof(this.GridBarDiameter));
            }
        }
    }

    public TendonDimLineGridYZSetting TendonDimLineGridY
    {
        get
        {
            // The getter never returns null. A grid setting that was never set or loaded is
            // created with default values on first read.
            if(this.tendonDimLineGridY == null)
            {
                this.tendonDimLineGridY = new TendonDimLineGridYZSetting();
            }

            return this.tendonDimLineGridY;
        }
        set
        {
            // Assigning null here is stored. The next read then replaces it with a new default
            // grid setting without notifying.
            if(this.tendonDimLineGridY != value)
            {
                this.tendonDimLineGridY = value;
                this.NotifyPropertyChanged(nameof(this.TendonDimLineGridY));
            }
        }
    }

    public TendonDimLineGridYZSetting TendonDimLineGridZ
    {
        get
        {
            // As for the Y grid, a missing Z grid setting is created on first read so that callers
            // never see null.
            if (this.tendonDimLineGridZ == null)
            {
                this.tendonDimLineGridZ = new TendonDimLineGridYZSetting();
            }
            return this.tendonDimLineGridZ;
        }
        set
        {
            if (this.tendonDimLineGridZ != value)
            {
                this.tendonDimLineGridZ = value;
                this.NotifyPropertyChanged(nameof(this.TendonDimLineGridZ));
            }
        }
    }
    #endregion Dimension Lines

    public bool LabelSegmentCurvature
    {
        get
        {
            return this.labelSegmentCurvature;
        }
        set
        {
            if(this.labelSegmentCurvature != value)
            {
                this.labelSegmentCurvature = value;
                this.NotifyPropertyChanged(nameof(this.LabelSegmentCurvature));
            }
        }
    }

    /// <summary>
    /// Saves application settings to Prestress properties.
    /// </summary>
    protected override void SaveToSettings()
    {
        // The backing fields are copied as they stand, not through the getters. A grid setting
        // that was never read or loaded is therefore written as null.
        Properties.UncoiledViewPresentationSettings.Default.TendonDimLineGridY = this.tendonDimLineGridY;
        Properties.UncoiledViewPresentationSettings.Default.TendonDimLineGridZ = this.tendonDimLineGridZ;

        base.SaveToSettings();
    }

    /// <summary>
    /// Loads application settings from Prestress properties.
    /// </summary>
    protected override void LoadFromSettings()
    {
        // The loaded values may be null. In that case the getters create fresh default grid
        // settings on first access.
        this.tendonDimLineGridY = Properties.UncoiledViewPresentationSettings.Default.TendonDimLineGridY;
        this.tendonDimLineGridZ = Properties.UncoiledViewPresentationSettings.Default.TendonDimLineGridZ;

        base.LoadFromSettings();
    }
}
