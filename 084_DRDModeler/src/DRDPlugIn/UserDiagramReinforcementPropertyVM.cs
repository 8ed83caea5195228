/*
 * Presents a UserDiagramReinforcementData record in the property grid as a small button, and
 * EditShapeCmd opens a UserDiagramReinforcementWindow over a copy of the polyline. When the window
 * reports a positive result, the edited polyline and yield points come back through nested
 * callbacks. They are then assigned to the Polyline and yield-point properties, whose setters
 * rewrap myData, write the field, call UpdateData, notify and invoke the change callback.
 * UpdateUnknownParam changes nothing and returns true, so edits reach the record only through
 * these setters.
 */
using DRDModeler.PlugIn;
using SyneLin.Colors;
using SyneLin.Common;
using SyneLin.Common.PlugIn;
using SyneLin.Controls.PropertyGrid;
using SyneLin.GeometricItems;
using SyneLin.IdeaProject;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Message;
using SyneLin.OpenModel.Model;
using SyneLin.OpenModel.Result;
using SyneLin.OpenModel.Utils;
using SyneLin.WsLib;
using Prism.Commands;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using Unity;
using Unity.Resolution;

namespace DRDModeler.DRDPlugIn
{
	/// <summary>
	/// The class for drd property
	/// </summary>
	public class UserDiagramReinforcementPropertyVM : WsLibPropertyItem, IPropertyGridEditorService
	{
		/// <summary>
		/// Container from which the edit command resolves the units provider and the editor
		/// service.
		/// </summary>
		IUnityContainer myContainer;
		public UserDiagramReinforcementPropertyVM(DefineRec def, DataRec data, string category, IDictionary<int,IUnitData> units, IUnityContainer container, Action<DataRec> onChanged)
			: base(def, data,  category, units, onChanged)
		{
			myContainer=container;

            EditShapeCmd=new DelegateCommand(OnEditShapeCmd);
		}

		public override object ParseUnknownParam(DataRec data, SyneLin.Common.IUnitData unit)
		{
			// The grid value is the unwrapped record itself.
			return new DataWrapper<UserDiagramReinforcementData>(data).Value;
		}

		public override bool UpdateUnknownParam(object value, DataRec data, IUnitData unit, Action<DataRec> onChangedData)
		{
			return true;
		}
		
		public override Type PropertyTypeUnknownParam(DefineRec def)
		{
			return null;
		}

        public System.Windows.Input.ICommand EditShapeCmd { get; set; }

        public Polyline Polyline
        {
            get
            {
                // Each get and set builds a new DataWrapper over myData instead of keeping one.
                DataWrapper<UserDiagramReinforcementData> wrap=new DataWrapper<UserDiagramReinforcementData>(myData);
                return wrap.Value.UserDiagramReinforcement;
            }
            set
            {
                DataWrapper<UserDiagramReinforcementData> wrap=new DataWrapper<UserDiagramReinforcementData>(myData);
                // A value that == reports as equal returns before any write or notification, so
                // reassigning it does nothing.
                if(wrap.Value.UserDiagramReinforcement==value)
                    return;
                wrap.Value.UserDiagramReinforcement=value;
                wrap.UpdateData();
                this.NotifyChanged(17700); // update DisplayText from another props change
                NotifyChanged(35679);
                if(myOnChangedData!=null)
                    myOnChangedData(myData);
            }
        }

        public int YieldPointInxTension
        {
            get
            {
                DataWrapper<UserDiagramReinforcementData> wrap=new DataWrapper<UserDiagramReinforcementData>(myData);
                return wrap.Value.YieldPointTension;
            }
            set
            {
                DataWrapper<UserDiagramReinforcementData> wrap=new DataWrapper<UserDiagramReinforcementData>(myData);
                if(wrap.Value.YieldPointTension==value)
                    return;
                wrap.Value.YieldPointTension=value;
                wrap.UpdateData();
                NotifyChanged(37116);
                myOnChangedData(myData);
            }
        }

        public int YieldPointInxPressure
        {
            get
            {
                DataWrapper<UserDiagramReinforcementData> wrap=new DataWrapper<UserDiagramReinforcementData>(myData);
                return wrap.Value.YieldPointPressure;
            }
            set
            {
                DataWrapper<UserDiagramReinforcementData> wrap=new DataWrapper<UserDiagramReinforcementData>(myData);
                if(wrap.Value.YieldPointPressure==value)
                    return;
                wrap.Value.YieldPointPressure=value;
                wrap.UpdateData();
                NotifyChanged(37157);
                myOnChangedData(myData);
            }
        }

        /// <summary>
        /// Read-only view of the record's ConfigurationProviderId.
        /// </summary>
        public Guid CommandId
        {
            get
            {
                DataWrapper<UserDiagramReinforcementData> wrap=new DataWrapper<UserDiagramReinforcementData>(myData);
                return wrap.Value.ConfigurationProviderId;
            }
        }

        void OnEditShapeCmd()
        {
            // The work runs inside the data-context callback. Nothing happens when the context is
            // null or when no IUnitsProvider is registered in the container.
            DataContexts.GetDataContext(s =>
                {
                    if(s==null)
                        return;
                    if(myContainer.IsRegistered<IUnitsProvider>() )
                    { 
                        IUnitsProvider prov=myContainer.Resolve<IUnitsProvider>();
                        IMainEditorDAL service=myContainer.Resolve<IMainEditorDAL>();
						// Edits go to a copy, so closing the window without a positive result
						// leaves the stored polyline unchanged.
						Polyline r=Polyline.Copy();
                        CheckInputPolyline(r);
                        GraphShapeDrwSetup drwSetup=GetDrawingSetup();

                        UserDiagramReinforcementData graphData=new UserDiagramReinforcementData();
                        graphData.UserDiagramReinforcement=r;
                        graphData.YieldPointTension=YieldPointInxTension;
                        graphData.YieldPointPressure=YieldPointInxPressure;
						UserDiagramReinforcementGraphVM vmGraph=new UserDiagramReinforcementGraphVM(graphData,drwSetup,service);
                        SyneLin.Controls.SimpleWindow f=GetControl(vmGraph);
                        f.ResultClick+=(sender,e)=>
                        {
                            // Results are taken only when Result is true. The callbacks then fetch
                            // the polyline, check it, and fetch tension and pressure, and Polyline
                            // is assigned before the pressure and tension indices.
                            if(e.Result.HasValue && e.Result.Value)
                            { 
                                // try to recalculate polyline and yield points
                                vmGraph.ResultDataGraph(p=>
                                {
                                    if(p!=null)
                                    {
                                        CheckPolyline(p,c=>
                                        {
                                            if(c)
                                            { 
                                                vmGraph.ResultDataYieldPointTension(tens=>
                                                { 
                                                    vmGraph.ResultDataYieldPointPressure(press=>
                                                    { 
                                                        // Another copy is stored, so the record does not
                                                        // share the polyline object that the graph view
                                                        // model returned.
                                                        Polyline=p.Copy();
                                                        YieldPointInxPressure=press;
                                                        YieldPointInxTension=tens;
                                                    });
                                                });
                                            }
                                        });
                                    }
                                }); 
                            }
                        };
                        f.Show();
                    }
                });
        }

		SyneLin.Controls.SimpleWindow GetControl(UserDiagramReinforcementGraphVM vmGraph)
        {
            return new UserDiagramReinforcementWindow(vmGraph);
        }

        /// <summary>
        /// Only an empty polyline is changed. It gets a PolylineStart and four PolylineItem points
        /// mirrored through the origin, so the editor does not open on an empty shape.
        /// </summary>
        void CheckInputPolyline(Polyline polyline)
        {
            if(polyline.Items.Count==0)
            {
                polyline.Items.Add(new PolylineStart(-0.05, -0.35E+09));
                polyline.Items.Add(new PolylineItem(-0.00167, -0.35E+09));
                polyline.Items.Add(new PolylineItem(0,0));
                polyline.Items.Add(new PolylineItem(0.00167, 0.35E+09));
                polyline.Items.Add(new PolylineItem(0.05, 0.35E+09));
            }
        }

        GraphShapeDrwSetup GetDrawingSetup()
        {
            GraphShapeDrwSetup cfgShapeDraw=new GraphShapeDrwSetup();
            // The definition name serves as both the units text and the axis text. The label is
            // derived from it through the units provider, and the colour provider is used for the
            // value text.
            cfgShapeDraw.DrawPolylineTextUnits= myData.Definition.Name;
            cfgShapeDraw.DrawPolylineTextAxis= myData.Definition.Name;
            cfgShapeDraw.DrawPolylineTextLabel = new UnitDataConvertors(DataContexts.UnitsProvider).LabelFromDef(cfgShapeDraw.DrawPolylineTextUnits);
            cfgShapeDraw.DrawPolylineTextValue = DataContexts.ColorProvider;

            return cfgShapeDraw;
        }

        void CheckPolyline(Polyline polyline,Action<bool> callback)
        {
            // Reports true when the polyline has two or more items. For example, a one-point
            // result gives false and the edit is dropped.
            bool out_OK=polyline.Items.Count>=2;
            if(callback!=null)
                callback(out_OK);
        }

		#region IPropertyGridEditorService Members

		ValueEditorBase IPropertyGridEditorService.CreateEditor(IPropertyGridItem pgItem, PropertyGridLabel label)
		{
			// The Button gets the grid item as its data context and is wrapped in a 22 by 22
			// ValueButton editor.
			Button btnConfig=new Button();
			btnConfig.DataContext=pgItem;

			return new ValueButton(label, pgItem, btnConfig, 22, 22);
		}

		#endregion
	}
}
