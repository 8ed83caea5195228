using System.Collections.Generic;

namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
    /// <summary>
    /// One numbering of the FE model's items of one kind, as StructuralAnalysisDispatchDRD keeps six of
    /// them (materials, bar diagrams, supports and properties, bond elements, cords, constraints): it
    /// gives the next free id and registers an item under its id, one item an id. The dispatcher's
    /// pieces name these two calls several ways; each other name is an alias of one of them.
    /// </summary>
    public class CalculationTracer
    {
        private readonly Dictionary<int, object> items = new Dictionary<int, object>();

        private int lastId;

        /// <summary>
        /// The next id after the last one given that no registered item holds: the first is 1.
        /// </summary>
        public int GetNextId()
        {
            do
            {
                lastId++;
            }
            while (items.ContainsKey(lastId));
            return lastId;
        }

        public int NextId() => GetNextId();

        public int NextNumber() => GetNextId();

        public int GetNewId() => GetNextId();

        public int GetNextElementId() => GetNextId();

        public int GetNewElementId() => GetNextId();

        /// <summary>
        /// Registers the item under the id; false (and nothing registered) where the id already
        /// holds an item.
        /// </summary>
        public bool Register(object item, int id)
        {
            if (items.ContainsKey(id))
            {
                return false;
            }
            items.Add(id, item);
            return true;
        }

        public bool RegisterId(object item, int id) => Register(item, id);

        public bool RegisterElement(object item, int id) => Register(item, id);

        public bool AddElement(object item, int id) => Register(item, id);

        public bool Add(object item, int id) => Register(item, id);

        public bool TryAdd(object item, int id) => Register(item, id);

        public bool TryRegister(object item, int id) => Register(item, id);

        public bool Trace(object item, int id) => Register(item, id);

        public bool TraceBond(object item, int id) => Register(item, id);

        public bool RegisterCord(object item, int id) => Register(item, id);

        public bool AddSteelMaterialIntoAnalysisModel(object item, int id) => Register(item, id);

    }
}
