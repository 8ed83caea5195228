/*
 * Chooses a single entity under the mouse cursor by type preference. GetEntitiesUnderMouseCursor
 * picks ids at the cursor and scans at most depth of them. It keeps the visible entity whose draw
 * source type has the lowest index in priorityList, stopping at once on index 0. When nothing
 * qualifies, it returns the first picked id unchanged.
 */
using CI.GraphicModel;
using CI.GraphicModel.GraphicEntities;
using PrideZa.EyeshotTools.Selection;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;


namespace PrideZa.SMember.Services.Scene3D
{
    public class SingleSelectionPriority : ISelectionPriority
    {
        /// <summary>
        /// List with preference
        /// </summary>
        private IList<Type> priorityList;
        
        /// <summary>
        /// How deap to search for the element.
        /// </summary>
        private int depth;

        /// <summary>
        /// depth defaults to 10 and caps how many picked ids are examined; the order of
        /// priorityList defines preference, earliest first.
        /// </summary>
        public SingleSelectionPriority(IList<Type> priorityList,  int depth = 10)
        {
            this.priorityList = priorityList;
            this.depth = depth;
        }

        #region ISelectionPriority Members

        public int[] GetEntitiesUnderMouseCursor(IViewport viewport, Point mousePos)
        {
            int[] listOfId = viewport.QuickEntityPicking(mousePos, 1, 1);

            if(!listOfId.Any())
            {
                return listOfId;
            }

            // Example: 25 picked ids with depth 10 gives 10 scanned, while 3 picked ids gives 3.
            int isUpTo = listOfId.Length > depth ? depth : listOfId.Length;
            int idOfRightObject = -1;
            // int.MaxValue marks that no prioritised entity has been found yet, since any real
            // index is smaller.
            int indexInList = int.MaxValue;
            for (int i = 0; i < isUpTo; i++)
            {
                // Ids of -1 or beyond the entity list are skipped before indexing into
                // viewport.Entities.
                int id = listOfId[i];
                // -1 .. non picked 
                if (id <= -1 || id >= viewport.Entities.Count)
                    continue;

                IEntity entity = viewport.Entities[id];
                if(entity == null || !entity.Visible)
                    continue;

                IDrawEntity dEntity = entity.UserData as IDrawEntity;
                if(dEntity == null)
                    continue;

                // is in Priority List
                Type type = dEntity.Source.GetType();
                // A negative index means the type is not in the list and is ignored. Only a
                // strictly smaller index replaces the current choice, so ties keep the earlier id.
                // Example: ids 4 and 7 with indices 1 and 0 give 7.
                int newIndexInList = priorityList.GetIndexOfType(type); 
                if (newIndexInList >= 0 && newIndexInList < indexInList)
                {
                    indexInList = newIndexInList;
                    idOfRightObject = id;
                    if (newIndexInList == 0)
                    {
                        break; // element with highest possible priority found
                    }
                }
            }

            // The first picked id is returned even if it was skipped above as out of range,
            // invisible or lacking draw data.
            if (indexInList >= int.MaxValue)
            {
                // get the first one only
                return new int[] { listOfId.First() };
            }
            else
            {
                return new int[] { idOfRightObject };
            }
        }


        #endregion
    }
}
