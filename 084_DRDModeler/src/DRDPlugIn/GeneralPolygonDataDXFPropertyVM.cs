/*
 * Keeps a polyline inside a wrapped data record and lets the user change it in two ways, through
 * an editor dialog or a DXF import. Both commands ask BitmapEditorLoader for the running editor
 * and continue in a pipe callback, and a null pipe ends the flow. Each new polyline first goes
 * through CheckPolyline, which posts its verdict through Queue2D.BeginInvoke. A polyline that
 * passes is stored through the Polyline setter. The setter touches the record, raises change
 * notifications and calls the onChanged callback.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using SyneLin.GeometricItems;
using SyneLin.Common;
using SyneLin.WsLib;
using SyneLin.Controls.PropertyGrid;
using DRDModeler.DataProvider;
using Prism.Commands;
using DRDModeler.Common;
using System.Windows.Input;
using Unity;
using CI.Geometry2D;
using System.Windows.Controls;
using SyneLin.Controls;
using SyneLin.Prestress.DataContract;
using PrideZa.Common.Api.Contract;

namespace DRDModeler.DRDPlugIn
{
    public class GeneralPolygonDataDXFPropertyVM : WsLibPropertyItem, IPropertyGridEditorService
    {
        private IUnityContainer myContainer;
        /// <summary>
        /// Used as the operation id when the command's Task is below 1.
        /// </summary>
        private int wsDataId;

        public GeneralPolygonDataDXFPropertyVM(DefineRec def, DataRec data, string category, IDictionary<int, IUnitData> units, 
            IUnityContainer container, int wsDataId, Action<DataRec> onChanged = null) 
            : base(def, data, category, units, onChanged)
        {
            this.wsDataId = wsDataId;
            myContainer = container;

            this.EditShapeCmd = new DelegateCommand(OnEditShapeCmd);
            this.ImportDxfCmd = new DelegateCommand(OnImportDxfCmd);
        }

        /// <summary>
        /// The grid value for this item is the command object read from the record, not a plain
        /// scalar.
        /// </summary>
        public override object ParseUnknownParam(DataRec data, IUnitData unit)
            => new DataWrapper<GeneralPolygonDataDXFCmdProp>(data).Cmd;

        public override bool UpdateUnknownParam(object value, DataRec data, IUnitData unit, Action<DataRec> onChangedData)
        {
            // Not supported edit of list dialogs directly
            return true;
        }

        public override Type PropertyTypeUnknownParam(DefineRec def) => null;

        public ICommand EditShapeCmd { get; set; }
        public ICommand ImportDxfCmd { get; set; }

        /// <summary>
        /// The command's Task wins when it is at least 1, otherwise wsDataId is used. For example,
        /// Task 3 gives 3, while Task 0 with wsDataId 7 gives 7.
        /// </summary>
        public int OperationId
        {
            get
            {
                var wrapData = new DataWrapper<GeneralPolygonDataDXFCmdProp>(myData);

                if (wrapData.Cmd.Task >= 1)
                {
                    return wrapData.Cmd.Task;
                }

                return wsDataId;
            }
        }

        public Guid CommandId => new DataWrapper<GeneralPolygonDataDXFCmdProp>(myData).Cmd.idCmd;

        public Polyline Polyline
        {
            get
            {
                var rec = new DataWrapper<GeneralPolygonDataDXFCmdProp>(myData);
                return rec.Cmd.Polyline;
            }
            set
            {
                var rec = new DataWrapper<GeneralPolygonDataDXFCmdProp>(myData);
                var oldValue = rec.Cmd.Polyline;

                // Equal values by the != operator cause no touch, no notification and no callback,
                // so setting the current value again is a no-op.
                if (oldValue != value)
                {
                    rec.Cmd.Polyline = value;

                    rec.Touch();

                    // NumberOfPoints and Length are raised so bindings to them re-read after the
                    // polyline changes.
                    this.OnPropertyChanged("NumberOfPoints");
                    this.OnPropertyChanged("Length");

                    // The callback receives the whole record, not just the polyline, and is
                    // skipped when none was given.
                    myOnChangedData?.Invoke(myData);
                }
            }
        }

        private void OnEditShapeCmd()
        {
            DRDModeler.Common.BitmapEditorLoader.LoadRunningEditor(ConnectToDrdEditor);
        }

        private void OnImportDxfCmd()
        {
            DRDModeler.Common.BitmapEditorLoader.LoadRunningEditor(ConnectToDrdEditorImport);
        }

        /// <summary>
        /// A polyline counts as valid only when it is non-null and has at least one segment. The
        /// verdict is queued with Queue2D.BeginInvoke rather than passed directly, so the callback
        /// runs later. A null callback means the check has no effect.
        /// </summary>
        private void CheckPolyline(Polyline polyline, Action<bool> callback)
        {
            bool result = true;

            if (polyline == null || polyline.Segments.Count == 0)
            {
                result = false;
            }

            if (callback != null)
            {
                Queue2D.BeginInvoke(callback, result);
            }
        }

        ValueEditorBase IPropertyGridEditorService.CreateEditor(IPropertyGridItem pgItem, PropertyGridLabel label)
        {
            Control control = CreateItemEditorControl(null);
            SetItemEditorControl(control, pgItem);
            return CreateEditorPanel(label, pgItem, control, 22, 22);
        }

        #region Editor methods

        /// <summary>
        /// Nothing happens unless IUnitsProvider is registered in the container. The dialog works
        /// on a clone, so the stored polyline stays unchanged until a confirmed save.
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
                // An empty polyline is seeded with a line from (0,0) to (1,0) so the editor opens
                // with a segment to work on.
                if(polyline.Segments.Count == 0)
                {
                    polyline.Segments.Add(new StartPoint(0, 0));
                    polyline.Segments.Add(new Line(1, 0));
                }

                GeneralPolylineData data = new GeneralPolylineData();
                data.SetPolyline(polyline);
                data.SetDimensionDecimals(this.DimensionDecimals());
                data.SetLength(this.Length());
                GeneralPolylineData dataPoly = data;
                GeneralPolylineDataVM vmPoly = new GeneralPolylineDataVM(dataPoly, iDRDEditorDAL);

                GeneralPolygonWindow window = new GeneralPolygonWindow(vmPoly);
                // Only an explicit true result saves, while false or null discards the dialog's
                // edits.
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
        /// A null result is ignored. A valid polyline is stored as a clone, so later changes to the
        /// editor's object do not reach the record. An invalid one only shows a warning.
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

        private void ConnectToDrdEditorImport(IWsPipe service)
        {
            if (service == null)
            {
                return;
            }

            // A fresh container holds just this pipe for ImportDxf, and the imported data comes
            // back through the TendonResultData overload below.
            UnityContainer container = new UnityContainer();
            container.RegisterInstance<IWsPipe>(service);
            DRdEditorInfoUserControl.ImportDxf(container, this.ConnectToDrdEditorImport, null);
        }

        /// <summary>
        /// Only the first polyline of Object3D is used. An empty list yields null, which
        /// CheckPolyline rejects with a warning, while null data or a null Object3D shows "No
        /// polyline".
        /// </summary>
        private void ConnectToDrdEditorImport(TendonResultData importData)
        {
            if (importData != null)
            {
                if (importData.Object3D != null)
                {
                    var polyline = importData.Object3D.FirstOrDefault();

                    this.CheckPolyline(polyline, (result) =>
                    {
                        if (result)
                        {
                            // Polylines that contain any arc are replaced by a straight-segment
                            // approximation built by Discretize with 15 parts, keeping IsClosed.
                            // Polylines without arcs are stored as a clone.
                            if (polyline.Segments.Any(s => s.SegmentType == SegmentType.Arc))
                            {
                                IPolyLine2D polyLine2D = polyline.ToPolyLine2D();
                                int numberOfParts = 15;
                                IPolyLine2D discretized = new PolyLine2D(polyLine2D.Discretize(numberOfParts), polyLine2D.IsClosed);
                                this.Polyline = discretized.ToPolyline();
                                return;
                            }

                            this.Polyline = polyline.Clone();
                        }
                        else
                        {
                            MessageManager.ShowWarning("Polyline is not valid");
                        }
                    });

                    // This return keeps the information message below from showing after a
                    // polyline was found.
                    return;
                }
            }

            MessageManager.ShowInformation("No polyline");
        }

        #endregion
    }
}
