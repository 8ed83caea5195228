// Stand-in for Tekla Structures' material and rebar catalogs (host API, not served): items inserted into the
// stand-in catalog, found by name or listed through the catalog handler.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Tekla.Structures.Catalogs
{
    public class MaterialItem
    {
        internal static readonly List<MaterialItem> Catalog = new List<MaterialItem>();

        public string MaterialName { get; set; } = "";
        public MaterialItemTypeEnum Type { get; set; }
        public double ModulusOfElasticity { get; set; }
        public double PoissonsRatio { get; set; }

        public bool Insert() { Catalog.RemoveAll(m => m.MaterialName == MaterialName); Catalog.Add(this); return true; }

        public bool Select(string materialName)
        {
            var found = Catalog.FirstOrDefault(m => m.MaterialName == materialName);
            if (found == null) return false;
            MaterialName = found.MaterialName;
            Type = found.Type;
            ModulusOfElasticity = found.ModulusOfElasticity;
            PoissonsRatio = found.PoissonsRatio;
            return true;
        }

        // 0: no catalog type (an item that Select did not find)
        public enum MaterialItemTypeEnum { MATERIAL_CONCRETE = 1, MATERIAL_REBAR }
    }

    public class RebarItem
    {
        internal static readonly List<RebarItem> Catalog = new List<RebarItem>();

        public string Grade { get; set; } = "";
        public string Size { get; set; } = "";
        public double Diameter { get; set; }
        public string Usage { get; set; } = "";

        public bool Insert() { Catalog.Add(this); return true; }
    }

    public class CatalogHandler
    {
        public bool GetConnectionStatus() => Model.Model.Objects.Info != null;
        public RebarItemEnumerator GetRebarItems() => new RebarItemEnumerator(RebarItem.Catalog.ToList());
        public MaterialItemEnumerator GetMaterialItems() => new MaterialItemEnumerator(MaterialItem.Catalog.ToList());
    }

    public class CatalogEnumerator<T> : IEnumerator where T : class
    {
        private readonly List<T> items;
        private int index = -1;
        internal CatalogEnumerator(List<T> items) { this.items = items; }
        public T Current => index >= 0 && index < items.Count ? items[index] : null;
        object IEnumerator.Current => Current;
        public bool MoveNext() => ++index < items.Count;
        public void Reset() => index = -1;
        public int GetSize() => items.Count;
    }

    public class RebarItemEnumerator : CatalogEnumerator<RebarItem> { internal RebarItemEnumerator(List<RebarItem> items) : base(items) { } }
    public class MaterialItemEnumerator : CatalogEnumerator<MaterialItem> { internal MaterialItemEnumerator(List<MaterialItem> items) : base(items) { } }
}
