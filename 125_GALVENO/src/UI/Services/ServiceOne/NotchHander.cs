/*
 * Creates a notch on the currently selected 1D member. Execute checks the selection and builds the
 * notch, from the factory or from a stored default. It shows the notch in the property view,
 * attaches it to the member, then raises NotchObjectCreated. Attaching also registers the handler
 * as a weak property-changed listener on the member, so later changes to that member are reported
 * to the controller as modifications. When no default exists yet, the notch just created becomes
 * the default.
 */
using System;
using System.Windows;
using CI.DataModel;
using CI.Geometry3D;
using GALVENO.StructModel.Structure;
using ElementBase = CI.DataModel.ElementBase;

namespace GALVENO.UI.Services.ServiceOne
{
    public class NotchHander : GALVENO.HandlerBase.Handler, IWeakEventListener
	{
		private readonly GALVENO.StructModel.StructuralModel structModel;
		private INotch notchDataTemp;
		private StructureItemFactory structItemFactoryPlain = new StructureItemFactory(null);

		public NotchHander(GALVENO.HandlerBase.IHandlerController handlerController, GALVENO.StructModel.StructuralModel structuralModel)
			: base(handlerController)
		{
			structModel = structuralModel;
		}

		internal event Action<ElementBase> NotchObjectCreated;

		public override void Execute()
		{
			// A null selection shows a message and creates nothing; a selection that is not
			// IMember1D is rejected in the else branch below.
			if (this.HandlerController.Selected1DMember == null)
			{
				MessageBox.Show("First select the Member then is possible to create a Web opening.");
				return;
			}

			IMember1D member1D = this.HandlerController.Selected1DMember as IMember1D;
			if (member1D != null)
			{
				var line = new PointOnLine(member1D.Geometry, 0.0d, false, true);

				// When a default is available, this factory notch is discarded and a new Notch is
				// built from the stored default instead.
				notchDataTemp = structItemFactoryPlain.CreateNotch();

				if (this.HandlerController.DefaultItemsContainer.IsDefaultItemAvailable(typeof(Notch)))
				{
					notchDataTemp = new Notch(this.HandlerController.DefaultItemsContainer.GetDefaultItem(typeof(Notch)) as INotch);
				}

				SetPropertyViewData(notchDataTemp as ElementBase);

				// The notch is attached before NotchObjectCreated fires, so subscribers receive an
				// element already linked to the member.
				CreateRestraintObject(member1D as ElementBase, notchDataTemp as ElementBase);

					if (NotchObjectCreated != null)
						NotchObjectCreated(notchDataTemp as ElementBase);
			}
			else
			{
				MessageBox.Show("Incorrect Member is selected. Only Member1D is accepted.");
			}
		}

		private void CreateRestraintObject(ElementBase containerElement, ElementBase attributeElement)
		{
			IGeometryElementBase geomElement = attributeElement as IGeometryElementBase;
			if (geomElement != null)
			{
				// A new PointOnLine on the member's polyline becomes the notch geometry, replacing
				// any geometry the notch had. This happens only if the notch implements
				// IGeometryElementBase.
				IPointOnLine pointOnLine = new PointOnLine();
				pointOnLine.PolyLine = (containerElement as IMember1D).Geometry;
				geomElement.Geometry = pointOnLine as ElementBase;
			}

			AssociateWithBaseElement(containerElement, attributeElement);

			// The member is reported modified only after the attribute is added, so observers of
			// the data model see the member with its new notch.
			this.HandlerController.ObjectModified(containerElement);

			this.HandlerController.NotifyDataModel();

			// The default is stored under the Notch key, so it feeds the Notch default read in
			// Execute.
			if (!this.HandlerController.DefaultItemsContainer.IsDefaultItemAvailable(typeof(Notch)))
			{
				this.HandlerController.DefaultItemsContainer.UpdateDefaultItem(typeof(Notch), attributeElement);
			}

			UnSubscribe();
		}

		private void AssociateWithBaseElement(ElementBase containerElement, ElementBase attributeElement)
		{
			if (containerElement != null)
			{
				var attributable = containerElement as IMemberAttributes;
				if (attributable != null)
				{
					attributable.AddAttribute(attributeElement);
				}

				// Weak listening keeps the member from holding this handler alive;
				// ReceiveWeakEvent turns the member's property changes into ObjectModified calls.
				CI.Common.WeakEventManagerBase<PropertyChangedEventManager, ElementBase>.AddListener(containerElement, this);
			}
		}

		/// <summary>
		/// Re-runs the attach step for the member that is selected now, using the notch kept from
		/// the last Execute.
		/// </summary>
		private void OnSliderKeyUp(object sender, GALVENO.HandlerBase.EventArgs<CI.Geometry3D.IPoint3D> e)
		{
			IMember1D member1D = this.HandlerController.Selected1DMember as IMember1D;
			CreateRestraintObject(member1D as ElementBase, notchDataTemp as ElementBase);
		}

		private void OnObjectChanged(object sender)
		{
			this.HandlerController.ObjectModified(sender as ElementBase);
			this.HandlerController.NotifyDataModel();
		}

		/// <summary>
		/// Only PropertyChangedEventManager deliveries are handled; returning false tells the weak
		/// event manager that other events were not handled.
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
			var viewModel = this.HandlerController;
		}
	}
}
