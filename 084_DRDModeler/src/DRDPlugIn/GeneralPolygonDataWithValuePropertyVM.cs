/*
 * Polygon property item for GeneralPolygonDataWithValueCmdProp records that overrides only the
 * edit-shape command. The command loads the running editor and opens the polyline dialog on a
 * clone of the stored polyline. On a confirmed result, the dialog's polyline is checked by
 * CheckPolyline and a copy is stored through Polyline.
 */
using System;
using System.Collections.Generic;
using SyneLin.GeometricItems;
using SyneLin.Common;
using SyneLin.WsLib;
using Unity;
using DRDModeler.Common;
using CI.Geometry2D;
using PrideZa.Common.Api.Contract;
using DRDModeler.DataProvider;
using SyneLin.Controls;

namespace DRDModeler.DRDPlugIn
{
    public class GeneralPolygonDataWithValuePropertyVM : GeneralPolygonPropertyBaseVM<GeneralPolygonDataWithValueCmdProp>
    {
        public GeneralPolygonDataWithValuePropertyVM(DefineRec def, DataRec data, string category, IDictionary<int, IUnitData> units,
            IUnityContainer container, int wsDataId, Action<DataRec> onChanged = null)
            : base(def, data, category, units, container, wsDataId, onChanged)
        {
        }

        protected override void OnEditShapeCmd()
        {
            BitmapEditorLoader.LoadRunningEditor(ConnectToDrdEditor);
        }

        #region Editor methods

        /// <summary>
        /// Nothing happens for a null pipe or when IUnitsProvider is not registered. The dialog
        /// edits a clone, so the stored value changes only after a confirmed, valid save.
        /// </summary>
        private void ConnectToDrdEditor(IWsPipe service)
        {
            if (service == null)
            {
                return;
            }

            if (myContainer.IsRegistered<IUnitsProvider>())
            {
                var iUnitsProvider = myContainer.Resolve<IUnitsProvider>();
                var iDRDEditorDAL = myContainer.Resolve<IDRDEditorDAL>();
                Polyline polyline = this.Polyline.Clone();
                // An empty polyline is seeded with two points, (0,0) and (1,0), each also given a
                // third argument of 1e9, so the editor has a segment to show.
                if (polyline.Segments.Count == 0)
                {
                    polyline.Segments.Add(new StartPoint(0, 0, 1e9));
                    polyline.Segments.Add(new Line(1, 0, 1e9));
                }

                GeneralPolylineData data = new GeneralPolylineData();
                data.SetPolyline(polyline);
                data.SetDimensionDecimals(this.DimensionDecimals());
                data.SetLength(this.Length());
                GeneralPolylineData dataPoly = data;
                GeneralPolylineDataVM vmPoly = new GeneralPolylineDataVM(dataPoly, iDRDEditorDAL);

                GeneralPolygonWindow window = new GeneralPolygonWindow(vmPoly);
                // Only a true result saves, while a false or null result discards the edits.
                window.ResultClick += (sender, e) =>
                {
                    if (e.Result.HasValue && e.Result.Value)
                    {
                        vmPoly.SavePolylineInVm(this.SavePolyline);
                    }
                };
                window.ShowDialog();
            }
        }

        /// <summary>
        /// A null result is ignored. A valid polyline is stored as a clone so the editor's object
        /// stays separate, and an invalid one only shows a warning.
        /// </summary>
        private void SavePolyline(Polyline r)
        {
            if (r != null)
            {
                this.CheckPolyline(r, (c) =>
                {
                    if (c)
                    {
                        this.Polyline = r.Clone();
                    }
                    else
                    {
                        MessageManager.ShowWarning("Polyline is not valid");
                    }
                });
            }
        }
        #endregion
    }
}
