/*
 * Builds property-grid editors for the data records of one library item by matching each record's
 * definition name. When a material record is met, it chooses between a list of project materials
 * and the actual material. The constructor stores the item's id and the callbacks for new results
 * and exchanged materials; DbList, GetActualMaterial and IsExchangeMaterial are set from outside
 * before editors are created. When an editor's initialisation changes the data, IsInitChanged is
 * raised and OK is refused. Static helpers read and write item data as streams and work out an
 * item's material kind from its records.
 */
using CI.Geometry2D;
using CI.SceneDrw2D;
using SyneLin.Controls.PropertyGrid;
using SyneLin.WsLib;
using SyneLin.WsLibCssService;
using SyneLin.WsLibCssService.Lib;
using DalLib = SyneLin.WsLibCssClient.IDalLibCss;
using System;
using System.Collections.Generic;

namespace SyneLin.WsLibCssClient
{
    /// <summary>
    /// Base class for single data of library
    /// </summary>
    public class LibCssItemVM : WsLibItemVM
    {
        /// <summary>
        /// action is called after OK and transfers new result. Can be null.
        /// </summary>
        Action<LibItemData> myOnResult;
        /// <summary>
        /// Passed to editors that may exchange the material. Clearing it in MaterialEditOFF does
        /// not change the delegate already passed to editors created earlier.
        /// </summary>
        Action<MaterialData> myOnChangeMaterial;
        /// <summary>
        /// identifier of the library item
        /// </summary>
        Guid myLibItem;

        /// <summary>
        /// The item of the library item <paramref name="libItem"/>: <paramref name="onResult"/> gets the
        /// data after each edit, <paramref name="onChangeMaterial"/> the material taken in exchange.
        /// </summary>
        public LibCssItemVM(Guid libItem, Action<LibItemData> onResult, Action<MaterialData> onChangeMaterial)
        {
            myLibItem = libItem;
            myOnResult = onResult;
            myOnChangeMaterial = onChangeMaterial;
        }

        /// <summary>
        /// Gives the actual material for a material kind; it is used in place of DbList when DbList
        /// is null.
        /// </summary>
        public Func<MaterialType,MaterialMprlData> GetActualMaterial { get; set; }
        /// <summary>
        /// Only this class sets it, and nothing here clears it, so once an editor's initialisation
        /// has changed data, CanActionOK stays false for this instance.
        /// </summary>
        public bool IsInitChanged { get; private set; }
        /// <summary>
        /// Project materials to choose from; null selects the actual-material editors. It is set to
        /// null below when it holds nothing of the edited steel record's kind.
        /// </summary>
        public List<MaterialData> DbList { get; set; }
        public bool IsExchangeMaterial { get; set; }
        /// <summary>
        /// Returns null for a null DefName or any name not matched below, leaving the record
        /// without an editor from this class.
        /// </summary>
        public override IPropertyGridItem CreateUnknownObject(DefineRec item, DataRec data, string cat, DataRec filter, IDictionary<int, SyneLin.Common.IUnitData> units, Action<DataRec> action)
        {
            string defName = item.DefName;
            if (defName != null)
            {
                switch (defName)
                {
                    case nameof(CssMaterialConcrete.CssMatConcBehavior):
                        return CreatePropert(item, data, cat, action);
                    case nameof(CssMaterialSteel.CssMatReinfBehav):
                        // The material kind is computed from myActualData when the editor is
                        // created.
                        return CreatePropertReinfBehavior(item, data, cat, action, () => GetMaterialCssType().ToString());
                    case nameof(ConcreteMaterialMprl.GeneralConcreteMaterial):
                        return CreatePropertGeneralMaterial(item, data, cat, myLibItem, myUnits, DbList, GetActualMaterial, action, myOnChangeMaterial);
                    case nameof(SteelMaterialMprl.MprlSteelMaterial):
                        // A list with no entry sharing the record's material kind is dropped for
                        // good, so this steel record and every later one fall back to the
                        // actual-material editor.
                        if (DbList != null)
                        {
                            var wrapper = new DataWrapper<MaterialMprlData>(data);
                            if (DbFilter(wrapper.Data).Item2.Count == 0)
                                DbList = null;
                        }
                        if (DbList != null)
                        {
                            // The editor gets the exchange callback only when IsExchangeMaterial
                            // is set, and null otherwise.
                            DbMaterialProperty dbProperty = new DbMaterialProperty(item, data, cat, myUnits, action, IsExchangeMaterial ? myOnChangeMaterial : null);
                            // A true result means the filter changed the record during
                            // initialisation.
                            if (dbProperty.InitDbFilter(DbFilter))
                                IsInitChanged = true;
                            return dbProperty;
                        }
                        MaterialProperty property = new MaterialProperty(item, data, cat, action);
                        if (property.InitActualMaterial(GetActualMaterial))
                            IsInitChanged = true;
                        property.IsExchangeMaterial = IsExchangeMaterial;
                        return property;
                    case nameof(CssMaterialSteel.CssMatReinfFukDistb):
                        return CreatePropertMaterialImmutable<CssMaterialSteel, object>(item, data, cat, myUnits, action);
                    case nameof(CssMaterialSteel.Grade):
                        return CreatePropertMaterial<CssMaterialSteel>(item, data, cat, myUnits, action);
                    case nameof(CssMaterialConcrete.CssMatConcTypeIdea):
                        return CreatePropertMaterial<CssMaterialConcrete>(item, data, cat, myUnits, action);
                }
            }
            return null;
        }
        /// <summary>
        /// Collects DbList entries whose MaterialType shares at least one flag bit with actual's,
        /// in list order. The returned integer starts as actual converted to int. Only if that is
        /// zero does it become the first match's (int)MaterialType. For example, if actual converts
        /// to 0 and entries A then B match, the result is (int)A.MaterialType with the list [A, B].
        /// With no match, the integer is unchanged and the list is empty. DbList must be non-null
        /// here.
        /// </summary>
        Tuple<int, List<MaterialData>> DbFilter(MaterialMprlData actual)
        {
            List<MaterialData> data = new List<MaterialData>();
            int o = (int)actual;
            foreach (var item in DbList)
            {
                var cont = (int)(item.MaterialType.MaterialType & actual.MaterialType);
                if (cont > 0)
                {
                    data.Add(item);
                    if (o == 0)
                        o = (int)item.MaterialType;
                }
            }
            return new Tuple<int, List<MaterialData>>(o, data);
        }
        /// <summary>
        /// Passes each new data set to the callback given at construction, if there is one.
        /// </summary>
        public override void OnChangedActualData(LibItemData newData)
        {
            if (myOnResult != null)
                myOnResult(newData);
        }
        /// <summary>
        /// Reads binary stream of libitem and transports it to libitem in right type of libitem.
        /// </summary>
        public static LibItemData ReadData(byte[] data)
        {
            // Null input gives null rather than an empty item.
            if (data != null)
            {
                return Unknown_Data.FromStreamToCSS(data);
            }
            else return null;
        }

        /// <summary>
        /// Transports main libitem to binary stream.
        /// </summary>
        public static byte[] WriteData(LibItemData value)
        {
            // value must not be null.
            return value.ToStreamCSS();
        }
        public override void OnOK()
        {
        }
        public override void OnCancel()
        {
        }
        /// <summary>
        /// OK is refused once an editor's initialisation has changed the data.
        /// </summary>
        public override bool CanActionOK()
        {
            return !IsInitChanged;
        }
        internal MaterialType GetMaterialCssType()
        {
            return GetMaterialCssType(myActualData, myLibItem);
        }
        /// <summary>
        /// ORs together the kinds of all steel-material records. A general-material record adds
        /// concrete or steel only when libID is one of the two general ids. Returns 0 when no
        /// record contributes. data must not be null.
        /// </summary>
        public static MaterialType GetMaterialCssType(LibItemData data, Guid libID)
        {
            MaterialType t = 0;
            foreach (var item in data.Data)
            {
                if (item.Value.GetDataTypeName() == nameof(SteelMaterialMprl.MprlSteelMaterial))
                {
                    var concData = ((MaterialMprlData)item.Value.Data);
                    t |= concData.MaterialType;
                }
                else if (item.Value.GetDataTypeName() == nameof(ConcreteMaterialMprl.GeneralConcreteMaterial))
                {
                    if (libID == CssItem_GUID.GeneralConcrete) t |= MaterialType.concrete;
                    else if (libID == CssItem_GUID.GeneralSteel) t |= MaterialType.steel;
                }
            }
            return t;
        }
        /// <summary>
        /// General characteristics of the model.
        /// </summary>
        public ICssCharacteristics GetCssCharacteristics()
        {
            // Characteristics come only from an IDalLibCss data layer; any other layer, or none,
            // gives null. DbList is passed as it stands, possibly null.
            var ldb = myDalLib as DalLib;
            if (ldb != null)
            {
                return ldb.GetCssCharacteristics(DbList);
                
            }
            return null;
        }

        IPropertyGridItem CreatePropert(DefineRec item, DataRec data, string cat, Action<DataRec> action)
        {
            return new CssMaterialPropertyItem<CssMaterialConcrete>(item, data, cat, myUnits, action);
        }

        /// <summary>The reinforcement's behaviour is edited once the item has a material.</summary>
        IPropertyGridItem CreatePropertReinfBehavior(DefineRec item, DataRec data, string cat, Action<DataRec> action, Func<string> materialType)
        {
            // Writable only when the name of the computed material kind differs from the name of
            // Undefined.
            return new CssMaterialPropertyItem<CssMaterialSteel>(item, data, cat, myUnits, action) { CanWrite = materialType() != MaterialType.Undefined.ToString() };
        }

        /// <summary>
        /// The general section's material: chosen from the project's materials of the section's kind
        /// (concrete or steel), or else the actual material of its kind.
        /// </summary>
        IPropertyGridItem CreatePropertGeneralMaterial(DefineRec item, DataRec data, string cat, Guid libItem, IDictionary<int, SyneLin.Common.IUnitData> units, List<MaterialData> dbList, Func<MaterialType, MaterialMprlData> getActualMaterial, Action<DataRec> action, Action<MaterialData> onChangeMaterial)
        {
            // Any id other than GeneralConcrete is treated as steel.
            MaterialType kind = libItem == CssItem_GUID.GeneralConcrete ? MaterialType.Concrete : MaterialType.Steel;
            if (dbList != null)
            {
                var dbProperty = new DbMaterialProperty(item, data, cat, units, action, onChangeMaterial);
                // The filter keeps actual's Id but substitutes the section's kind, so the list is
                // matched on that kind rather than on the record's stored type.
                if (dbProperty.InitDbFilter(actual => DbFilter(new MaterialMprlData { Id = actual.Id, MaterialType = kind })))
                    IsInitChanged = true;
                return dbProperty;
            }
            var property = new MaterialProperty(item, data, cat, action);
            // The requested type is ignored and the actual material of kind is asked for instead;
            // a null getActualMaterial yields null.
            if (property.InitActualMaterial(type => getActualMaterial?.Invoke(kind)))
                IsInitChanged = true;
            return property;
        }

        IPropertyGridItem CreatePropertMaterial<T>(DefineRec item, DataRec data, string cat, IDictionary<int, SyneLin.Common.IUnitData> units, Action<DataRec> action) where T : class, new()
        {
            return new CssMaterialPropertyItem<T>(item, data, cat, units, action);
        }

        /// <summary>A material value that the item shows and does not let edit.</summary>
        IPropertyGridItem CreatePropertMaterialImmutable<T, U>(DefineRec item, DataRec data, string cat, IDictionary<int, SyneLin.Common.IUnitData> units, Action<DataRec> action) where T : class, new()
        {
            return new CssMaterialPropertyItem<T>(item, data, cat, units, action) { CanWrite = false };
        }

        /// <summary>
        /// After this call, editors created from now on get no material-exchange callback.
        /// </summary>
        internal void MaterialEditOFF()
        {
            myOnChangeMaterial = null;
        }
        protected override void GoGetPicture()
        {
            if (myDalLib != null)
            {
                // A picture is requested only while drawing is on. The data layer must implement
                // IDalLibCss, and the result arrives through OnPictureChanged.
                if (myIsDrawing) ((IDalLibCss)myDalLib).GetPicture(myLibItem, OnPictureChanged);
            }
        }
    }
}
