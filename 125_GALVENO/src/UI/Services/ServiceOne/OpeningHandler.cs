/*
 * Obsolete handler for web openings on a selected 1D member. Execute rejects a null or
 * non-Member1D selection. It builds a web opening from a point on the member geometry, either
 * through the factory or from a stored default, and shows it in the property view.
 * CreateRestraintObject takes an explicit point on the line and makes it the opening's geometry.
 * It then attaches the opening to the member and creates a node on that line through the geometry
 * model factory. It listens weakly to the node and reports the node created and the member
 * modified.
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
	public class OpeningHandler : GALVENO.HandlerBase.Handler, IWeakEventListener
	{
		private readonly GALVENO.StructModel.StructuralModel structModel;
		private IWebOpening webOpeningDataTemp;
		private StructureItemFactory structItemFactoryPlain = new StructureItemFactory(null);

		public OpeningHandler(GALVENO.HandlerBase.IHandlerController handlerController, GALVENO.StructModel.StructuralModel structuralModel)
			: base(handlerController)
		{
			structModel = structuralModel;
		}

		internal event Action<ElementBase> OpeningObjectObjectCreated;

		public override void Execute()
		{
			if (this.HandlerController.Selected1DMember == null)
			{
				MessageBox.Show("First select the Member then is possible to create a Web opening.");
				return;
			}
			var handler = this.HandlerController;

			IMember1D member1D = this.HandlerController.Selected1DMember as IMember1D;
			if (member1D != null)
			{
				var line = new PointOnLine(member1D.Geometry, 0.0d, false, true);
				// The factory receives the point built above; a stored default, when available,
				// replaces the factory result and is used without that point.
				webOpeningDataTemp = structItemFactoryPlain.CreateWebOpening(line);

				if (this.HandlerController.DefaultItemsContainer.IsDefaultItemAvailable(typeof(WebOpening)))
				{
					webOpeningDataTemp = new WebOpening(this.HandlerController.DefaultItemsContainer.GetDefaultItem(typeof(WebOpening)) as IWebOpening);
				}

				SetPropertyViewData(webOpeningDataTemp as ElementBase);

				ShowPointOnlineWindow(member1D as ElementBase, webOpeningDataTemp as ElementBase);
			}
			else
			{
				MessageBox.Show("Incorrect Member is selected. Only Member1D is accepted.");
			}
		}

		private void OnSliderMove(object sender, GALVENO.HandlerBase.EventArgs<CI.Geometry3D.IPoint3D> e)
		{
			IPoint3D point = e.Data;
		}

		private void ShowPointOnlineWindow(ElementBase containerElement, ElementBase attributeElement)
		{
			if (containerElement == null) return;
			var webOpeningData = attributeElement;
		}

		private void CreateRestraintObject(ElementBase containerElement, ElementBase attributeElement, IPointOnLine pointOnLine)
		{
			IGeometryElementBase geomElement = attributeElement as IGeometryElementBase;
			if (geomElement != null)
			{
				geomElement.Geometry = pointOnLine as ElementBase;
			}

			AssociateWithBaseElement(containerElement, attributeElement);

			// The node is created from the same pointOnLine given to the opening. Because the weak
			// listener is on the node, the node's later property changes reach ObjectModified
			// through ReceiveWeakEvent.
			var pntLoad = this.HandlerController.GeometryModelFactory.CreateNodeOnLine(pointOnLine) as NodeOnLine;
			CI.Common.WeakEventManagerBase<PropertyChangedEventManager, ElementBase>.AddListener(pntLoad, this);

			// ObjectCreated is reported for the node before ObjectModified for the member, and
			// NotifyDataModel runs once after both.
			this.HandlerController.ObjectCreated(pntLoad);
			this.HandlerController.ObjectModified(containerElement);

			this.HandlerController.NotifyDataModel();

			if (!this.HandlerController.DefaultItemsContainer.IsDefaultItemAvailable(typeof(ILTBRestraintPoint)))
			{
				this.HandlerController.DefaultItemsContainer.UpdateDefaultItem(typeof(ILTBRestraintPoint), attributeElement);
			}

			UnSubscribe();
		}

		private void AssociateWithBaseElement(ElementBase containerElement, ElementBase attributeElement)
		{
			if (containerElement != null)
			{
				// Only members implementing IMemberAttributes receive the attribute; unlike the
				// notch handler, no listener is attached to the member here.
				IMemberAttributes attributable = containerElement as IMemberAttributes;
				if (attributable != null)
				{
					attributable.AddAttribute(attributeElement);
				}
			}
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

		private void OnObjectChanged(object sender)
		{
			this.HandlerController.ObjectModified(sender as ElementBase);
			this.HandlerController.NotifyDataModel();
		}

		/// <summary>
		/// Property changes on the watched node are reported as modifications; events from other
		/// managers return false.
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

		private void UnSubscribe()
		{
			var viewModel = this.HandlerController as SteelServiceOneViewModel;
		}
	}
}
