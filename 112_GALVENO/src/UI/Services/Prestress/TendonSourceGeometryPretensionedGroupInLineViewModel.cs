/*
 * Edits a pretensioned tendon group laid in a line between two vertices of the actual
 * cross-section, working on the group source geometry taken from the tendon view model. Begin and
 * end points are packed into one int, with the component index shifted left by 16 and the
 * one-based vertex number in the low 16 bits. SetActualCss lists the selectable codes of every
 * vertex in components whose phase does not exceed the maximum phase and pulls the stored points
 * back into range. The constructor calls Initialize, which must set the tendon and create
 * CompPointCollection before SetActualCss runs. The scene is redrawn on every read, and the lazily
 * built drapes collection is released in Release.
 */
using CI.Geometry3D;
using GALVENO.StructModel.Structure;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Collections.ObjectModel;
using Microsoft.Win32;
using CI.DataModel;
using CI.SceneDrw2D;
using System.Diagnostics.CodeAnalysis;
using GALVENO.UI.Presentation2D.CrossSection;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.UI.Services.Prestress.Properties;
using GALVENO.StructModel;
using GALVENO.Graph2D;

namespace GALVENO.UI.Services.Prestress
{
    public class TendonSourceGeometryPretensionedGroupInLineViewModel : TendonSourceGeometryViewModel
	{
		#region fields

        /// <summary>
        /// Obtained with an as-cast from the tendon's source geometry, and read directly by nearly
        /// every property.
        /// </summary>
        private ITendonSourceGeometryPretensionedGroupInLine groupSource;
        /// <summary>
        /// Created once in Initialize, then cleared and refilled by RefreshScene.
        /// </summary>
        private Scene2D scene;
        private ITendon sourceTendon;
        /// <summary>
        /// Carries the cross-section rotation from the first member element's presentation
        /// attribute into drawing.
        /// </summary>
        private CrossSectionPresenterSetup cssSetup;
        private bool drawDimLines;
        private bool filterVertexesLabel;
        /// <summary>
        /// Built on first access to Drapes and disposed in Release.
        /// </summary>
        private TendonSourceGeometryPretensionedDrapesViewModel drapes;

		#endregion // fields

        #region ctor

        public TendonSourceGeometryPretensionedGroupInLineViewModel(IStructuralModel structuralModel, TendonViewModel tendonVM) 
            : base(structuralModel, tendonVM)
        {
            this.groupSource = tendonVM.Tendon.Geometry.SourceGeometry as ITendonSourceGeometryPretensionedGroupInLine;
            this.drawDimLines = false;
            this.filterVertexesLabel = false;
            this.drapes = null;

            Initialize(tendonVM);
        }

        #endregion // ctor

        #region Properties

        public TendonSourceGeometryPretensionedDrapesViewModel Drapes
        {
            get
            {
                // Subscribing to DataChanged lets edits inside the collection surface as a change
                // of Drapes. Release removes the handler before disposing.
                if (drapes == null)
                {
                    drapes = TendonSourceGeometryPretensionedDrapesViewModel.CreateInstance(this.StructuralModel, this.SourceGeometry, this) as TendonSourceGeometryPretensionedDrapesViewModel;
                    drapes.DataChanged += DrapeDataChanged;
                }
                return drapes;
            }
        }

        /// <summary>
        /// This geometry kind exposes no XY or XZ projection data.
        /// </summary>
        public override IProjectionDataVM DataProjectionXY
        {
            get
            {
                return null;
            }
        }

        public override IProjectionDataVM DataProjectionXZ
        {
            get
            {
                return null;
            }
        }

        public double PositionOfCss
        {
            get { return groupSource.PositionOfCss; }
            set
            {
                // Values below 0 are rejected silently with no notification. Values above 1 are
                // rejected in relative mode, and values above BeamLength in absolute mode. For
                // example, with a beam length of 10 in absolute mode, 12 leaves the position
                // unchanged.
                if (!Extension.IsEqual(groupSource.PositionOfCss, value, 1e-10))
                {
                    if (Extension.IsLesser(value, 0, 1e-10))
                        return;

                    if (groupSource.RelativePositionOfCss)
                    {
                        if (Extension.IsGreater(value, 1, 1e-10))
                            return;
                    }
                    else
                    {
                        if (Extension.IsGreater(value, BeamLength, 1e-10))
                            return;
                    }

                    groupSource.PositionOfCss = value;
                    // Keeps the current design member's position in step with the group source.
                    if (DesignMemberVM != null)
                        DesignMemberVM.PositionOfCss = groupSource.PositionOfCss;
                    // Rebuilds the vertex list from ActualCrossection, which is read after the new
                    // position is stored.
                    SetActualCss();
                    OnPropertyChanged("PositionOfCss");
                    NotifyPropertyChanged("TendonArea");
                }
            }
        }

        public bool RelativePositionOfCss
        {
            get { return groupSource.RelativePositionOfCss; }
            set
            {
                if (groupSource.RelativePositionOfCss != value)
                {
                    // The mode is stored first so the branch below converts the position into the
                    // new mode. With a beam length of 8, switching to relative turns 2 into 0.25.
                    // A length under 1e-09 resets the position to 0 instead of dividing by it. The
                    // reverse multiplication needs no guard.
                    groupSource.RelativePositionOfCss = value;
                    double bl = BeamLength;
                    if (groupSource.RelativePositionOfCss)
                    {
                        if (Extension.IsZero(bl, 1e-09))
                        {
                            groupSource.PositionOfCss = 0.0;
                        }
                        else
                        {
                            groupSource.PositionOfCss = groupSource.PositionOfCss / bl;
                        }
                    }
                    else
                    {
                        groupSource.PositionOfCss = groupSource.PositionOfCss * bl;
                    }
                    // The design member receives both the converted position and the mode.
                    if (DesignMemberVM != null)
                    {
                        DesignMemberVM.PositionOfCss = groupSource.PositionOfCss;
                        DesignMemberVM.RelativePositionOfCss = groupSource.RelativePositionOfCss;
                    }
                    SetActualCss();
                    OnPropertyChanged("RelativePositionOfCss");
                    OnPropertyChanged("PositionOfCss");
                    NotifyPropertyChanged("TendonArea");
                }
            }
        }

        public int NumberOfTendonInGroup
        {
            get { return groupSource.NumberOfTendonInGroup; }
            // No range check is applied here. TendonArea is re-raised because it is the material
            // area times this count.
            set
            {
                if (value != groupSource.NumberOfTendonInGroup)
                {
                    groupSource.NumberOfTendonInGroup = value;
                    NotifyPropertyChanged("NumberOfTendonInGroup");
                    NotifyPropertyChanged("TendonArea");
                    NotifyPropertyChanged("Scene");
                }
            }
        }

        public int BeginPoint
        {
            // Packs the component index above the low 16 bits. For example, component 2 and vertex
            // 5 give (2 << 16) + 5 = 131077.
            get { return (groupSource.InxCssComponent << 16) + groupSource.BeginPoint; }
            set
            {
                // The mask and the shift by 16 recover the component index, and the low 16 bits
                // give the vertex. Decoding 131077 yields component 2 and vertex 5.
                int comp = (value & 268369920) >> 16;
                int point = (value & 65535);

                bool notify = false;

                if (point != groupSource.BeginPoint)
                {
                    notify = true;
                    groupSource.BeginPoint = point;
                    NotifyPropertyChanged("BeginPoint");
                }
                // A component change alone raises no BeginPoint notification, only TendonArea and
                // Scene.
                if (comp != groupSource.InxCssComponent)
                {
                    notify = true;
                    groupSource.InxCssComponent = comp;
                }
                if (notify)
                {
                    NotifyPropertyChanged("TendonArea");
                    NotifyPropertyChanged("Scene");
                }
            }
        }

        public string BeginPointName
        {
            get
            {
                // With fewer than two components, the name omits the component number. The stored
                // index is zero-based and shown one-based.
                bool onlyOneComp = groupSource.ActualCrossection.Components.Items.Count < 2;
                return GetPointName(groupSource.InxCssComponent + 1, groupSource.BeginPoint, onlyOneComp);
            }
        }

        public string EndPointName
        {
            get
            {
                bool onlyOneComp = groupSource.ActualCrossection.Components.Items.Count < 2;
                return GetPointName(groupSource.InxCssComponentEnd + 1, groupSource.EndPoint, onlyOneComp);
            }
        }

        public int EndPoint
        {
            // Uses the same packing as BeginPoint, but with the end component index.
            get { return (groupSource.InxCssComponentEnd << 16) + groupSource.EndPoint; }
            set
            {
                int comp = (value & 268369920) >> 16;
                int point = (value & 65535);

                bool notify = false;

                if (point != groupSource.EndPoint)
                {
                    notify = true;
                    groupSource.EndPoint = point;
                    NotifyPropertyChanged("EndPoint");
                }
                if (comp != groupSource.InxCssComponentEnd)
                {
                    notify = true;
                    groupSource.InxCssComponentEnd = comp;
                }
                if (notify)
                {
                    NotifyPropertyChanged("TendonArea");
                    NotifyPropertyChanged("Scene");
                }
            }
        }

        public Vector BeginOffset
        {
            get { return groupSource.BeginOffset; }
            set
            {
                // Compared with Equals, so any component difference triggers the notifications.
                if (!groupSource.BeginOffset.Equals(value))
                {
                    groupSource.BeginOffset = value;
                    NotifyPropertyChanged("BeginOffset");
                    NotifyPropertyChanged("TendonArea");
                    NotifyPropertyChanged("Scene");
                }
            }
        }

        public double BeginOffsetX
        {
            get { return groupSource.BeginOffset.X; }
            set
            {
                // An exact double comparison is used here, unlike the tolerance used for
                // PositionOfCss.
                if (groupSource.BeginOffset.X != value)
                {
                    groupSource.BeginOffset = new Vector(value, groupSource.BeginOffset.Y);
                    NotifyPropertyChanged("BeginOffsetX");
                    NotifyPropertyChanged("TendonArea");
                    NotifyPropertyChanged("Scene");
                }
            }
        }
        public double BeginOffsetY
        {
            get { return groupSource.BeginOffset.Y; }
            set
            {
                if (groupSource.BeginOffset.Y != value)
                {
                    groupSource.BeginOffset = new Vector(groupSource.BeginOffset.X, value);
                    NotifyPropertyChanged("BeginOffsetY");
                    NotifyPropertyChanged("TendonArea");
                    NotifyPropertyChanged("Scene");
                }
            }
        }

        public Vector EndOffset
        {
            get { return groupSource.EndOffset; }
            set
            {
                if (!groupSource.EndOffset.Equals(value))
                {
                    groupSource.EndOffset = value;
                    NotifyPropertyChanged("EndOffset");
                    NotifyPropertyChanged("TendonArea");
                    NotifyPropertyChanged("Scene");
                }
            }
        }

        public double TendonArea
        {
            // Material area times the number of tendons. For example, an area of 1.4e-4 with 6
            // tendons gives 8.4e-4. Returns 0 without a tendon or material. The setter discards
            // writes, so the value stays derived.
            get
            {
                if (sourceTendon != null && sourceTendon.Material != null)
                {
                    return sourceTendon.Material.Area * NumberOfTendonInGroup;
                }
                return 0;
            }
            set { }
        }

        public double EndOffsetX
        {
            get { return groupSource.EndOffset.X; }
            set
            {
                if (groupSource.EndOffset.X != value)
                {
                    groupSource.EndOffset = new Vector(value, groupSource.EndOffset.Y);
                    NotifyPropertyChanged("EndOffsetX");
                    NotifyPropertyChanged("TendonArea");
                    NotifyPropertyChanged("Scene");
                }
            }
        }
        public double EndOffsetY
        {
            get { return groupSource.EndOffset.Y; }
            set
            {
                if (groupSource.EndOffset.Y != value)
                {
                    groupSource.EndOffset = new Vector(groupSource.EndOffset.X, value);
                    NotifyPropertyChanged("EndOffsetY");
                    NotifyPropertyChanged("TendonArea");
                    NotifyPropertyChanged("Scene");
                }
            }
        }

        public double TendonDiameter
        {
            // Diameter of one tendon's material, or 0 when the tendon or material is missing.
            get
            {
                if (sourceTendon != null && sourceTendon.Material != null)
                {
                    return sourceTendon.Material.Diameter;
                }
                return 0;
            }
            set { }
        }

        /// <summary>
        /// Raising Scene is enough, because reading Scene redraws with the current flag.
        /// </summary>
        public bool DrawDimLines 
        { 
            get
            {
                return this.drawDimLines;
            }
            set 
            {
                if (value != this.drawDimLines)
                {
                    this.drawDimLines = value;
                    NotifyPropertyChanged("Scene");
                }
            }
        }

        public bool FilterVertexesLabel
        {
            get
            {
                return this.filterVertexesLabel;
            }
            set
            {
                if (value != this.filterVertexesLabel)
                {
                    this.filterVertexesLabel = value;
                    NotifyPropertyChanged("Scene");
                }
            }
        }

        public Scene2D Scene
        {
            // Every read clears and redraws the scene, so a Scene notification is what refreshes
            // the picture.
            get
            {
                RefreshScene();
                return scene;
            }
        }

        /// <summary>
        /// The 0 to 100 limits come only from the attribute; the setter stores any value that
        /// differs by more than 1e-10. The value lives on the group source viewed as
        /// ITendonSourceGeometryBlanketedLength.
        /// </summary>
        [LimitingValues(0, 100)]
        public double BlanketedLengthBegin
        {
            get { return (groupSource as ITendonSourceGeometryBlanketedLength).BlanketedLengthBegin; }
            set
            {
                if (!Extension.IsEqual((groupSource as ITendonSourceGeometryBlanketedLength).BlanketedLengthBegin, value, 1e-10))
                {
                    (groupSource as ITendonSourceGeometryBlanketedLength).BlanketedLengthBegin = value;

                    OnPropertyChanged("BlanketedLengthBegin");
                }
            }
        }

        [LimitingValues(0, 100)]
        public double BlanketedLengthEnd
        {
            get { return (groupSource as ITendonSourceGeometryBlanketedLength).BlanketedLengthEnd; }
            set
            {
                if (!Extension.IsEqual((groupSource as ITendonSourceGeometryBlanketedLength).BlanketedLengthEnd, value, 1e-10))
                {
                    (groupSource as ITendonSourceGeometryBlanketedLength).BlanketedLengthEnd = value;
                    OnPropertyChanged("BlanketedLengthEnd");
                }
            }
        }

        /// <summary>
        /// Each key is a packed component and vertex code, and each value its display name. Key 0
        /// is the entry named by Resources.Point00.
        /// </summary>
        public ObservableCollection<KeyValuePair<int, string>> CompPointCollection { get; set; }
        #endregion // Properties

        #region Methods

        /// <summary>
        /// Unsubscribes before disposing, and nulls the field so a later read of Drapes builds a
        /// fresh collection.
        /// </summary>
        public override void Release()
        {
            if (drapes != null)
            {
                drapes.DataChanged -= DrapeDataChanged;
                drapes.Dispose();
                drapes = null;
            }
            base.Release();
        }

        internal override void ConnectToMainVM(TendonDesignerViewModel mainVM)
        {
            base.ConnectToMainVM(mainVM);
        }

        internal override void DisconnectFromMainVM(TendonDesignerViewModel mainVM)
        {
            base.DisconnectFromMainVM(mainVM);
        }

        /// <summary>
        /// Redraws the scene once loading has finished.
        /// </summary>
        internal void CheckAfterLoaded()
        {
            this.RefreshScene();
        }

        internal void Initialize(TendonViewModel tendonVM)
        {
            if (tendonVM != null)
            {
                sourceTendon = tendonVM.Tendon;
            }

            scene = new Scene2D();
            cssSetup = new CrossSectionPresenterSetup();

            // The rotation is copied only when the first member, its first element and that
            // element's presentation attribute all exist; otherwise the default setup stays.
            var refGeom = sourceTendon.Geometry.ReferenceGeometry as ITendonReferenceGeometryMember1D;
            if (refGeom != null)
            {
                if (refGeom.ListMember != null)
                {
                    var member = refGeom.ListMember.FirstOrDefault();
                    if (member != null)
                    {
                        var elem = member.Elements1D.FirstOrDefault();
                        if (elem != null)
                        {
                            var attPresent = (elem as IMemberAttributes).GetAttribute<IPresentationAttribute>();
                            if (attPresent != null)
                            {
                                cssSetup.LcsRotation = attPresent.CssRotation;
                            }
                        }
                    }
                }                
            }

            // Must exist before SetActualCss, which clears and refills it.
            CompPointCollection = new ObservableCollection<KeyValuePair<int, string>>();
            SetActualCss();
        }

        static internal string GetPointName(int comp, int point, bool onlyOneComp)
        {
            // Vertex 0 uses the Point00 resource. Otherwise the name is the Vertex resource plus
            // the number, prefixed by "comp /" when there are several components, as in "2 /
            // <Vertex> 3".
            if (point == 0) return Resources.Point00;
            if (onlyOneComp) return String.Format("{0} {1}", Resources.Vertex, point);
            
            return String.Format("{0} / {1} {2}", comp, Resources.Vertex, point);
        }
        #endregion // Methods

        #region PrivateMethods
        private DesignMemberViewModel DesignMemberVM
        {
            // Walks the tendon, parent and main view model chain, returning null at the first
            // missing link, so callers only need a null check.
            get
            {
                if (this.Tendon == null) return null;
                if (this.Tendon.Parent == null) return null;
                if (this.Tendon.Parent.MainViewModel == null) return null;
                if (this.Tendon.Parent.MainViewModel.DesignMembers == null) return null;
                if (this.Tendon.Parent.MainViewModel.DesignMembers == null) return null;
                return this.Tendon.Parent.MainViewModel.DesignMembers.ActualDesignMember;
            }
        }

        private double BeamLength
        {
            // Length of the tendon reference curve, or 0 without a tendon, used to bound and
            // convert PositionOfCss.
            get
            {
                if (sourceTendon != null)
                {
                    return GeomOperation.GetLength(sourceTendon.Geometry.ReferenceGeometry.ReferenceCurve); 
                }
                return 0;
            }
        }

        private void SetActualCss()
        {
            // The current codes are read before the list is cleared, so they can be restored or
            // clamped afterwards.
            int beginPoint = this.BeginPoint;
            int endPoint = this.EndPoint;

            var cssSecAssign = groupSource.ActualCrossection;
            this.CompPointCollection.Clear();

            // With no cross-section, lastOneIndex stays 0, so both points are set to 0.
            int maxPhase = 0;
            int lastOneIndex = 0;

            if (cssSecAssign != null)
            {
                bool onlyOneComp = cssSecAssign.Components.Items.Count < 2;
                this.CompPointCollection.Add(new KeyValuePair<int, string>(0, GetPointName(0, 0, onlyOneComp)));
                // Components whose phase exceeds this maximum contribute no vertices.
                maxPhase = TendonSourceGeometryPretensionedGroupOnEdgeViewModel.GetMaxPhaseForCss(cssSecAssign,
                    this.Tendon.Tendon, this.StructuralModel);

                for (int compIndex = 0; compIndex < cssSecAssign.Components.Items.Count(); compIndex++)
                {
                    if (cssSecAssign.Components.Items[compIndex].Phase <= maxPhase)
                    {
                        // Each outline segment gives one vertex, numbered from 1.
                        for (int edgeIndex = 0; edgeIndex < cssSecAssign.Components.Items[compIndex].Geometry.Outline.Segments.Count; edgeIndex++)
                        {
                            // For example, components with 4 and 3 segments give codes 1 to 4 and
                            // 65537 to 65539. A stored begin code of 131073 then exceeds 65539 and
                            // is clamped to it.
                            lastOneIndex = (compIndex << 16) + (edgeIndex + 1);
                            this.CompPointCollection.Add(new KeyValuePair<int, string>(lastOneIndex, GetPointName(compIndex + 1, edgeIndex + 1, onlyOneComp)));
                        }    
                    }
                }
            }

            // set the begin and end points 
            // in the way so that all are in min/max 
            if (beginPoint > lastOneIndex)
            {
                // Assigning through the setters writes the decoded component and vertex back into
                // the group source.
                this.BeginPoint = lastOneIndex;
            }
            else
            {
                this.BeginPoint = beginPoint;
            }
            if (endPoint > lastOneIndex)
            {
                this.EndPoint = lastOneIndex;
            }
            else
            {
                this.EndPoint = endPoint;
            }
            // The notifications are raised at the end, after both points are final.
            NotifyPropertyChanged("CompPointCollection");
            NotifyPropertyChanged("BeginPoint");
            NotifyPropertyChanged("EndPoint");
            NotifyPropertyChanged("Scene");
        }

        private void RefreshScene()
        {
            // Clears the scene first so repeated reads do not stack drawings. The static helper
            // then draws the cross-section and tendon group with the current setup and flags.
            this.scene.ClearItems();

            // create the graphic model for the tendon
            TendonDesignerViewModel.DrawPretensionedTendonGroupInCss(this.scene, this.groupSource.ActualCrossection, this.sourceTendon, cssSetup, this.drawDimLines, this.filterVertexesLabel);
        }

        private void DrapeDataChanged(object sender, TendonSourceGeometryPretensionedDrapeViewModel value)
        {
            // Forwards any drape edit as a change of Drapes to this view model's listeners.
            NotifyPropertyChanged("Drapes");
        }
        #endregion // Methods
    }
}
