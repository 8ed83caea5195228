/*
 * Supplies property-grid data for a longitudinal reinforcement layer and computes that layer's bar
 * area from the wrapped layer dw. Both the PropertyCollection getter and Refresh build layerPGlist
 * only while it is empty, so later calls reuse the same list. ChangeProperties raises change
 * notifications for every public instance property of the given object's type.
 */
using SyneLin.Common;
using SyneLin.Controls.PropertyGrid;
using SyneLin.WsBase;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media.Imaging;
using Unity;

namespace SyneLin.Grcs.Member
{
    public partial class MemberGrcsLongReinfLayerVM : DiViewModel<GrcsLongReinfLayerWr>, IPGViewModelAndImage, IPGViewModel
    {
        private double GetAsLayer()
        {
            // Circle layers use N bars of one diameter, e.g. N=4, Diameter=20 gives 4·π·400/4 ≈
            // 1256.6.
            if (dw.LayerType == GrcsLongReinfLayer.EnumLayerType.ltCircle)
            {
                return dw.N * Math.PI * Math.Pow(dw.Diameter, 2) / 4;
            }
            if (dw.BarsCheck)
            {
                double area = 0;
                // Bars are looked up by id in the collection resolved under the layer's handle;
                // ids with no matching bar add nothing to the area.
                var loInputObjects = Container.Resolve<IDiWrapperCollection>(dw.WrHandle) as IDiWrapperCollection;
                foreach (var id in dw.BarIds)
                {
                    var loGrcsReinfBarWr = loInputObjects.FirstOrDefault(a => a.Id == id) as GrcsReinfBarWr;
                    if (loGrcsReinfBarWr != null)
                        area += Math.PI * Math.Pow(loGrcsReinfBarWr.Diameter, 2) / 4;
                }
                return area;
            }
            return dw.N * Math.PI * Math.Pow(dw.Diameter, 2) / 4;
        }

        private void ChangeProperties(object obj)
        {
            foreach (var item in obj.GetType().GetProperties(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public))
            {
                this.OnPropertyChanged(item.Name);
            }
        }

        public IEnumerable<IPropertyGridItem> PropertyCollection
        {
            get
            {
                InitializeLayerProperty();
                return layerPGlist;
            }
        }

        public BitmapImage Image => null;

        void IPGViewModel.Refresh()
        {
            // Builds the list first when empty so the refresh has items to act on.
            if (layerPGlist.Count() == 0)
                CreateLayerPropertyList();
            layerPGlist.Refresh();
        }
        void InitializeLayerProperty()
        {
            if (layerPGlist.Count() == 0)
                CreateLayerPropertyList();
        }
    }
}
