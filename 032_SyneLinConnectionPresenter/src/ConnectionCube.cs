/*
 * Draws a connection point as a cube in the 3D scene. ConnectionCube is the model item that names
 * the point and says whether its mesh is hollow. ConnectionCubePresenter feeds the point draw
 * strategies with position, axes, colours and label, and builds a CUBE entity. When the point is
 * selected in the setup, it also builds an extra SPHERE entity. PrepareDrawEntity refreshes the
 * selection flag, so it has to run before PrepareAssociatedDrawEntities.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GALVENO;
using CI.DataModel;
using CI.Geometry3D;
using CI.GraphicModel;
using CI.GraphicModel.Strategy.PointStrategy;
using GALVENO.Presenter;
using GALVENO.StructModel.Structure;

namespace SyneLin.ConnectionPresenter
{
    public class ConnectionCube : IModelItem
    {
        public IConnectionPoint ConnectionPoint { get; set; }

        /// <summary>
        /// Read by ConnectionCubePresenter.MeshColor to make the mesh fully transparent; it does
        /// not change the presenter's own Hollow property.
        /// </summary>
        public bool Hollow { get; set; }

        public Guid ContainerID => throw new NotImplementedException();

        public int Id { get; set; }

        public string Name
        {
            get => throw new NotImplementedException();
            set => throw new NotImplementedException();
        }

        public int CompareTo(object obj)
        {
            throw new NotImplementedException();
        }

        public void Modify()
        {
            throw new NotImplementedException();
        }

        public void NotifyAllChanges()
        {
            throw new NotImplementedException();
        }
    }

    internal class ConnectionCubePresenter : IPresenter, ICubeDrawStrategyData, IPointDrawStrategyData, ISphereDrawStrategyData
    {
        public bool IsHighLighted
        {
            get;
            private set;
        }

        public bool IsSelected
        {
            get;
            private set;
        }

        #region ICubeDraw

        public System.Windows.Media.Color Color
        {
            get
            {
                var color = System.Windows.Media.Color.FromRgb(165, 42, 42);
                // Without a palette the fixed default colour is used even when the cube is
                // selected.
                if (this.smpSetup.PaletteSetting != null)
                {
                    if (this.IsHighLighted || this.IsSelected)
                    {
                        color = this.smpSetup.PaletteSetting.Current;
                    }
                }

                return color;
            }
        }

        public bool FillLabelBackGround => false;
        public string FontFamilyName => "Tahoma";

        public float FontSize => 8.25f;

        public System.Windows.Media.Color MeshColor
        {
            get
            {
                var color = this.Color;
                if (this.connectionCube.Hollow)
                {
                    // A hollow cube gets alpha 0 in its mesh, while Color keeps its own alpha.
                    color.A = 0;
                }
                else
                {
                    // (byte)(255 * .25) is 63, so an opaque colour with alpha 255 ends up at 63,
                    // and a lower alpha is kept.
                    color.A = Math.Min(color.A, (byte)(255 * .25));
                }

                return color;
            }
        }

        public bool Hollow => false;

        public string Label
        {
            get
            {
                if (this.smpSetup?.DrawConnectionLabel != true)
                    return null;

                return connectionPoint.Name;
            }
        }

        public System.Windows.Media.Color LabelBackgroundColor => System.Windows.Media.Color.FromArgb(255, 250, 240, 230);

        public System.Windows.Media.Color LabelColor => System.Windows.Media.Color.FromArgb(255, 0, 0, 0);

        /// <summary>
        /// Each access recomputes the matrix, so reading LocalX and LocalY looks up the member's
        /// coordinate system twice.
        /// </summary>
        public Vector3D LocalX => GetLocalMatrix().AxisX;

        public Vector3D LocalY => GetLocalMatrix().AxisY;

        public double OffsetX => 0;

        public double OffsetY => 0;

        public double OffsetZ => 0;

        /// <summary>
        /// Point, Label and GetLocalMatrix read the connection point captured in the constructor,
        /// so a later change through DataElement does not move or rename the cube.
        /// </summary>
        public IPoint3D Point => connectionPoint.Node;

        public double Radius => 0.100;

        public double RotationX => 0;

        public double RotationY => 0;

        public double RotationZ => 0;

        public double ScaleXYZ => 1;

        public double Size => 0.5;

        public Enum TypeStrategy => PointStrategyTypes.CUBE;

        /// <summary>
        /// Based on the hash of this presenter instance; CheckbotPresenterManager3D creates a new
        /// presenter per call, so each preparation may give a different value.
        /// </summary>
        public int UniqueID => GetHashCode();

        public IModelItem DataElement
        {
            // Returns the connection point, not the cube, and SelectedItems is searched for that;
            // the setter stores null when given anything that is not an IConnectionPoint.
            get => connectionCube.ConnectionPoint;
            set => connectionCube.ConnectionPoint = value as IConnectionPoint;
        }

        #endregion ICubeDraw

        private IConnectionPoint connectionPoint;
        private ConnectionCube connectionCube;
        private IConnectionPresenterSetup smpSetup;

        internal ConnectionCubePresenter(ConnectionCube connectionCube, IConnectionPresenterSetup smpSetup)
        {
            this.connectionCube = connectionCube;
            this.connectionPoint = connectionCube.ConnectionPoint;
            this.smpSetup = smpSetup;
        }

        public IList<IDrawEntity> PrepareAssociatedDrawEntities()
        {
            if (IsSelected)
            {
                var selectedDrawStrategy = GALVENO.PresentationStrategy.StrategyFactory.GetPointStrategy(PointStrategyTypes.SPHERE);
                if (selectedDrawStrategy != null)
                {
                    var selectedDrawEntity = selectedDrawStrategy.BuildDrawElement(this);
                    // The sphere is flagged as not selected and carries the connection point
                    // wrapped by AsArray as its data element.
                    selectedDrawEntity.EntitySelected = false;
                    selectedDrawEntity.DataElement = this.DataElement.AsArray();
                    return new List<IDrawEntity>() { selectedDrawEntity };
                }
            }

            return null;

        }

        public IDrawEntity PrepareDrawEntity()
        {
            this.InitializePropertiesAccToSetup();


            var drawStrategy = GALVENO.PresentationStrategy.StrategyFactory.GetPointStrategy(this.TypeStrategy);
            if (drawStrategy != null)
            {
                var drawEntity = drawStrategy.BuildDrawElement(this);
                drawEntity.EntitySelected = IsSelected;
                return drawEntity;
            }

            return null;
        }

        private IMatrix44 GetLocalMatrix()
        {
            try
            {
                // The axes come from position 0 of the first member of the first connected design
                // member; any null along that chain, or any exception, gives a new Matrix44
                // instead.
                var designMember = connectionPoint?.ConnectedMembers?.FirstOrDefault()?.DesignMember;
                if (designMember != null)
                {
                    var member1D = designMember.Members?.FirstOrDefault() as IMember1D;
                    if (member1D != null)
                    {
                        var lcs = member1D.GetLcsOnPosition(0);
                        if (lcs != null)
                            return lcs;
                    }
                }
            }
            catch
            {
            }

            return new Matrix44();
        }

        private void InitializePropertiesAccToSetup()
        {
            IsSelected = false;

            // Needs a non-null setup, unlike Label; the flag is reset first so a deselected point
            // is drawn normally.
            if (smpSetup.SelectedItems.Contains(this.DataElement))
                IsSelected = true;
        }
    }
}
