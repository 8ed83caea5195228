/*
 * Builds an LTB restraint line for the currently selected 1D member when the handler is executed,
 * and adds it to the structural model. Execute resets the input state and calls
 * CreateLTBRestraintLine. That method checks the selection, creates the line from the member
 * geometry, sizes it from the member cross-section and shows it in the property view. Helper
 * methods snap the ends of a restraint polyline onto the member as nodes on line. Those nodes are
 * watched through weak property-changed events, so later edits to them are reported back to the
 * handler controller as modifications.
 */
using System;
using System.Collections.Generic;

using System.Windows;
using CI.DataModel;
using CI.Geometry3D;
using CI.Geometry3D.GeometryModel;
using GALVENO.HandlerBase;
using GALVENO.StructModel;
using GALVENO.StructModel.Geom;
using GALVENO.StructModel.Structure;
using GALVENO.Services.ServiceOne;
using CI.Common;

namespace GALVENO.UI.Services.ServiceOne
{
    [Obsolete]
    public class RestaintsLineHandler : Handler, IWeakEventListener
    {
        #region Members 

        /// <summary>
        /// Holds the most recently created restraint line; each Execute replaces it.
        /// </summary>
        ILTBRestraintLine ltbRestraintslineTemp = null;
        StructuralModel structModel = null;
        /// <summary>
        /// Factory built with a null argument. It only builds the line, which is then registered
        /// through the model's own factory.
        /// </summary>
        StructureItemFactory structItemFactoryPlain = new StructureItemFactory(null);
        
        /// <summary>
        /// Type passed to CreateLTBRestraintLine on each Execute. The two-argument constructor
        /// leaves it at the enum's default until RestraintType is set.
        /// </summary>
        LTBRestraintType restraintType;
        /// <summary>
        /// Input state that Execute resets; offset edits and key-up change it, and CanCloseJanet
        /// reads it.
        /// </summary>
        bool canCreateObject = true;
        int polylineInputCount;
        #endregion

        #region Events

        internal event Action<ElementBase> RestraintLineObjectCreated;

        #endregion

        #region Constructor
        public RestaintsLineHandler(IHandlerController handlerController, StructuralModel structuralModel,LTBRestraintType restraintType)
            : base(handlerController)
        {
            structModel = structuralModel;
            this.restraintType = restraintType;
        }

        public RestaintsLineHandler(IHandlerController handlerController, StructuralModel structuralModel)
            : base(handlerController)
        {
            structModel = structuralModel;
        }
        #endregion Constructor

        #region Properties

        /// <summary>
        /// Write-only; it changes the type used by the next Execute without building a new handler.
        /// </summary>
        internal LTBRestraintType RestraintType
        {
            set {
                this.restraintType = value;                
            }
        }
        #endregion

        #region Override Functions

        void OnSliderKeyUp(object sender, EventArgs<IPoint3D> e)
        {
            this.canCreateObject = false;
        }

        /// <summary>
        /// An X-offset edit moves the slider, counts one polyline input and blocks creation until a
        /// Y edit or CanCloseJanet allows it again.
        /// </summary>
        void OnEditOffsetX(double obj)
        {
            UpdateSliderPosition(obj);
            this.polylineInputCount++;
            this.canCreateObject = false;
        }
        void OnEditOffsetY(double obj)
        {
            UpdateSliderPosition(obj);
            this.canCreateObject = true;
        }

        void OnSliderMove(object sender, EventArgs<IPoint3D> e)
        {
            IPoint3D temp= e.Data;
        }

        /// <summary>
        /// Forwards the position only when the controller is a SteelServiceOneViewModel; with any
        /// other controller nothing happens.
        /// </summary>
        void UpdateSliderPosition(double position)
        {
            SteelServiceOneViewModel serviceController = base.HandlerController as SteelServiceOneViewModel;
            if(serviceController != null)
                serviceController.UpdateSliderPosition(position);
        }

        void CreateLTBRestraintLine(LTBRestraintType restraintType)
        {
            // Shows a message box and stops when nothing is selected or the selection is not an
            // IMember1D.
            if (!CanCreateLTBRestraint())
                return;

            SteelServiceOneViewModel serviceController = base.HandlerController as SteelServiceOneViewModel;
            if (serviceController == null)
                return;
            IMember1D member = base.HandlerController.Selected1DMember as IMember1D;
            ltbRestraintslineTemp = structItemFactoryPlain.CreateLTBRestraintLine(member.Geometry);
            UpdateRestraintLength(ltbRestraintslineTemp);
            // When a default LTBRestraintLine is registered, the line is rebuilt as a copy of that
            // default, replacing the one from the factory.
            if (base.HandlerController.DefaultItemsContainer.IsDefaultItemAvailable(typeof(LTBRestraintLine)))
                ltbRestraintslineTemp = new LTBRestraintLine(base.HandlerController.DefaultItemsContainer.GetDefaultItem(typeof(LTBRestraintLine)) as LTBRestraintLine);
            ltbRestraintslineTemp.RestraintType = restraintType;
            // Shortcut restraints get a spacing of half their length, e.g. a length of 0.3 gives a
            // spacing of 0.15.
            if (ltbRestraintslineTemp.RestraintType == LTBRestraintType.ShortcutLTB)
            {
                ltbRestraintslineTemp.Spacing = ltbRestraintslineTemp.RestraintLength * 0.5;
            }
            base.SetPropertyViewData(ltbRestraintslineTemp as ElementBase);

            // Adding to the model is the last step, so an earlier return leaves the model
            // unchanged.
            structModel.StructureItemFactory.AddLTBRestraintLine(ltbRestraintslineTemp);
        }

        protected void UpdateRestraintLength(ILTBRestraint ltbRestraint)
        {
            IMember1D selectedMember = base.HandlerController.Selected1DMember as IMember1D;
            // The cross-section outlines are converted to 3D at scale 1.0, and the X extent of
            // their bounding points gives the section width.
            IList<IPolyLine3D> polyline = CrossSectionHelper.ConvertCrosssection2Dto3D(selectedMember.Elements1D, 1.0);
            IPoint3D startPoint = new Point3D();
            IPoint3D endPoint = new Point3D();
            GeomOperation.GetBoundingPoints(polyline, ref startPoint, ref endPoint);
            // The length is three quarters of the X extent, e.g. start X 0 and end X 0.4 give 0.3;
            // Abs makes the order of the two points irrelevant.
            double restraintLength = Math.Abs(startPoint.X - endPoint.X)* .75;
            ltbRestraint.RestraintLength = restraintLength;
        }

        bool CanCloseJanet()
        {
            // Once any X offset has been entered, creation is allowed again, whatever key-up or
            // later X edits set.
            if (this.polylineInputCount >= 1)
                this.canCreateObject = true;
            return canCreateObject;
        }

        void CreateRestraintLine(IPolyLine3D restraintPolyline)
        {
            IMember1D restraintMember = base.HandlerController.Selected1DMember as IMember1D;
            IPolyLine3D selectedMemberPolyline = restraintMember.Geometry;
            // Nothing is changed if the member has no geometry or the restraint polyline has no
            // segments.
            if (selectedMemberPolyline == null)
                return;
            int polyLineCount = restraintPolyline.Count;
            if (polyLineCount < 1)
                return;
            double firstVertexPosition = 0.0;
            // Relative position along the member, 0 at its start and 1 at its end, found with a
            // tolerance of 0.0001.
            GeomOperation.GetRelativePosition(selectedMemberPolyline, restraintPolyline[0].StartPoint, ref firstVertexPosition, eps: 0.0001);
            double lastVertexPosition = 0.0;
            GeomOperation.GetRelativePosition(selectedMemberPolyline, restraintPolyline[polyLineCount - 1].EndPoint, ref lastVertexPosition, eps: 0.0001);
            // A start that already lies at the member start is left as it is. Otherwise, e.g. at
            // 0.25, it is replaced by a point tied to the member at 0.25, and a node is created
            // there.
            if (!Extension.IsZero(firstVertexPosition, 1e-9))
            {
                IPointOnLine poinOnLine = new PointOnLine(selectedMemberPolyline, firstVertexPosition);
                restraintPolyline[0].StartPoint = poinOnLine;
                CreateNodeOnLine(poinOnLine);
            }
            // The end is handled the same way, compared against 1.0 with the tighter tolerance of
            // 1e-10.
            if (!Extension.IsEqual(lastVertexPosition, 1.0, 1e-10))
            {
                IPointOnLine poinOnLine = new PointOnLine(selectedMemberPolyline, lastVertexPosition);
                CreateNodeOnLine(poinOnLine);
                restraintPolyline[polyLineCount - 1].EndPoint = poinOnLine;
            }
        }

        void CreateNodeOnLine(IPointOnLine pointOnLine)
        {
            NodeOnLine onLineNode = (NodeOnLine)base.HandlerController.GeometryModelFactory.CreateNodeOnLine(pointOnLine);
            // A weak listener does not keep the handler alive through the node; the node's
            // property changes arrive in ReceiveWeakEvent.
            PropertyChangedEventManager.AddListener(onLineNode, this);
            base.HandlerController.ObjectCreated(onLineNode);
        }

        void OnObjectChanged(object sender)
        {
            base.HandlerController.ObjectModified(sender as ElementBase);
            base.HandlerController.NotifyDataModel();
        }
        /// <summary>
        /// Handles only PropertyChangedEventManager events, reporting the sender as modified and
        /// refreshing the data model. Returning false tells the weak event manager that any other
        /// event was not handled.
        /// </summary>
        public bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            if (managerType == typeof(PropertyChangedEventManager))
            {
                this.OnObjectChanged(sender);
                return true;
            }
            return false;
        }

        /// <summary>
        /// A container that is null or does not implement IMemberAttributes is ignored.
        /// </summary>
        void AssociateWithBaseElement(ElementBase containerElement, ElementBase attributeElement)
        {
            if (containerElement != null)
            {
                IMemberAttributes baseElement = containerElement as IMemberAttributes;
                if (baseElement != null)
                    baseElement.AddAttribute(attributeElement);
            }
        }

       /// <summary>
       /// Resets the input state first, so each run starts with creation allowed and no offset
       /// inputs counted.
       /// </summary>
       public override void Execute()
        {
            this.canCreateObject = true;
            this.polylineInputCount = 0;
            var serviceController = base.HandlerController as SteelServiceOneViewModel;
            CreateLTBRestraintLine(this.restraintType);

        }

        bool CanCreateLTBRestraint()
        {
            if (base.HandlerController.Selected1DMember == null)
            {
                MessageBox.Show("First select the Member then is possible to create a LTB restraint.");
                return false;
            }

            if (!(base.HandlerController.Selected1DMember is IMember1D))
            {
                MessageBox.Show("Incorrect Member is selected. Only Member1D is accepted.");
                return false;
            }
            return true;
        }
        #endregion Override Functions


    }
}
