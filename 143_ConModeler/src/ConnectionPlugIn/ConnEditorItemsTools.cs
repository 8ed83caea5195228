/*
 * Static helpers for the connection editor: parse a '#'-prefixed id, read a module flag from
 * DE.Instance.Data, and turn a list of selected items into model items by looking each one up in
 * the connection model by operation id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CI.DataModel;
using SyneLin.Connections.Model;
using CI.Geometry2D;
using PrideZa.License;
using CI.Common;
using CI.Geometry3D;
using CI.DataModel.TypeTable;

namespace ConModeler.ConnectionPlugIn
{
	public static class ConnEditorItemsTools
	{
		/// <summary>
		/// Written by every call to IsAdvancedModuleAvailable, which recomputes it each time
		/// instead of returning an earlier value.
		/// </summary>
		private static bool? IsAdvancedModule = null;
        /// <summary>
        /// Returns the number after a leading '#', otherwise 0; for example "#12" gives 12 and "B5"
        /// gives 0. An empty string throws on name[0], and non-digits after '#' make Int32.Parse
        /// throw.
        /// </summary>
        public static int ParseID(string name)
        {
            int id = 0;

            if (name[0] == '#')
            {
                id = Int32.Parse(name.Substring(1));
            }

            return id;
        }

        public static bool IsAdvancedModuleAvailable()
        {
            IsAdvancedModule = false;
            // check DE data for 1029 value (IsAdvancedModule)
            object value;
            // The stored value must unbox as uint; a value boxed as another numeric type makes the
            // cast throw instead of returning false.
            if (((IDictionary<int, object>)DE.Instance.Data).TryGetValue(1029, out value)
                && value != null && (uint)value > 0)
            {
                IsAdvancedModule = true;
            }

            return IsAdvancedModule.Value;
        }

        /// <summary>
        /// The query is lazy, so lookups run only when the result is enumerated. Entries of an
        /// unlisted part type, and lookups that give null or a non-IModelItem, are dropped by the
        /// final Where.
        /// </summary>
        public static IEnumerable<IModelItem> ParseSelectionList(IEnumerable<SelectOpCmdWithFilterSwitchProp> selection, IConnectionModel model)
        {
			return selection.Select(selPltProp =>
			{
				if (selPltProp.PartType == RequiredPartType.PlateOfBeam)
				{
					// extract the plate and beam Ids from the plateTuple
					int beamId = -1;
					int plateIndex = -1;
					// ActualId packs both the beam's operation id and the plate's position within
					// that beam.
					LibCmdTools.ExtractBeamAndPlateOfBeamID(selPltProp.ActualId, out beamId, out plateIndex);
					ICompoundConnectionPart beam = model.BeamByOperationId(beamId);
					// The index counts into the beam's Plates.Values in enumeration order; a
					// missing beam or an index out of range throws here rather than being filtered
					// out.
					var plate = beam.Plates.Values.ToList()[plateIndex];
					return plate as IModelItem;					
				}
				else if (selPltProp.PartType == RequiredPartType.Plate)
				{
					return model.PartByOperationId(selPltProp.ActualId) as IModelItem;
				}
				else if (selPltProp.PartType == RequiredPartType.Beam)
				{
					return model.BeamByOperationId(selPltProp.ActualId) as IModelItem;
				}

				return null;
			}).Where(i => i != null);
		}
	}
}
