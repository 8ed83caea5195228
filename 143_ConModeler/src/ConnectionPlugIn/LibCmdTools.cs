/*
 * Builds the selection lists that connection operation commands offer for beams, plates, plates of
 * a beam, work planes and concrete blocks, and converts between stored selections and path strings
 * such as "BeamByOperationId(3)". Each SetFilter* method fills a FilterSelectOpCmdProp list,
 * corrects the property's ActualId against it through FixActualId, registers the list on the
 * ValidateResult and writes the property back into the LibItemData. The Write* methods go the
 * other way: they parse a path and store the id in the same encoding the filters use, so a stored
 * value matches a list entry. A composite int packs a beam's operation id, its sub id, its flag
 * bits and a plate position; CreateCompositeID_BeamAndPlateOfBeam and ExtractBeamAndPlateOfBeamID
 * encode and decode it. Smaller helpers format and parse number lists, resolve cross-section and
 * material references, fill visibility dictionaries and copy weld data.
 */
using GALVENO.StructModel.Libraries;
using GALVENO.StructModel.Libraries.CrossSection;
using ConModeler.ConnectionPlugIn.CrossSection.CssPropertyCodeViewModels;
using ConModeler.ConnectionPlugIn.DataContract;
using ConModeler.ConnectionPlugIn.DataContract.SolverModel;
using ConModeler.Data;
using ConModeler.Properties;
using SyneLin.Connections;
using SyneLin.Connections.Commands;
using SyneLin.Connections.Data;
using SyneLin.Connections.Interop;
using SyneLin.Connections.Model;
using SyneLin.WsCommon;
using SyneLin.WsLib;
using SyneLin.WsLibCssService;
using System.Collections.Generic;
using System.Linq;
using CI.Geometry3D;
using CI.Math;
using ConModeler.ConnectionPlugIn.LibCommand;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// Stateless; every method works only on its arguments and on the context it is passed.
    /// </summary>
    public static class LibCmdTools
    {
        /// <summary>
        /// ExtractBeamAndPlateOfBeamID_OLD decodes with this pair: it masks the beam part with
        /// BeamIdPositionMask_old and divides it by BeamIdPosition_old.
        /// </summary>
        public const int BeamIdPosition_old = 0x4000;
        public const int BeamIdPositionMask_old = 0x7FF800;

        /// <summary>
        /// Composite id layout as CreateCompositeID_BeamAndPlateOfBeam builds it: plate position in
        /// the low byte, the beam's low 16 operation id bits multiplied by BeamIdPosition (0x100),
        /// the sub id multiplied by BeamSubIDPosition, and the operation flag bits 0x70000000
        /// carried over unchanged.
        /// </summary>
        public const int BeamIdPosition = 0x100;
        public const int BeamIdPositionMask = 0x7FFF00;

        /// <summary>
        /// The sub id is bits 16 to 23 of a beam operation id, moved up to bit 23 in the composite
        /// and moved back by AddedBeamOperationSubId on decode. Example: operation id 0x20005 gives
        /// beam part 5 and sub id 2, so the composite holds 0x500 plus 0x1000000; decoding gives 5
        /// + 2 * 0x10000 = 0x20005.
        /// </summary>
        public const int BeamSubIDPosition = 0x800000;
        public const int BeamSubIDPositionMask = 0x3800000;
        public const int AddedBeamOperationSubId = 0x10000;
        /// <summary>
        /// 254 is the highest stored plate position, because 0xFF (255) in the low byte means the
        /// whole beam with no plate; the encoder writes 0xFF for any position outside 0..254, and
        /// the decoder reads values above 254 as -1.
        /// </summary>
        public const int MaxPlateIndex = 254;

        /// <summary>
        /// The beam bits of a composite id (CreateCompositeID_BeamAndPlateOfBeam): an id that has
        /// any of them selects a plate of a beam.
        /// </summary>
        public const int PlateOfBeamMask = BeamIdPositionMask;

        /// <summary>
        /// Sets the filter.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="data">The data.</param>
        /// <param name="context">The context.</param>
        /// <param name="operationId">The operation id.</param>
        /// <param name="ret">The ret.</param>
        /// <param name="plate">The plate.</param>
        /// <param name="propId"></param>
        /// <param name="filteredPlates"></param>
        /// <param name="includeNone"></param>
        /// <returns></returns>
        public static int SetFilterForPlate<T>(LibItemData data, IConnectionEditorContext context, int operationId,
            ValidateResult ret, T plate, int propId, IEnumerable<IPlate> filteredPlates = null, bool includeNone = false) where T : SelectOpCmdProp, new()
        {
            // Without filteredPlates every IPlate among the model's parts is a candidate.
            // operationId is an upper bound here: only plates from earlier operations can be
            // chosen.
            var validationParts = filteredPlates ?? context.ConnectionModel.Parts.Values.OfType<IPlate>();
            FilterSelectOpCmdProp filter = FilterSelectOpCmdProp.Default;

            // A value below 1 means no limit; int.MaxValue lets every plate pass the strict "<"
            // test below.
            if (operationId < 1)
            {
                operationId = int.MaxValue;
            }
            // The None entry has Id 0, so an ActualId of 0 matches it and FixActualId keeps it.
            if (includeNone)
            {
                filter.List.Add(new FilterSelectOpCmdProp.Rec() { Id = 0, Name = Resources.NotSpecifiedCaption, EntityType = EntityType.Plate });
            }

            // Entry ids are built by ConnectionModelTools.GetIdentifier from the plate's operation
            // id and sub id. The Write*Selection methods store plate paths the same way, so a
            // stored plate id can equal one of these entries.
            filter.List.AddRange(validationParts
                .Where(pp => pp.OperationId < operationId)
                .Select(p => new FilterSelectOpCmdProp.Rec()
                {
                    Id = (int)ConnectionModelTools.GetIdentifier((uint)p.OperationId, (uint)p.OperationSubId),
                    Name = p.Name,
                    EntityType = EntityType.Plate
                }));

            // The property is corrected before it is registered and written, so the stored value
            // is always an entry in the list, or 0 when the list is empty; the corrected id is
            // returned.
            FixActualId(plate, filter);
            ret.SetFiltering<FilterSelectOpCmdProp>(propId, filter);
            data.WriteObject(propId, plate);
            return plate.ActualId;
        }

        /// <summary>
        /// Sets the filter for beam.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="context">The context.</param>
        /// <param name="operationId">The operation id.</param>
        /// <param name="ret">The ret.</param>
        /// <param name="obj">The object.</param>
        /// <param name="propId"></param>
        /// <param name="includeNone"></param>
        /// <param name="excludeFromFilter"></param>
        public static FilterSelectOpCmdProp SetFilterForBeam<T>(LibItemData data, IConnectionEditorContext context, int operationId,
            ValidateResult ret, T obj, int propId, bool includeNone = false, SelectOpCmdProp excludeFromFilter = null) where T : SelectOpCmdProp, new()
        {
            // Entries carry raw beam operation ids, not composite ids.
            FilterSelectOpCmdProp filter = FilterSelectOpCmdProp.Default;
            if (includeNone)
            {
                filter.List.Add(new FilterSelectOpCmdProp.Rec() { Id = 0, Name = Resources.NotSpecifiedCaption, EntityType = EntityType.ConnectedBeam });
            }
            else
            {
                // Without a None entry a zero selection defaults to the first beam in DataWs
                // (First throws on an empty collection). That default still passes through
                // FixActualId, so it is kept only if that beam is listed.
                if (obj.ActualId == 0)
                {
                    obj.ActualId = context.DataWs.Beams.First().Value.Id;
                }
            }
            // The two branches differ only in dropping the beam whose id equals
            // excludeFromFilter.ActualId. CheckBeamOperationId always admits beams without flag
            // bits and admits flagged beams only when they come from operations before
            // operationId.
            if (excludeFromFilter == null)
            {
                filter.List.AddRange(context.ConnectionModel.Beams.Values
                    .Where(b => CheckBeamOperationId(operationId, b.OperationId))
                    .Select(b => new FilterSelectOpCmdProp.Rec()
                    {
                        Id = b.OperationId,
                        Name = b.Name,
                        EntityType = EntityType.ConnectedBeam
                    }));
            }
            else
            {
                filter.List.AddRange(context.ConnectionModel.Beams.Values
                .Where(b => b.OperationId != excludeFromFilter.ActualId && CheckBeamOperationId(operationId, b.OperationId))
                .Select(b => new FilterSelectOpCmdProp.Rec()
                {
                    Id = b.OperationId,
                    Name = b.Name,
                    EntityType = EntityType.ConnectedBeam
                }));
            }

            // A selection that is excluded or filtered out is replaced by the first entry here, or
            // by 0 if nothing is listed.
            FixActualId(obj, filter);

            ret.SetFiltering<FilterSelectOpCmdProp>(propId, filter);
            data.WriteObject(propId, obj);
            return filter;
        }

        public static FilterSelectOpCmdProp SetFilterForBeamAndPlateOfBeam<T>(LibItemData data, IConnectionEditorContext context, int operationId,
            ValidateResult ret, T obj, int propId,
            bool includeNone = false,
            bool excludeBeams = false,
            bool includeNoPlateBeams = false,
            bool includeCircle = false,
            IEnumerable<SelectOpCmdProp> excludeFromFilter = null) where T : SelectOpCmdProp, new()
        {
            // Entries in this list carry composite ids from CreateCompositeID_BeamAndPlateOfBeam,
            // except the includeNoPlateBeams entries below.
            FilterSelectOpCmdProp filter = FilterSelectOpCmdProp.Default;
            if (includeNone)
            {
                // Here the None entry uses Id -1, not 0 as in SetFilterForBeam, so a stored -1
                // survives FixActualId while a stored 0 does not.
                filter.List.Add(new FilterSelectOpCmdProp.Rec() { Id = -1, Name = Resources.NotSpecifiedCaption, EntityType = EntityType.Plate });
            }
            else
            {
                if (obj.ActualId == 0)
                {
                    // This default is a raw beam operation id, while most entries hold composite
                    // ids, so FixActualId keeps it only if it equals an entry's id and otherwise
                    // takes the first entry.
                    obj.ActualId = context.DataWs.Beams.First().Value.Id;
                }
            }

            IEnumerable<IConnectedBeam> beams;
            if (excludeFromFilter == null)
            {
                beams = context.ConnectionModel.Beams.Values.Where(b => CheckBeamOperationId(operationId, b.OperationId));
            }
            else
            {
                // A beam is dropped when any item in excludeFromFilter has its operation id as
                // ActualId; the comparison uses raw ids.
                beams = context.ConnectionModel.Beams.Values.Where(b => excludeFromFilter.All(i => i.ActualId != b.OperationId) && CheckBeamOperationId(operationId, b.OperationId));
            }

            foreach (var beam in beams)
            {
                // Beams with an R or D cross section list every plate when includeCircle is set;
                // other beams list only what GetPlatesOfBeam keeps, which leaves out plates from
                // the cross section.
                bool isCircleBeam = beam.CrossSection.CrossSectionType == CrossSectionType.R || beam.CrossSection.CrossSectionType == CrossSectionType.D;
                var platesOfBeam = includeCircle && isCircleBeam ? beam.Plates.Values.ToList() : GetPlatesOfBeam(beam);
                // The full plate list is only used to compute BeamPlateIndex, the plate's position
                // among all plates of the beam.
                var plates = beam.Plates.Values.ToList();

                if (!excludeBeams)
                {
                    // The whole-beam entry uses plate position 0xFF, which
                    // ExtractBeamAndPlateOfBeamID decodes as plate -1. Example: beam operation id
                    // 3 gives 3 * 0x100 + 0xFF = 1023.
                    filter.List.Add(new FilterSelectOpCmdProp.Rec()
                    {
                        Id = CreateCompositeID_BeamAndPlateOfBeam(beam.OperationId, 0xFF),
                        Name = beam.Name,
                        EntityType = EntityType.ConnectedBeam
                    });
                }
                else if (!platesOfBeam.Any() & includeNoPlateBeams)
                {
                    // With excludeBeams set, a beam that has no selectable plates can still be
                    // offered through includeNoPlateBeams, but under its raw operation id. For a
                    // small id such as 3 the decoder finds no beam bits and returns beam 3 with
                    // plate -1.
                    filter.List.Add(new FilterSelectOpCmdProp.Rec()
                    {
                        Id = beam.OperationId,
                        Name = beam.Name,
                        EntityType = EntityType.ConnectedBeam
                    });
                }

                // The composite id uses i, the position within platesOfBeam, while BeamPlateIndex
                // is the position in the full plate list. Example: plates [css1, css2, p1] without
                // includeCircle give platesOfBeam [p1], so p1 gets composite position 0 and
                // BeamPlateIndex 2.
                for (int i = 0, ii = platesOfBeam.Count; i < ii; i++)
                {
                    IPlate plate = platesOfBeam[i];
                    int index = plates.IndexOf(plate);
                    filter.List.Add(new FilterSelectOpCmdProp.Rec()
                    {
                        Id = CreateCompositeID_BeamAndPlateOfBeam(beam.OperationId, i),
                        Name = $"{beam.Name} | {ConnectedBeamTools.GetPartTypeNameWithSequence(plate)}",
                        EntityType = EntityType.Plate,
                        BeamPlateIndex = index
                    });
                }
            }

            // The id written back is either an entry's composite id, a None -1 or 0 for an empty
            // list.
            FixActualId(obj, filter);

            ret.SetFiltering<FilterSelectOpCmdProp>(propId, filter);
            data.WriteObject(propId, obj);
            return filter;
        }


        public static FilterSelectOpCmdProp SetFilterForPlateOfBeam<T>(LibItemData data, IConnectionEditorContext context, int operationId,
            ValidateResult ret, T obj, int propId,
            bool includeNone = false, bool includeCircle = true) where T : SelectOpCmdProp, new()
        {
            FilterSelectOpCmdProp filter = FilterSelectOpCmdProp.Default;
            if (includeNone)
            {
                // As in SetFilterForBeamAndPlateOfBeam, None is -1.
                filter.List.Add(new FilterSelectOpCmdProp.Rec() { Id = -1, Name = Resources.NotSpecifiedCaption, EntityType = EntityType.Plate });
            }

            // Here operationId names the beam whose plates are listed; it is not an upper bound
            // and CheckBeamOperationId is not applied.
            var beam = context.ConnectionModel.BeamByOperationId(operationId);

            bool isCircleBeam = beam.CrossSection.CrossSectionType == CrossSectionType.R || beam.CrossSection.CrossSectionType == CrossSectionType.D;
            // includeCircle defaults to true here, so plates of R and D sections are all listed
            // unless the caller turns it off.
            var platesOfBeam = includeCircle & isCircleBeam ? beam.Plates.Values.ToList() : GetPlatesOfBeam(beam);
            var plates = beam.Plates.Values.ToList();

            for (int i = 0, ii = platesOfBeam.Count; i < ii; i++)
            {
                var plate = platesOfBeam[i];
                int index = plates.IndexOf(plate);
                filter.List.Add(new FilterSelectOpCmdProp.Rec()
                {
                    Id = CreateCompositeID_BeamAndPlateOfBeam(beam.OperationId, i),
                    Name = $"{beam.Name} | {ConnectedBeamTools.GetPartTypeNameWithSequence(plate)}",
                    EntityType = EntityType.Plate,
                    BeamPlateIndex = index
                });
            }

            // This inline check differs from FixActualId on an empty list: ActualId keeps its old
            // value instead of becoming 0.
            if (filter.List.Any() && !filter.List.Where(v => v.Id == obj.ActualId).Any())
                obj.ActualId = filter.List[0].Id;

            ret.SetFiltering<FilterSelectOpCmdProp>(propId, filter);
            data.WriteObject(propId, obj);
            return filter;
        }

        public static FilterSelectOpCmdProp SetFilterForParallelPlateOfBeam<T>(LibItemData data, IConnectionEditorContext context, int operationId,
            ValidateResult ret, T obj, int propId,
            Plane3D referencePlane, double parallelCheckPrecision) where T : SelectOpCmdProp, new()
        {
            FilterSelectOpCmdProp filter = FilterSelectOpCmdProp.Default;

            // A zero selection defaults to the first beam's raw id; FixActualId then replaces it
            // unless it equals one of the composite ids listed below.
            if (obj.ActualId == 0)
            {
                obj.ActualId = context.DataWs.Beams.First().Value.Id;
            }

            foreach (IConnectedBeam beam in context.ConnectionModel.Beams.Values.Where(b => CheckBeamOperationId(operationId, b.OperationId)))
            {
                GetPlatesOfBeam(beam);
                var plates = beam.Plates.Values.ToList();
                // Only plates that GetParallelPlates returns for the reference plane's normal,
                // within parallelCheckPrecision, are listed. The composite position i counts
                // within that parallel list, the same index WriteBeamOrParallelPlate and
                // WriteBeamOrParallelPlateSelection store.
                if (ConnectedBeamTools.GetParallelPlates(beam, referencePlane.NormalVector, out var parallelPlates, parallelCheckPrecision))
                {
                    for (int i = 0, ii = parallelPlates.Count; i < ii; i++)
                    {
                        IPlate plate = parallelPlates[i];
                        int index = plates.IndexOf(plate);
                        filter.List.Add(new FilterSelectOpCmdProp.Rec()
                        {
                            Id = CreateCompositeID_BeamAndPlateOfBeam(beam.OperationId, i),
                            Name = $"{beam.Name} | {ConnectedBeamTools.GetPartTypeNameWithSequence(plate)}",
                            EntityType = EntityType.Plate,
                            BeamPlateIndex = index
                        });
                    }
                }
            }

            // An empty list, for example when no plate is parallel, sets ActualId to 0.
            FixActualId(obj, filter);

            ret.SetFiltering<FilterSelectOpCmdProp>(propId, filter);
            data.WriteObject(propId, obj);
            return filter;
        }

        public static void ExtractBeamAndPlateOfBeamID(int id, out int beamID, out int plateIndex)
        {
            // The flag bits are taken off first so they do not disturb the masks, and are put back
            // onto the beam id at the end.
            int filterFlags = (id & 0x70000000);
            int unflaggedid = id - filterFlags;

            int masked = unflaggedid & BeamIdPositionMask;
            int subId = unflaggedid & BeamSubIDPositionMask;

            // No beam bits means the id is a raw operation id, not a composite: it is returned
            // whole, flags included, with plate -1.
            if (masked == 0)
            {
                beamID = id;
                plateIndex = -1;
                return;
            }

            // What remains after removing the beam and sub id bits is the plate position in the
            // low byte.
            int plateIndexTmp = unflaggedid - masked - subId;

            // "|" binds looser than "+" and "*", so the beam id and the restored sub id are summed
            // before the flags are OR-ed in. Example: 770 (0x302) gives beam 0x300 / 0x100 = 3 and
            // plate 2; 1023 gives beam 3 and plate 255, which is above MaxPlateIndex and becomes
            // -1.
            beamID = masked / BeamIdPosition + subId / BeamSubIDPosition * AddedBeamOperationSubId | filterFlags;
            plateIndex = plateIndexTmp > MaxPlateIndex ? -1 : plateIndexTmp;
        }

        public static void ExtractBeamAndPlateOfBeamID_OLD(int id, out int beamID, out int plateIndex)
        {
            int filterFlags = (id & 0x70000000);
            int unflaggedid = id - filterFlags;

            // Same steps as ExtractBeamAndPlateOfBeamID with the _old mask and divisor for the
            // beam part; the sub id mask is shared.
            int masked = unflaggedid & BeamIdPositionMask_old;
            int subId = unflaggedid & BeamSubIDPositionMask;

            if (masked == 0)
            {
                beamID = id;
                plateIndex = -1;
                return;
            }

            int plateIndexTmp = unflaggedid - masked - subId;

            beamID = masked / BeamIdPosition_old + subId / BeamSubIDPosition * AddedBeamOperationSubId | filterFlags;
            // Unlike the current decoder, the plate position is not capped at MaxPlateIndex, so
            // 255 is returned as 255, not -1.
            plateIndex = plateIndexTmp;
        }

        public static int CreateCompositeID_BeamAndPlateOfBeam(int beamOperationID, int plateIndex)
        {
            // A position outside 0..254, such as the -1 that IndexOf returns for a missing plate,
            // becomes 0xFF, the whole-beam marker.
            int l = (plateIndex > MaxPlateIndex || plateIndex < 0) ? 0xFF : plateIndex;
            // The operation id is split into its low 16 bits, its bits 16 to 23 as the sub id, and
            // its flag bits.
            int beamID = (beamOperationID & 0xFFFF);
            int subID = (beamOperationID & 0xFF0000) / AddedBeamOperationSubId;
            int filterFlags = beamOperationID & 0x70000000;

            // Example: beam operation id 0x10000003 with plate 2 gives 3 * 0x100 + 2 + 0x10000000
            // = 0x10000302, which ExtractBeamAndPlateOfBeamID turns back into beam 0x10000003 and
            // plate 2.
            return (beamID * BeamIdPosition) + l + filterFlags + subID * BeamSubIDPosition;
        }

        /// <summary>
        /// Extension overload that can exclude several beams; excludeFromFilter must not be null,
        /// because LINQ Select throws on a null source.
        /// </summary>
        public static FilterSelectOpCmdProp SetFilterForBeam<T>(this LibItemData data, IConnectionEditorContext context, int operationId,
            ValidateResult ret, T obj, int propId,
            bool includeNone, IEnumerable<SelectOpCmdProp> excludeFromFilter) where T : SelectOpCmdProp, new()
        {
            FilterSelectOpCmdProp filter = FilterSelectOpCmdProp.Default;
            if (includeNone)
            {
                filter.List.Add(new FilterSelectOpCmdProp.Rec() { Id = 0, Name = Resources.NotSpecifiedCaption, EntityType = EntityType.ConnectedBeam });
            }
            else
            {
                if (obj.ActualId == 0)
                {
                    obj.ActualId = context.DataWs.Beams.First().Value.Id;
                }
            }

            // The id projection is lazy and is enumerated again for each beam tested below.
            var excludeFromFilterIds = excludeFromFilter.Select(eff => eff.ActualId);
            filter.List.AddRange(context.ConnectionModel.Beams.Values
                .Where(b => (!excludeFromFilterIds.Contains(b.OperationId) && CheckBeamOperationId(operationId, b.OperationId)))
                .Select(b => new FilterSelectOpCmdProp.Rec()
                {
                    Id = b.OperationId,
                    Name = b.Name,
                    EntityType = EntityType.ConnectedBeam
                }));


            // As in the other beam filter, a default or excluded selection that is not listed is
            // replaced by the first entry, or by 0.
            FixActualId(obj, filter);

            ret.SetFiltering<FilterSelectOpCmdProp>(propId, filter);
            data.WriteObject(propId, obj);
            return filter;
        }

        public static int SetFilterForWorkPlane<T>(LibItemData data, IConnectionEditorContext context, int operationId,
            ValidateResult ret, T plane, int propId) where T : SelectOpCmdProp, new()
        {
            var planes = context.ConnectionModel.WorkPlanes.Values;
            // Work planes go through SetFilterForConnectionPart, which lists raw operation ids
            // below operationId.
            return SetFilterForConnectionPart(data, planes, operationId, ret, plane, propId, DataContract.EntityType.WorkPlane);
        }

        public static int SetFilterForConcreteBlock(LibItemData data, IConnectionEditorContext context, int operationId,
            ValidateResult ret, SelectOpCmdProp block, int propId)
        {
            var blocks = context.ConnectionModel.ConcreteBlocks.Values;
            // Concrete blocks use the same generic filter as work planes, with their own entity
            // type.
            return SetFilterForConnectionPart(data, blocks, operationId, ret, block, propId, DataContract.EntityType.ConcreteBlock);
        }

        /// <summary>
        /// Gets the path to the object
        /// </summary>
        /// <param name="context"></param>
        /// <param name="beamOperationId"></param>
        /// <param name="plateOperationId"></param>
        /// <param name="partType"></param>
        /// <returns></returns>
        public static string GetObjectPath(IConnectionEditorContext context, int beamOperationId, int plateOperationId, RequiredPartType partType)
        {
            string path;
            // Beam and Plate build a path from the matching id; GetBeamPath and GetPlatePath turn
            // an id of 0 into the first beam or operation command. Any other RequiredPartType
            // value throws.
            switch (partType)
            {
                case RequiredPartType.Beam:
                    path = GetBeamPath(beamOperationId, context);
                    break;
                case RequiredPartType.Plate:
                    path = GetPlatePath(plateOperationId, context);
                    break;
                case RequiredPartType.None:
                    path = null;
                    break;
                default:
                    throw new System.NotImplementedException();
            }

            return path;
        }

        public static void WriteBeamOrPlateOperationId(LibItemData libData, IConnectionEditorContext context, string path, int beamPropId, int platePropId, int objTypeId)
        {
                // An empty path records only the None type; both id properties keep their stored
                // values.
                if (string.IsNullOrEmpty(path))
                {
                libData.WriteEnum(objTypeId, RequiredPartType.None);
                return;
            }

            RequiredPartType _selectedPartTypeEnum;
            int _beamInPlatePropId;
            int _calculatedOperationId;

            // A path that is not a beam path is treated as a part path.
            if (ConnectionTemplatesTools.IsBeamByOperationArg(path))
            {
                _selectedPartTypeEnum = RequiredPartType.Beam;
                _calculatedOperationId = ConnectionTemplatesTools.ParseBeamOperationId(path);
                _beamInPlatePropId = beamPropId;
            }
            else
            {
                _selectedPartTypeEnum = RequiredPartType.Plate;
                _beamInPlatePropId = platePropId;

                uint operationId;
                uint operationSubId;
                ConnectionTemplatesTools.ParsePartOperationId(path, out operationId, out operationSubId);
                // The plate id is combined with GetIdentifier, the same encoding as the entries of
                // SetFilterForPlate.
                _calculatedOperationId = (int)ConnectionModelTools.GetIdentifier(operationId, operationSubId);
            }
            
            // Only one id property is written: beamPropId for a beam, platePropId for a plate.
            libData.WriteObject(_beamInPlatePropId, new SelectOpCmdProp()
            {
                ActualId = _calculatedOperationId
            });
            libData.WriteEnum(objTypeId, _selectedPartTypeEnum);
        }

        public static IConnectionPart WriteBeamOrPlateOperationId(LibItemData libData, IConnectionEditorContext context, string path, int beamPropId, int beamPlatePropId, int platePropId, int objTypeId)
        {
            if (string.IsNullOrEmpty(path))
            {
                libData.WriteEnum(objTypeId, RequiredPartType.None);
                return null;
            }

            // The plate-of-beam form is tried first. Such a selection is stored with type Beam,
            // the beam id in beamPropId and the plate's position in beamPlatePropId.
            if (ConnectionTemplatesTools.ParsePlateOfBeam(path, out int beamOperationId, out int plateOperationId))
            {
                libData.WriteEnum(objTypeId, RequiredPartType.Beam);
                libData.WriteObject(beamPropId, new SelectOpCmdProp
                {
                    ActualId = beamOperationId,
                });

                var parentBeam = context.ConnectionModel.BeamByOperationId(beamOperationId);
                var plate = parentBeam.GetPlate(plateOperationId);
                // The position counts among GetPlatesOfBeam, without cross-section plates; IndexOf
                // gives -1 if the plate is not among them or was not found.
                int plateInx = GetPlatesOfBeam(parentBeam).IndexOf(plate);

                libData.WriteObject(beamPlatePropId, new SelectOpCmdProp
                {
                    ActualId = plateInx
                });

                return plate;
            }

            // A part path stores type Plate and the combined identifier, and returns the part from
            // the model (null when context is null).
            if (ConnectionTemplatesTools.ParsePartOperationId(path, out uint operationID, out uint operationSubId))
            {
                var op = (int)ConnectionModelTools.GetIdentifier(operationID, operationSubId);
                libData.WriteEnum(objTypeId, RequiredPartType.Plate);
                libData.WriteObject(platePropId, new SelectOpCmdProp()
                {
                    ActualId = op
                });

                return context?.ConnectionModel.PartByOperationId(operationID, operationSubId);
            }

            // A path that matches neither form writes nothing, so the type property keeps its
            // previous value.
            return null;
        }

        public static IConnectionPart WriteBeamOrParallelPlate(LibItemData libData, 
            IConnectionEditorContext context, string path, 
            int beamPropId, int beamPlatePropId, int platePropId, 
            int objTypeId, IPlate mainPlate, double tolerance = 1E-9)
        {
            if (string.IsNullOrEmpty(path))
            {
                libData.WriteEnum(objTypeId, RequiredPartType.None);
                return null;
            }

            if (ConnectionTemplatesTools.ParsePlateOfBeam(path, out int beamOperationId, out int plateOperationId))
            {
                libData.WriteEnum(objTypeId, RequiredPartType.Beam);
                libData.WriteObject(beamPropId, new SelectOpCmdProp
                {
                    ActualId = beamOperationId,
                });

                var parentBeam = context.ConnectionModel.BeamByOperationId(beamOperationId);
                var plate = parentBeam.GetPlate(plateOperationId);
                // -1 is stored when GetParallelPlates finds nothing or the plate is not among the
                // plates parallel to mainPlate's centre plane.
                int plateInx = -1;
                if (ConnectedBeamTools.GetParallelPlates(
                    parentBeam, mainPlate.CenterPlane.NormalVector, out var parallelPlates, tolerance))
                {
                    // This position among parallel plates matches the composite position used by
                    // SetFilterForParallelPlateOfBeam.
                    plateInx = parallelPlates.IndexOf(plate);
                }
                
                libData.WriteObject(beamPlatePropId, new SelectOpCmdProp
                {
                    ActualId = plateInx
                });

                return plate;
            }

            if (ConnectionTemplatesTools.ParsePartOperationId(path, out uint operationID, out uint operationSubId))
            {
                var op = (int)ConnectionModelTools.GetIdentifier(operationID, operationSubId);
                libData.WriteEnum(objTypeId, RequiredPartType.Plate);
                libData.WriteObject(platePropId, new SelectOpCmdProp()
                {
                    ActualId = op
                });

                return context?.ConnectionModel.PartByOperationId(operationID, operationSubId);
            }

            return null;
        }

        public static void WriteBeamOrPlateSelection(LibItemData libData, IConnectionEditorContext context, string path, int selectedEntityId, SelectOpCmdWithFilterSwitchProp prop)
        {
            // The caller's prop is changed in place and written; an empty path writes it
            // unchanged.
            if (string.IsNullOrEmpty(path))
            {
                libData.WriteObject(selectedEntityId, prop);
                return;
            }

            // Beam paths store the raw beam operation id; all other paths store the GetIdentifier
            // value of the parsed part.
            if (ConnectionTemplatesTools.IsBeamByOperationArg(path))
            {
                prop.PartType = RequiredPartType.Beam;
                prop.ActualId = ConnectionTemplatesTools.ParseBeamOperationId(path);
            }
            else
            {
                ConnectionTemplatesTools.ParsePartOperationId(path, out uint operationId, out uint operationSubId);
                prop.ActualId = (int)ConnectionModelTools.GetIdentifier(operationId, operationSubId);
                prop.PartType = RequiredPartType.Plate;
            }
            
            libData.WriteObject(selectedEntityId, prop);
        }

        public static void WriteBeamOrPlateOfBeamSelection(LibItemData libData, IConnectionEditorContext context, string path, int selectedEntityId, SelectOpCmdWithFilterSwitchProp prop)
        {
            if (string.IsNullOrEmpty(path))
            {
                libData.WriteObject(selectedEntityId, prop);
                return;
            }

            if (ConnectionTemplatesTools.ParsePlateOfBeam(path, out int beamOperationId, out int plateOperationId))
            {
                var beam = context.ConnectionModel.BeamByOperationId(beamOperationId);
                // The plate is looked up with GetIndexPlate, where the sibling methods use
                // GetPlate.
                var plate = beam.GetIndexPlate(plateOperationId);
                // Beams with R or D sections count all their plates, as
                // SetFilterForBeamAndPlateOfBeam does with includeCircle set, so the stored
                // composite matches an entry of that list.
                var platesOfBeam = beam.CrossSection.CrossSectionType == CrossSectionType.R || beam.CrossSection.CrossSectionType == CrossSectionType.D ? beam.Plates.Values.ToList() : GetPlatesOfBeam(beam);
                int platePos = platesOfBeam.IndexOf(plate);

                prop.PartType = RequiredPartType.Beam;
                // A plate that is not found gives position -1, which encodes as 0xFF and so equals
                // the whole-beam entry's id.
                prop.ActualId = CreateCompositeID_BeamAndPlateOfBeam(beamOperationId, platePos);
            }
            else if (ConnectionTemplatesTools.IsBeamByOperationArg(path))
            {
                prop.PartType = RequiredPartType.Beam;
                // A plain beam path is stored as the whole-beam composite: beam 3 gives 1023, the
                // same id that SetFilterForBeamAndPlateOfBeam gives its beam entry.
                prop.ActualId = CreateCompositeID_BeamAndPlateOfBeam(ConnectionTemplatesTools.ParseBeamOperationId(path), -1);
            }
            else
            {
                // Plate paths keep the raw GetIdentifier value, as in the plate entries of
                // SetFilterForPlate.
                ConnectionTemplatesTools.ParsePartOperationId(path, out uint operationId, out uint operationSubId);
                prop.ActualId = (int)ConnectionModelTools.GetIdentifier(operationId, operationSubId);
                prop.PartType = RequiredPartType.Plate;
            }

            libData.WriteObject(selectedEntityId, prop);
        }

        public static IConnectionPart WritePlateOrBeamPlateSelection(LibItemData libData, IConnectionEditorContext context, string path, int selectedEntityId, SelectOpCmdWithFilterSwitchProp prop)
        {
            // An empty path clears the selection to None before writing.
            if (string.IsNullOrEmpty(path))
            {
                prop.PartType = RequiredPartType.None;
                libData.WriteObject(selectedEntityId, prop);
                return null;
            }

            if (ConnectionTemplatesTools.ParsePlateOfBeam(path, out int beamOperationId, out int plateOperationId))
            {
                libData.WriteObject(selectedEntityId, prop);

                var beam = context.ConnectionModel.BeamByOperationId(beamOperationId);
                var plate = beam.GetPlate(plateOperationId);
                // Circle-aware position as in WriteBeamOrPlateOfBeamSelection; the composite id
                // returned to the filter lists is set on prop and written.
                var platesOfBeam = beam.CrossSection.CrossSectionType == CrossSectionType.R || beam.CrossSection.CrossSectionType == CrossSectionType.D ? beam.Plates.Values.ToList() : GetPlatesOfBeam(beam);
                int platePos = platesOfBeam.IndexOf(plate);
                prop.PartType = RequiredPartType.Beam;
                prop.ActualId = CreateCompositeID_BeamAndPlateOfBeam(beamOperationId, platePos);

                libData.WriteObject(selectedEntityId, prop);
                return plate;
            }

            // A part path stores type Plate and the combined identifier and returns the part from
            // the model.
            if (ConnectionTemplatesTools.ParsePartOperationId(path, out uint operationId, out uint operationSubId))
            {
                var op = (int)ConnectionModelTools.GetIdentifier(operationId, operationSubId);
                prop.PartType = RequiredPartType.Plate;
                prop.ActualId = op;
                libData.WriteObject(selectedEntityId, prop);
                return context?.ConnectionModel.PartByOperationId(operationId, operationSubId);
            }

            // A path of neither form writes nothing and returns null.
            return null;
        }

        public static IConnectionPart WritePlateOfBeamSelection(LibItemData libData, IConnectionEditorContext context, string path, int selectedEntityId, SelectOpCmdWithFilterSwitchProp prop)
        {
            if (string.IsNullOrEmpty(path))
            {
                prop.PartType = RequiredPartType.None;
                libData.WriteObject(selectedEntityId, prop);
                return null;
            }

            // Only the plate-of-beam form is accepted; any other non-empty path writes nothing and
            // returns null.
            if (ConnectionTemplatesTools.ParsePlateOfBeam(path, out int beamOperationId, out int plateOperationId))
            {
                libData.WriteObject(selectedEntityId, prop);

                var beam = context.ConnectionModel.BeamByOperationId(beamOperationId);
                var plate = beam.GetPlate(plateOperationId);
                // The position counts only among GetPlatesOfBeam, which matches
                // SetFilterForPlateOfBeam when includeCircle is false.
                var platesOfBeam = GetPlatesOfBeam(beam);
                int platePos = platesOfBeam.IndexOf(plate);
                prop.PartType = RequiredPartType.Beam;
                prop.ActualId = CreateCompositeID_BeamAndPlateOfBeam(beamOperationId, platePos);

                libData.WriteObject(selectedEntityId, prop);
                return plate;
            }

            return null;
        }

        public static IConnectionPart WriteBeamOrParallelPlateSelection(LibItemData libData, 
            IConnectionEditorContext context, string path, 
            int selectedEntityId, SelectOpCmdWithFilterSwitchProp prop, 
            IPlate mainPlate, double tolerance = 1E-9)
        {
            if (string.IsNullOrEmpty(path))
            {
                prop.PartType = RequiredPartType.None;
                libData.WriteObject(selectedEntityId, prop);
                return null;
            }

            if (ConnectionTemplatesTools.ParsePlateOfBeam(path, out int beamOperationId, out int plateOperationId))
            {
                var beam = context.ConnectionModel.BeamByOperationId(beamOperationId);
                var plate = beam.GetPlate(plateOperationId);
                // -1 when no plates are parallel to mainPlate or the plate is not among them; the
                // composite then carries 0xFF, the whole-beam marker.
                int plateInx = -1;
                if (ConnectedBeamTools.GetParallelPlates(
                    beam, mainPlate.CenterPlane.NormalVector, out var parallelPlates, tolerance))
                {
                    plateInx = parallelPlates.IndexOf(plate);
                }

                prop.PartType = RequiredPartType.Beam;
                // The stored position counts among parallel plates, as in
                // SetFilterForParallelPlateOfBeam.
                prop.ActualId = CreateCompositeID_BeamAndPlateOfBeam(beamOperationId, plateInx);

                libData.WriteObject(selectedEntityId, prop);
                return plate;
            }

            if (ConnectionTemplatesTools.ParsePartOperationId(path, out uint operationId, out uint operationSubId))
            {
                // Plate paths store type Plate and the GetIdentifier value, and return the part
                // from the model.
                var op = (int)ConnectionModelTools.GetIdentifier(operationId, operationSubId);
                prop.PartType = RequiredPartType.Plate;
                prop.ActualId = op;
                libData.WriteObject(selectedEntityId, prop);
                return context?.ConnectionModel.PartByOperationId(operationId, operationSubId);
            }

            return null;
        }

        /// <summary>
        /// Gets the beam path
        /// </summary>
        /// <param name="ids">Operation ids</param>
        /// <param name="context"></param>
        /// <returns></returns>
        public static string GetBeamsPath(IEnumerable<int> ids, IConnectionEditorContext context)
        {
            var sb = new System.Text.StringBuilder();
            int pos = 0;
            // Duplicates are removed and ids below 1 are skipped. Example: [3, 3, 0, 5] gives
            // "BeamByOperationId(3),BeamByOperationId(5)".
            foreach (var id in ids.Distinct())
            {
                if (id >= 1)
                {
                    if (pos > 0)
                    {
                        sb.Append(",");
                    }
                    sb.AppendFormat("BeamByOperationId({0})", id);
                    pos++;
                }
            }

            // No usable id gives null rather than an empty string.
            if (pos < 1)
            {
                return null;
            }

            return sb.ToString();
        }

        /// <summary>
        /// Gets the beam path
        /// </summary>
        /// <param name="id">Operation id</param>
        /// <param name="context"></param>
        /// <returns></returns>
        public static string GetBeamPath(int id, IConnectionEditorContext context)
        {
            // Zero falls back to the first beam in DataWs, or to null when there are none; other
            // ids, negative ones too, are written unchanged.
            if (id == 0)
            {
                if (!context.DataWs.Beams.Any())
                    return null;

                id = context.DataWs.Beams.First().Value.Id;
            }
            return $"BeamByOperationId({id})";
        }

        /// <summary>
        /// Gets the beam path
        /// </summary>
        /// <param name="id">Operation id</param>
        /// <param name="context"></param>
        /// <returns></returns>
        public static string GetBeamPathOrNull(this int id, IConnectionEditorContext context)
        {
            if (id == 0)
            {
                // Unlike GetBeamPath, zero is not replaced by a default beam.
                return null;
            }
            return $"BeamByOperationId({id})";
        }

        /// <summary>
        /// Gets the plate path
        /// </summary>
        /// <param name="operationId"></param>
        /// <param name="context"></param>
        /// <returns></returns>
        public static string GetPlatePath(this int operationId, IConnectionEditorContext context)
        {
            if (operationId == 0)
            {
                // Zero falls back to the first entry of DataWs.OpCommands; First throws when that
                // collection is empty.
                operationId = context.DataWs.OpCommands.First().Value.Id;
            }
            return $"PartByOperationId({operationId})";
        }

        /// <summary>
        /// Gets the plate path
        /// </summary>
        /// <param name="operationId"></param>
        /// <returns></returns>
        public static string GetPlatePathOrNull(int operationId)
        {
            // Zero gives null instead of a default operation.
            if (operationId == 0)
                return null;

            return $"PartByOperationId({operationId})";
        }

        /// <summary>
        /// Gets the plate path
        /// </summary>
        /// <param name="beamOperationId">The beam operation id.</param>
        /// <param name="plateId"></param>
        /// <param name="context"></param>
        /// <returns></returns>
        public static string GetPlateOfBeamPath(int beamOperationId, int plateId, IConnectionEditorContext context)
        {
            // The plate is addressed by its plate id through GetPlate.
            return $"BeamByOperationId({beamOperationId}).GetPlate({plateId})";
        }

        /// <summary>
        /// Gets the plate path
        /// </summary>
        /// <param name="beamOperationId">The beam operation id.</param>
        /// <param name="plateInx"></param>
        /// <param name="context"></param>
        /// <returns></returns>
        public static string GetPlateOfBeamByInxPath(int beamOperationId, int plateInx, IConnectionEditorContext context)
        {
            // The plate is addressed through GetIndexPlate, the call
            // WriteBeamOrPlateOfBeamSelection uses when it reads such paths.
            return $"BeamByOperationId({beamOperationId}).GetIndexPlate({plateInx})";
        }

        /// <summary>
        /// Gets the work plane path
        /// </summary>
        /// <param name="operationId"></param>
        /// <param name="context"></param>
        /// <returns></returns>
        public static string GetWorkPlanePath(int operationId, IConnectionEditorContext context)
        {
            if (operationId == 0)
            {
                // Zero gives an empty string here, not null; callers that test with
                // string.IsNullOrEmpty treat both alike.
                return string.Empty;
            }
            return $"WorkPlaneByOperationId({operationId})";
        }

        /// <summary>
        /// Gets the concrete block path
        /// </summary>
        /// <param name="operationId"></param>
        /// <param name="context"></param>
        /// <returns></returns>
        public static string GetConcreteBlockPath(int operationId, IConnectionEditorContext context)
        {
            if (operationId == 0)
            {
                // Zero gives an empty string, as for work planes.
                return string.Empty;
            }
            return $"ConcreteBlockByOperationId({operationId})";
        }

        /// <summary>
        /// Returns a new list on each call, in the order of Plates.Values, without any plate whose
        /// PartType has a bit of PartType.PlateFromCssMask. The composite plate positions in this
        /// file count within this list.
        /// </summary>
        public static List<IPlate> GetPlatesOfBeam(IConnectedBeam selectedMember)
        {
            // filter plates from crossSection
            return selectedMember.Plates.Values.Where(p => ((int)p.PartType & (int)PartType.PlateFromCssMask) == 0).ToList();
        }

        /// <summary>
        /// Gets the string representation of double precision floats separated by space
        /// </summary>
        /// <param name="doubles"></param>
        /// <param name="scale"></param>
        /// <param name="format"></param>
        /// <returns></returns>
        public static string DoublesToString(IEnumerable<double> doubles, double scale = 1, string format = "F3")
        {
            // Each value is multiplied by scale and formatted with the invariant culture. Example:
            // [0.1, 0.25] with scale 1000 gives "100.000 250.000".
            return string.Join(" ", doubles.Select(v => (scale * v).ToString(format, System.Globalization.CultureInfo.InvariantCulture)));
        }

        /// <summary>
        /// Gets list of double values presented as space separated string
        /// </summary>
        /// <param name="values"></param>
        /// <param name="scale"></param>
        /// <returns></returns>
        public static List<double> EvaluateListOfDoubles(string values, double scale)
        {
            if (string.IsNullOrEmpty(values))
            {
                // Null or empty input gives null; input of only spaces gives an empty list.
                return null;
            }

            // Only spaces separate values; runs of spaces produce no empty items.
            var stringVals = values.Split(new char[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries);
            var PPoints = new List<double>(stringVals.Length);
            foreach (var p in stringVals)
            {
                // Items that fail to parse are skipped silently, so the result can be shorter than
                // the number of items. Example: "100 x 250" with scale 0.001 gives [0.1, 0.25].
                if (double.TryParse(p, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out double v))
                {
                    PPoints.Add(v * scale);
                }
            }

            return PPoints;
        }

        /// <summary>
        /// Gets list of integer values presented as space separated string, comma
        /// </summary>
        /// <param name="values"></param>
        /// <returns></returns>
        public static List<int> EvaluateListOfIntegers(string values)
        {
            if (string.IsNullOrEmpty(values))
            {
                // Null or empty input gives null, not an empty list.
                return null;
            }

            // Commas and spaces both separate values. Example: "1, 2 3" gives [1, 2, 3].
            var stringVals = values.Split(charSeparators, System.StringSplitOptions.RemoveEmptyEntries);
            var bolts = new List<int>(stringVals.Length);
            foreach (var p in stringVals)
            {
                // Items that fail to parse are skipped.
                if (int.TryParse(p, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out int v))
                {
                    bolts.Add(v);
                }
            }

            return bolts;
        }
        /// <summary>
        /// Shared separator array for EvaluateListOfIntegers, created once.
        /// </summary>
        private static readonly char[] charSeparators = new char[] { ',', ' ' };

        public static CssOpCmdProp ParseCssId(string cssName, ConnectionDataContract context)
        {
            int id = 0;
            CssOpCmdPropFilter filter = CssOpCmdPropFilter.Nothing;

            if (!string.IsNullOrEmpty(cssName))
            {
                // A "#" prefix means a numeric cross-section id; int.Parse throws when the rest is
                // not a number.
                if (cssName[0] == '#')
                {
                    id = int.Parse(cssName.Substring(1));
                }

                // A name without "#", or "#0", falls back to the first cross section's key when
                // context is given; First throws if there are none. A null or empty name stays at
                // 0.
                if (context != null && id == 0)
                {
                    // first CSS
                    id = context.CrossSections.First().Key;
                }
            }

            // Filter is always Nothing.
            CssOpCmdProp css = new CssOpCmdProp()
            {
                CssId = id,
                Filter = filter
            };
            return css;
        }

        public static MaterialMprlData ParseMaterial(string material, ConnectionDataContract connectionData)
        {
            // A null, empty or whitespace-only name gives null.
            if (string.IsNullOrWhiteSpace(material))
                return null;

            MaterialMprlData mprlData = null;
            // "#n" looks the material up by id and gives null when the id is unknown.
            if (material[0] == '#')
            {
                int materialId = 0;
                materialId = int.Parse(material.Substring(1));

                if (connectionData.Materials.TryGetValue(materialId, out var materialData))
                {
                    mprlData = materialData.IdMprl;
                }
            }
            else
            {
                // Other text is matched against each material's ReadName(); the first match wins.
                MaterialData boltMaterial = connectionData.Materials.Values.FirstOrDefault(x => x.ReadName() == material);
                if (boltMaterial != null)
                {
                    mprlData = boltMaterial.IdMprl;
                }
                else
                {
                    // An unknown name still yields data that carries only the name.
                    mprlData = new MaterialMprlData()
                    {
                        Name = material
                    };
                }
            }

            return mprlData;
        }

        /// <summary>
        /// Sets every field of the enum T as SetVisibilityForAll does, but the one given: that one
        /// keeps no entry, so it stays shown.
        /// </summary>
        public static void SetVisibilityForAll<T>(bool? unvisibility, System.Collections.Generic.Dictionary<int, bool?> unVisibility, T except) where T : struct
        {
            // The except value is removed without shiftId, because the call above uses the default
            // shift 0.
            SetVisibilityForAll<T>(unvisibility, unVisibility);
            unVisibility.Remove(System.Convert.ToInt32(except));
        }

        public static void SetVisibilityForAll<T>(bool? unvisibility, System.Collections.Generic.Dictionary<int, bool?> unVisibility, int shiftId = 0)
        {
            // Each enum value is unboxed to int, so T must be an enum with an int underlying type.
            // Entries are added or overwritten; with shiftId 100 and values 0, 1 and 2 the keys
            // 100, 101 and 102 get the same value, null included.
            foreach (int id in System.Enum.GetValues(typeof(T)))
            {
                unVisibility[id + shiftId] = unvisibility;
            }
        }

        public static void SetVisibilityFor<T>(IEnumerable<T> values, bool? unvisibility, System.Collections.Generic.Dictionary<int, bool?> unVisibility)
        {
            // Each value is cast to int the same way, overwriting any entry already there.
            foreach (int id in values.Cast<int>())
            {
                unVisibility[id] = unvisibility;
            }
        }

        public static void SetVisibilityFor(int key, bool? unvisibility, System.Collections.Generic.Dictionary<int, bool?> unVisibility)
        {
            // Adds the key or overwrites it, the same result as an indexer assignment.
            if (unVisibility.ContainsKey(key))
            {
                unVisibility[key] = unvisibility;
            }
            else
            {
                unVisibility.Add(key, unvisibility);
            }
        }

        public static void WeldToCM(this WeldDataCmdProp weldProp, WeldData weld, CodeType desingCode)
        {
            // The weld type is a plain cast between the two enums, so their numeric values must
            // match.
            weld.WeldType = (WeldTypeCode)weldProp.WeldType;
            weld.Size = weldProp.Size;
            // The material name comes from GetWeldMaterialName, in one of the forms ParseMaterial
            // can read: "#id" or a plain name.
            weld.WeldMaterialName = GetWeldMaterialName(weldProp, desingCode);
        }


        public static string GetWeldMaterialName(WeldDataCmdProp weldData, CodeType designCode)
        {
            // first set default material
            string materialName = weldData.Material == null ? CodeDependentData.GetDefaultWeldMaterial(designCode) : $"#{weldData.Material.Id}";

            // we cannot currently ensure right behaviour of TryParseMaterial, however we can use this in attempt to give consistent end-user experience.
            if (weldData.Material != null && weldData.Material.Id < 1)
            {
                // For a material without a positive id the plain MprlName is used; ParseMaterial
                // then resolves it by name instead of by "#id".
                materialName = weldData.Material.MprlName;
            }
            return materialName;
        }

        /// <summary>
        /// Is contour made from operation before "currentOperationId" command.
        /// </summary>
        /// <param name="currentOperationId"></param>
        /// <param name="testedPartOperationId"></param>
        /// <returns></returns>
        public static bool CheckBeamOperationId(int currentOperationId, int testedPartOperationId)
        {
            // Zero means no limit, so every beam passes.
            if (currentOperationId == 0)
            {
                return true;
            }
            else
            {
                const int OPERATION_FLAG_MASK = 0x70000000;
                // A beam without flag bits always passes; a flagged beam passes only if its low 16
                // bits are below currentOperationId. Example: with current 5, 0x10000003 passes
                // and 0x10000007 does not.
                bool res = (testedPartOperationId & OPERATION_FLAG_MASK) <= 0 || currentOperationId > (testedPartOperationId & 0xFFFF);

                return res;
            }
        }

        public static IEnumerable<SelectOpCmdProp> GetAddedMembers(IConnectionEditorContext context)
        {
            // Members with any flag bit set are returned as selections carrying their raw
            // operation id, ready to be passed as excludeFromFilter.
            return context.ConnectionModel.Beams.Values.Where(b => (b.OperationId & 0x70000000) > 0).Select(b => new SelectOpCmdProp { ActualId = b.OperationId });
        }

        public static string IsOffsetValid(string str)
        {
            try
            {
                // Returns null when the offset parses and has no negative side, otherwise a
                // message.
                Offset offset = DataHelper.ParseToOffset(str, 1, null);
                if (offset.Bottom < 0 || offset.Left < 0 || offset.Right < 0 || offset.Top < 0)
                {
                    return string.Format(Resources.GreaterOrEqualZero, Resources.Cmd_BasePlate_FoundBlockOffset);
                }
            }
            catch
            {
                // Any exception during parsing produces the format message instead of propagating.
                return Resources.InvalidStringFormat;
            }

            return null;
        }

        private static int SetFilterForConnectionPart<T, U>(LibItemData data, IEnumerable<T> availableParts, int operationId,
            ValidateResult ret, U part, int propId, DataContract.EntityType entityType) where T : IConnectionPart where U : SelectOpCmdProp, new()
        {
            // A zero selection defaults to the first available part. The default can still be
            // dropped by the operationId filter below, in which case FixActualId replaces it.
            if (part.ActualId == 0)
            {
                var first = availableParts.FirstOrDefault();
                if (first != null)
                {
                    part.ActualId = first.OperationId;
                }
            }

            var filter = FilterSelectOpCmdProp.Default;
            // Below 1 means no limit, as in SetFilterForPlate; entries here carry raw operation
            // ids.
            if (operationId < 1)
            {
                operationId = int.MaxValue;
            }
            filter.List.AddRange(availableParts.Where(pp => pp.OperationId < operationId)
                .Select(p => new FilterSelectOpCmdProp.Rec()
                {
                    Id = p.OperationId,
                    Name = p.Name,
                    EntityType = entityType
                }));

            FixActualId(part, filter);

            ret.SetFiltering<FilterSelectOpCmdProp>(propId, filter);
            data.WriteObject(propId, part);
            // Returns the corrected id that was written.
            return part.ActualId;
        }

        private static void FixActualId<U>(U part, FilterSelectOpCmdProp filter) where U : SelectOpCmdProp, new()
        {
            // A selection that is not listed becomes the first entry, and an empty list gives 0.
            // Example: ActualId 7 with entries 3 and 5 becomes 3.
            if (filter.List.Count > 0)
            {
                if (!filter.List.Where(v => v.Id == part.ActualId).Any())
                    part.ActualId = filter.List[0].Id;
            }
            else
                part.ActualId = 0;
        }
    }
}
