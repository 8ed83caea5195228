/*
 * Creates model items (plates, welds, concrete blocks, anchors and bolts, and supported areas) and
 * keeps each one in a dictionary keyed by an internal OCSId. Each create method builds the object,
 * copies the caller's id into Id, takes the next value from a counter for that kind into OCSId,
 * and adds the item under that key. Counters start at zero and are pre-incremented, so the first
 * item of each kind gets OCSId 1. Anchors and bolts share one counter and the Fasteners
 * dictionary, and all three weld kinds share the weld counter, so OCSIds stay distinct within each
 * dictionary.
 */
using System.Collections.Generic;
namespace SyneLin.Connections.Model
{
    public class ModeltemsRepository : IModelItemsRepository
    {
        public ModeltemsRepository()
        {
            // The private setters keep these dictionary instances fixed for the repository's
            // lifetime, but callers can still add or remove entries through IDictionary, and such
            // entries bypass the counters.
            Plates = new Dictionary<int, IPlate>();
            Fasteners = new Dictionary<int, IConnector>();
            Welds = new Dictionary<int, IWeld>();
            ConcreteBlocks = new Dictionary<int, IConcreteBlock>();
            SupportedAreas = new Dictionary<int, ISupportedArea>();
        }

        public IDictionary<int, IConnector> Fasteners { get; private set; }

        public IDictionary<int, IPlate> Plates { get; private set; }

        public IDictionary<int, IWeld> Welds { get; private set; }

        public IDictionary<int, IConcreteBlock> ConcreteBlocks { get; private set; }

        //private members
        private int _lastPlateId = 0;

        private int _lastWeldId = 0;

        private int _lastConcreteBlockId = 0;

        /// <summary>
        /// This counter numbers every connector, anchors as well as bolts.
        /// </summary>
        private int _lastBoltId = 0;

        private int _lastSupAreaId = 0;

        //public members

        public int LastUniquePlateId => _lastPlateId;

        /// <summary>
        /// Like LastUniquePlateId, these read the most recently issued value without advancing the
        /// counter, and 0 means none has been issued yet.
        /// </summary>
        public int LastUniqueWeldId => _lastWeldId;

        public int LastConcreteBlockId => _lastConcreteBlockId;

        public int LastUniqueConnectorId => _lastBoltId;


        /// <summary>
        /// Gets id for the new Plate
        /// </summary>
        /// <returns>Unique plate id</returns>
        public int GetUniquePlateId()
        {
            // Pre-increment returns the new value: with _lastPlateId at 2 this stores and returns
            // 3, and each call uses up an id even if the caller never registers an item with it.
            return ++_lastPlateId;
        }

        /// <summary>
        /// Gets id for the new Weld
        /// </summary>
        /// <returns>Unique weld id</returns>
        public int GetUniqueWeldId()
        {
            return ++_lastWeldId;
        }

        /// <returns>Unique id for the new connector</returns>
        public int GetUniqueConnectorId()
        {
            return ++_lastBoltId;
        }

        /// <summary>
        /// Gets id for the new ConcreteBlock
        /// </summary>
        /// <returns>Unique concrete block id</returns>
        public int GetUniqueConcreteBlockId()
        {
            return ++_lastConcreteBlockId;
        }

        public int GetLastUniqueSupportedAreaId()
        {
            // Despite the Last in its name, this advances the supported-area counter and returns
            // the new value, like the other Get methods.
            return ++_lastSupAreaId;
        }

        public IDictionary<int, ISupportedArea> SupportedAreas { get; private set; }

        /// <summary>
        /// Creates a new plate
        /// </summary>
        public IPlate CreatePlate(int pltId)
        {
            Plate pl = new Plate();

            pl.Id = pltId;
            // OCSId must be assigned before Add because it is the key, while pltId goes only into
            // Id and may repeat across plates without conflict.
            pl.OCSId = GetUniquePlateId();
            Plate res;
            res = pl;
            Plates.Add(res.OCSId, res);
            return res;
        }

        /// <summary>
        /// Creates a new plate as a copy of the source plate
        /// </summary>
        public IPlate CreatePlate(int pltId, IPlate source)
        {
            // Whatever Plate(source) copies, Id and OCSId are set afterwards, so the copy is
            // stored under a fresh key rather than the source's.
            Plate pl = new Plate(source);

            pl.Id = pltId;
            pl.OCSId = GetUniquePlateId();
            Plate res;
            res = pl;
            Plates.Add(res.OCSId, res);
            return res;
        }

        /// <summary>
        /// Creates a Weld from two IWeldable input. A weldable can be fox example a Plate.
        /// </summary>
        /// <param name="part1">Weldable part1</param>
        /// <param name="part2">Weldable part2</param>
        /// <returns>A brand new weld instance.</returns>
        public IWeld CreateWeld(int weldId, IWeldable part1, IWeldable part2)
        {
            Weld weld =new Weld(part1, part2);
            weld.Id = weldId;
            weld.OCSId = GetUniqueWeldId();
            Weld res = weld;
            Welds.Add(res.OCSId, res);
            return res;
        }

        public IWeld CreateAdaptedWeld(int weldId, WeldUpdateParam newWeldParam)
        {
            // Weld.Create builds the weld from the update parameters and returns an IWeld, so
            // numbering and registration go through the interface.
            IWeld weld = Weld.Create(newWeldParam);
            weld.Id = weldId;
            weld.OCSId = GetUniqueWeldId();
            Welds.Add(weld.OCSId, weld);
            return weld;
        }

        public IWeld CreateIntermittedWeld(int weldId, IWeldable part1, IWeldable part2)
        {
            // The intermittent weld is stored in Welds with ordinary welds and numbered from the
            // same counter.
            IntermittentWeld weld = new IntermittentWeld(part1, part2);
            weld.Id = weldId;
            weld.OCSId = GetUniqueWeldId();
            Welds.Add(weld.OCSId, weld);
            return weld;
        }

        public IConcreteBlock ConcreteBlock(int blockId, int operationId)
        {
            ConcreteBlock block = new ConcreteBlock();
            block.Id = blockId;
            block.OCSId = GetUniqueConcreteBlockId();
            // OperationId is recorded only for concrete blocks and plays no part in the key.
            block.OperationId = operationId;

            ConcreteBlocks.Add(block.OCSId, block);
            return block;
        }

        public IAnchor CreateAnchor(int id, IConnectorProperties connectorProperties, double x, double y)
        {
            Anchor connector = new Anchor(connectorProperties, x, y);
            connector.Id = id;
            // Anchors draw from the counter shared with bolts, so an anchor and a bolt never
            // receive the same OCSId in Fasteners.
            connector.OCSId = GetUniqueConnectorId();
            Fasteners.Add(connector.OCSId, connector);
            return connector;
        }

        public IAnchor CreateAnchor(int id, IConnectorProperties connectorProperties, IConnectorGridLine line1, IConnectorGridLine line2)
        {
            // In this overload the position comes from two grid lines instead of x and y, and
            // numbering and storage match the coordinate overload.
            Anchor connector = new Anchor(connectorProperties, line1, line2);
            connector.Id = id;
            connector.OCSId = GetUniqueConnectorId();
            Fasteners.Add(connector.OCSId, connector);
            return connector;
        }

        
        public IBolt CreateBolt(int id, IConnectorProperties connectorProperties, double x, double y)
        {
            Bolt connector = new Bolt(connectorProperties, x, y);
            connector.Id = id;
            connector.OCSId = GetUniqueConnectorId();
            Fasteners.Add(connector.OCSId, connector);
            return connector;
        }

        public IBolt CreateBolt(int id, IConnectorProperties connectorProperties, IConnectorGridLine line1, IConnectorGridLine line2)
        {
            // The grid-line bolt is numbered and stored exactly like the coordinate bolt above.
            Bolt connector = new Bolt(connectorProperties, line1, line2);
            connector.Id = id;
            connector.OCSId = GetUniqueConnectorId();
            Fasteners.Add(connector.OCSId, connector);
            return connector;
        }

        public ISupportedArea CreateSupportedArea(int supId)
        {
            SupportedArea res = new SupportedArea();
            res.Id = supId;
            // The supported area gets its key from the counter method, so calling it elsewhere
            // skips a value here.
            res.OCSId = GetLastUniqueSupportedAreaId();
            SupportedAreas.Add(res.OCSId, res);
            return res;
        }
    }
}
