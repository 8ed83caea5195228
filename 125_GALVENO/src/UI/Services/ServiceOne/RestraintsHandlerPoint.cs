/*
 * Obsolete handler for LTB restraint points on a selected 1D member. Execute validates the
 * selection through CanCreateLTBRestraint. It builds a restraint point on the member geometry,
 * from the factory or from a stored default, and shows it in the property view.
 * CreateRestraintObject makes a given point on the line the restraint's geometry and attaches the
 * restraint to the member. It also creates a node on that line, listens weakly to the node and
 * reports both objects to the controller. When no default exists yet, the restraint becomes the
 * default.
 */
using System;
using System.Windows;
using CI.DataModel;
using CI.Geometry3D;
using CI.Geometry3D.GeometryModel;
using GALVENO.StructModel.Structure;
using ElementBase = CI.DataModel.ElementBase;

namespace GALVENO.UI.Services.ServiceOne
{
	[Obsolete]
	class RestraintsHandlerPoint : GALVENO.HandlerBase.Handler, IWeakEventListener
	{
		private ILTBRestraintPoint ltbRestraintsPointTemp;
		private readonly GALVENO.StructModel.StructuralModel structModel;
		private StructureItemFactory structItemFactoryPlain = new StructureItemFactory(null);

		public RestraintsHandlerPoint(GALVENO.HandlerBase.IHandlerController handlerController, GALVENO.StructModel.StructuralModel structuralModel)
			: base(handlerController)
		{
			structModel = structuralModel;
		}

		internal event Action<ElementBase> RestraintPointObjectCreated;

		/// <summary>
		/// Selected1DMember is checked first; a null or non-Member1D selection shows a message
		/// and nothing is created.
		/// </summary>
		public override void Execute()
		{
			if (!CanCreateLTBRestraint())
			{
				return;
			}
			var member1D = this.HandlerController.Selected1DMember as IMember1D;
			// member1D is non-null here because CanCreateLTBRestraint has already rejected null
			// and non-IMember1D selections.
			var pntLoad = new PointOnLine(member1D.Geometry, 0.0, false, true);
			ltbRestraintsPointTemp = structItemFactoryPlain.CreateLTBRestraintPoint(pntLoad);
			if (this.HandlerController.DefaultItemsContainer.IsDefaultItemAvailable(typeof(LTBRestraintPoint)))
			{
				// The default is read with "as LTBRestraintPoint", so a stored item of another
				// type passes null to this constructor.
				ltbRestraintsPointTemp = new LTBRestraintPoint(this.HandlerController.DefaultItemsContainer.GetDefaultItem(typeof(LTBRestraintPoint)) as LTBRestraintPoint);
			}
			
			SetPropertyViewData(ltbRestraintsPointTemp as ElementBase);

			ShowPointOnlineWindow(member1D as ElementBase, ltbRestraintsPointTemp as ElementBase);
		}

		private void OnEditPointOnLine(double relativePosition)
		{
			// The slider position is forwarded only when the controller is a
			// SteelServiceOneViewModel; with any other controller the call does nothing.
			var steelServiceOneViewModel = this.HandlerController as SteelServiceOneViewModel;
			if (steelServiceOneViewModel != null)
			{
				steelServiceOneViewModel.UpdateSliderPosition(relativePosition);
			}
		}

		private void OnSliderMove(object sender, GALVENO.HandlerBase.EventArgs<CI.Geometry3D.IPoint3D> e)
		{
			IPoint3D point = e.Data;
		}

		private void UnSubscribe()
		{
		}

		private void ShowPointOnlineWindow(ElementBase containerElement, ElementBase attributeElement)
		{
			if (containerElement == null) return;
			var ltbRestraintPoint = attributeElement;
		}

		private void CreateRestraintObject(ElementBase containerElement, ElementBase attributeElement, IPointOnLine pointOnLine)
		{
			IGeometryElementBase geomElement = attributeElement as IGeometryElementBase;
			if (geomElement != null)
			{
				geomElement.Geometry = pointOnLine as ElementBase;
			}

			AssociateWithBaseElement(containerElement, attributeElement);

			// The node is created from the same pointOnLine that became the restraint geometry.
			// This handler listens to the node weakly, so the node's property changes are reported
			// as modifications.
			var pntRestraint = this.HandlerController.GeometryModelFactory.CreateNodeOnLine(pointOnLine) as NodeOnLine;
			CI.Common.WeakEventManagerBase<PropertyChangedEventManager, ElementBase>.AddListener(pntRestraint, this);

			this.HandlerController.ObjectCreated(pntRestraint);
			this.HandlerController.ObjectModified(containerElement);

			this.HandlerController.NotifyDataModel();

			// A restraint is stored as the default only while none exists; later restraints leave
			// it unchanged, and Execute builds new restraints from it.
			if (!this.HandlerController.DefaultItemsContainer.IsDefaultItemAvailable(typeof(LTBRestraintPoint)))
			{
				this.HandlerController.DefaultItemsContainer.UpdateDefaultItem(typeof(LTBRestraintPoint), attributeElement);
			}

			UnSubscribe();
		}

		protected GALVENO.HandlerBase.ActionFilter GetActionFilters()
		{
			return GALVENO.HandlerBase.ActionFilter.StructureGeometry;
		}

		/// <summary>
		/// The null check comes first, so the type test only sees a non-null selection; each
		/// failure shows its own message and returns false.
		/// </summary>
		private bool CanCreateLTBRestraint()
		{
			if (this.HandlerController.Selected1DMember == null)
			{
				MessageBox.Show("First select the Member then is possible to create a LTB restraint.");
				return false;
			}
			else if (!(this.HandlerController.Selected1DMember is IMember1D))
			{
				MessageBox.Show("Incorrect Member is selected. Only Member1D is accepted.");
				return false;
			}
			return true;
		}

		/// <summary>
		/// A member that does not implement IMemberAttributes does not receive the restraint, yet
		/// CreateRestraintObject still creates the node.
		/// </summary>
		private void AssociateWithBaseElement(ElementBase containerElement, ElementBase attributeElement)
		{
			if (containerElement != null)
			{
				IMemberAttributes attributable = containerElement as IMemberAttributes;
				if (attributable != null)
				{
					attributable.AddAttribute(attributeElement);
				}
			}
		}

		private void OnObjectChanged(object sender)
		{
			this.HandlerController.ObjectModified(sender as ElementBase);
			this.HandlerController.NotifyDataModel();
		}

		/// <summary>
		/// Only PropertyChangedEventManager deliveries reach OnObjectChanged, which reports the
		/// sender modified and notifies the data model; other managers get false.
		/// </summary>
		public bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
		{
			if (managerType == typeof(PropertyChangedEventManager))
			{
				OnObjectChanged(sender);
				return true;
			}
			return false;
		}
	}
}
