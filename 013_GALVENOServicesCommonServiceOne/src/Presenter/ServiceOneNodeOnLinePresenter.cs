/*
 * Places a node-on-line marker at the view's X, Y and Z offsets. In the strong facade view the Z
 * offset is reduced by a distance built from the active member's length and the depth of its
 * cross-section. GetOffset builds that distance, and GetSCaleValue supplies the draw scale it
 * uses. Both read the first view setting in the shared container storage and fall back to 0 or 1
 * when something is missing.
 */
namespace GALVENO.Services.Common.ServiceOne.Presenter
{
    using CI.DataModel;
    using CI.Geometry3D;
    using CI.Geometry3D.GeometryModel;
    using GALVENO.Presenter.Point;
    using GALVENO.PresenterSetup.Settings;
    using GALVENO.StructModel.Structure;
    using global::System;
    using global::System.Linq;

    public class ServiceOneNodeOnLinePresenter : NodeOnLinePresenter
    {
        /// <summary>
        /// Supplies the view-setting and draw-setup containers; it is queried on every OffsetZ
        /// read, so the offset follows the current view mode.
        /// </summary>
        private IContainerStorage containerStorage;

        public ServiceOneNodeOnLinePresenter(NodeOnLine nodeOnLine, IContainerStorage containerStorage)
            : base(nodeOnLine)
        {
            this.containerStorage = containerStorage;
        }

        public override double OffsetX => base.ViewSetup.OffsetX;

        public override double OffsetY => base.ViewSetup.OffsetY;

        /// <summary>
        /// A positive GetOffset reduces Z; outside strong facade mode GetOffset is 0 and the view's
        /// Z offset is used unchanged.
        /// </summary>
        public override double OffsetZ => base.ViewSetup.OffsetZ - this.GetOffset();

        /// <summary>
        /// Example in strong facade mode: a member of length 10 gives 10 / 10 * 2.2 = 2.2. A lowest
        /// cross-section point at Y = -0.3 with scale 2 adds 0.6, giving 2.8. That is the same
        /// value as fEnd in StationingController.ShowStationing for the same member and scale.
        /// </summary>
        private double GetOffset()
        {
            double localOffset = 0;

            var viewSettingsContainer = this.containerStorage.GetContainer<IViewSetting>();
            if (viewSettingsContainer != null && viewSettingsContainer.GetElements().Count > 0)
            {
                var viewSetting = viewSettingsContainer.GetElements().ElementAt(0).Value as ViewSettings;
                if (viewSetting != null)
                {
                    if (viewSetting.ViewMode == ViewMode.StrongFacade)
                    {
                        // Only a one-dimensional active member contributes; otherwise the offset
                        // stays 0.
                        if (viewSetting.ActiveMember is IMember1D activeMember)
                        {
                            IPoint3D reCrosSectionDownPoint = new Point3D();
                            IPoint3D reCrosSectionUpPoint = new Point3D();
                            CrossSectionHelper.GetCrossectionBoundPoints(activeMember.Elements1D, ref reCrosSectionDownPoint, ref reCrosSectionUpPoint);

                            localOffset = GeomOperation.GetLength(activeMember.Geometry) / 10.0;
                            localOffset *= 2.2;
                            localOffset += Math.Abs(reCrosSectionDownPoint.Y) * this.GetSCaleValue();
                        }
                    }
                    else
                    {
                        localOffset = 0;
                    }
                }
            }

            return localOffset;
        }

        /// <summary>
        /// Returns the draw setup's scale only in strong facade mode, the one case where GetOffset
        /// uses it; every other path yields 1.
        /// </summary>
        private double GetSCaleValue()
        {
            IDrawSetup ds = null;
            if (this.containerStorage == null)
            {
                return 1;
            }

            var dsContainer = this.containerStorage.GetContainer<IDrawSetup>();
            if (dsContainer == null)
            {
                return 1;
            }

            var viewSettingContainer = this.containerStorage.GetContainer<IViewSetting>();
            if (viewSettingContainer == null)
            {
                return 1;
            }

            if (viewSettingContainer.GetElements().Count <= 0)
            {
                return 1;
            }

            var viewSetting = viewSettingContainer.GetElements().ElementAt(0).Value as ViewSettings;
            if (viewSetting != null)
            {
                if (viewSetting.ViewMode == ViewMode.StrongFacade)
                {
                    ds = dsContainer.GetElements().ElementAt(0).Value;
                    if (ds != null)
                    {
                        return ds.Scale;
                    }
                }
            }

            return 1;
        }
    }
}
