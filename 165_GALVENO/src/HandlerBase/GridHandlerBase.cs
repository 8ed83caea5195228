/*
 * Base for grid handlers that reacts to property changes on grid elements and offers helpers for
 * spacing lists and grid labels. Elements passed to Subscribe are watched through a weak
 * property-changed manager. Those events arrive in ReceiveWeakEvent and are reported to the
 * controller as a modified object, followed by a data model notification.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CI.Common;
using CI.DataModel;
using GALVENO.GADrawingEntities;
using CI.Geometry3D;
using CI.Units;
using CI.Common.UnitConverters;

namespace GALVENO.HandlerBase
{
    /// <summary>
    /// Contains the base implementation of a handler for grid related objects.
    /// </summary>
    public abstract class GridHandlerBase : SnappableHandler, IWeakEventSink
    {
        public GridHandlerBase(IHandlerController handlerController, IContainerStorage containerStorage) : base(handlerController, containerStorage)
        {
        }

        public bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            return this.ReceiveWeakEventTo(managerType, sender, e);
        }

        protected virtual bool ReceiveWeakEventTo(Type managerType, object sender, EventArgs e)
        {
            // Only property-changed events are handled; any other manager type returns false.
            if (managerType == typeof(PropertyChangedEventManager))
            {
                this.OnObjectChanged(sender);
                return true;
            }
            return false;
        }

        protected void Convert(IList<double> spacingCollection, UnitsEnum unit)
        {
            // Converts each value in place through the shared unit controller; ConvertBack applies
            // the inverse direction the same way.
            for (int i = 0; i < spacingCollection.Count; i++)
            {
                spacingCollection[i] = UnitDataControler.Instance.Convert(unit, spacingCollection[i]);
            }
        }

        protected void ConvertBack(IList<double> spacingCollection, UnitsEnum unit)
        {
            for (int i = 0; i < spacingCollection.Count; i++)
            {
                spacingCollection[i] = UnitDataControler.Instance.ConvertBack(unit, spacingCollection[i]);
            }
        }

        protected void GetSpacing(string spacingX, string spacingY, IList<double> spacingCollectionX, IList<double> spacingCollectionY, SpacingType typeOfSpacing)
        {
            // The Y spacing is parsed only if the X spacing parsed successfully.
            if (!SpacingConverter.ParseLinegrid(spacingX, spacingCollectionX, typeOfSpacing))
            {
                return;
            }
            SpacingConverter.ParseLinegrid(spacingY, spacingCollectionY, typeOfSpacing);
        }

        protected void GetPreviousBubble(ref string labelX, ref string labelY, IContainer<GridBlock> container)
        {
            if (container == null) return;
            // Walking the blocks from the last one, each label is taken from the final grid line
            // of the latest block that has lines in that direction. A label the caller already set
            // is kept, and the defaults below apply when no block has lines.
            foreach (var block in container.Reverse())
            {
                if (block.GridLinesAlongX.Count > 0 && labelX == null)
                {
                    labelX = block.GridLinesAlongX[block.GridLinesAlongX.Count - 1].Label;
                }

                if (block.GridLinesAlongY.Count > 0 && labelY == null)
                {
                    labelY = block.GridLinesAlongY[block.GridLinesAlongY.Count - 1].Label;
                }
            }

            if (labelX == null)
            {
                labelX = "@";
            }

            if (labelY == null)
            {
                labelY = "0";
            }
        }

        protected void OnObjectChanged(object sender)
        {
            this.HandlerController.ObjectModified(sender as IModelItem);
            this.HandlerController.NotifyDataModel();
        }

        protected void Subscribe(ElementBase element)
        {
            if (element == null) return;
            WeakEventManagerBase<PropertyChangedEventManager, ElementBase>.AddListener(element, this);
        }
    }
}
