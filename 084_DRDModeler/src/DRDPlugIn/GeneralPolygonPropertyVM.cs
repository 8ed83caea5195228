/*
 * Concrete property-grid item that fixes the generic polygon editor's data type to
 * GeneralPolygonDataCmdProp and passes every constructor argument to the base.
 */
using System;
using System.Collections.Generic;
using SyneLin.Common;
using SyneLin.WsLib;
using Unity;

namespace DRDModeler.DRDPlugIn
{
  public class GeneralPolygonPropertyVM : GeneralPolygonPropertyBaseVM<GeneralPolygonDataCmdProp>
  {
    public GeneralPolygonPropertyVM(DefineRec def, DataRec data, string category, IDictionary<int, IUnitData> units, IUnityContainer container, int wsDataId, Action<DataRec> onChanged)
      : base(def, data, category, units, container, wsDataId, onChanged)
    {
    }
  }
}
