/*
 * Lets a property-grid item edit a stored polyline graph in a dialog and write the edited curve
 * back to its wrapped data record. The edit command is handled by OnEditShapeCmd, which normalises
 * the stored polyline and uses the command id to choose the seed curve, drawing setup, X limits,
 * orientation flag and window. It passes these to GraphDataVM and shows the dialog. On a confirmed
 * close it reads the result back and assigns it through the Polyline setter, which records the
 * change. The helpers that check the command id accept only the concrete and the general material
 * diagram command ids and throw NotSupportedException for any other.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CI.CommonUI;
using SyneLin.Common;
using SyneLin.Common.PlugIn;
using SyneLin.Controls;
using SyneLin.Controls.PropertyGrid;
using SyneLin.DRDesign;
using SyneLin.GeometricItems;
using SyneLin.WsBaseCore;
using SyneLin.WsLib;
using Prism.Commands;
using Telerik.Windows.Controls.Input;
using CI.ControlLibraryWpf.WpfPresenterScene2D;
using Unity;

namespace DRDModeler.DRDPlugIn
{
	/// <summary>
	/// Property-grid item for a record wrapped as DataWrapper&lt;GraphDataCmdProp&gt;; it also
	/// supplies its own grid editor through IPropertyGridEditorService.
	/// </summary>
	public class GraphDataPropertyVM : WsLibPropertyItem, IPropertyGridEditorService
	{
		private IUnityContainer myContainer;

		public ICommand EditShapeCmd { get; set; }

		/// <summary>
		/// The getter and setter cast myData, so they throw if the record is not a
		/// DataWrapper&lt;GraphDataCmdProp&gt;. The setter does nothing unless the new value
		/// differs; otherwise it stores it, bumps the modify counter, raises change notices for
		/// MinValue and MaxValue and then calls the onChanged callback given to the base
		/// constructor.
		/// </summary>
		public Polyline Polyline
		{
			get { return ((DataWrapper<GraphDataCmdProp>)myData).Data.Polyline; }
			set
			{
				DataWrapper<GraphDataCmdProp> myWrappedData = (DataWrapper<GraphDataCmdProp>)myData;
				if (myWrappedData.Data.Polyline != value)
				{
					myWrappedData.Data.Polyline = value;
					myWrappedData.IncreaseModifyCounter();
					OnPropertyChangeEvent("MinValue");
					OnPropertyChangeEvent("MaxValue");
					if (myOnChangedData != null)
						myOnChangedData(myData);
				}
			}
		}

		/// <summary>
		/// The command id selects every diagram-specific branch in the helpers below.
		/// </summary>
		public Guid CommandId => ((DataWrapper<GraphDataCmdProp>)myData).Data.WsCmdId;

		public GraphDataPropertyVM(DefineRec def, DataRec data, string category, IDictionary<int, IUnitData> units, IUnityContainer container, Action<DataRec> onChanged) : base(def, data, category, units, onChanged)
		{
			myContainer = container;
			EditShapeCmd = new DelegateCommand(OnEditShapeCmd);
		}

		public override object ParseUnknownParam(DataRec data, IUnitData unit)
		{
			// Returns the wrapped GraphDataCmdProp object itself, not a copy of its fields.
			return ((DataWrapper<GraphDataCmdProp>)data).Data;
		}

		public override bool UpdateUnknownParam(object value, DataRec data, IUnitData unit, Action<DataRec> onChangedData)
		{
			return true;
		}

		public override Type PropertyTypeUnknownParam(DefineRec def)
		{
			return null;
		}

		private void OnEditShapeCmd()
		{
			var container = myContainer;

			// The dialog opens only when the gate supplies a non-null IWsPipe and an
			// IUnitsProvider is registered; otherwise the command returns silently.
			myGate.WsServiceCallback<IWsPipe>(service =>
			{
				if (service == null)
				{
					return;
				}
				if (container.IsRegistered<IUnitsProvider>())
				{
					container.Resolve<IUnitsProvider>();
					var mainEditorDAL = container.Resolve<DRDModeler.PlugIn.IMainEditorDAL>();
					// Point distances are corrected before the dialog sees the curve and again on
					// the result, so both directions pass through the same normalisation.
					Polyline polyline = GeneralPolylineHelper.CorrectPointsDistances(Polyline);
					CheckInputPolyline(polyline);
					GraphShapeDrwSetup drwSetup = GetDrawingSetup();
					double min = double.NaN;
					double max = double.NaN;
					// For the concrete diagram this yields 1 and 10, which GraphDataVM uses to
					// clamp edited X values; for the material diagram both stay NaN, so no
					// clamping is applied.
					GraphLimits(out min, out max);
					GeneralPolylineData polylineData = new GeneralPolylineData()
					{
						Polyline = polyline
					};
					GraphDataVM vmGraph = new GraphDataVM(polylineData, drwSetup, min, max, RevertPolyline(), mainEditorDAL);
					SimpleWindow window = GetControl(vmGraph);
					// The handler is attached before ShowDialog because the window raises
					// ResultClick while it is modal.
					window.ResultClick += (sender, e) =>
					{
						if (e.DialogResult == true)
							vmGraph.ResultDataGraph(result =>
							{
								if (result != null)
									CheckPolyline(result, isValid =>
									{
										if (isValid)
										{
											// Assigning through the property, not the field, makes
											// the setter record the change and notify listeners.
											Polyline = GeneralPolylineHelper.CorrectPointsDistances(result);
										}
										else
										{
											MessageBox.Show(Phrases.DRD_GraphDataGUIError_007, null);
										}
									});
							});
					};
					window.ShowDialog();
				}
			});
		}

		private SimpleWindow GetControl(GraphDataVM vmGraph)
		{
			Guid commandId = CommandId;
			if (commandId.CompareTo(DRDesignCmdTypes.CreateConcreteMaterialDiagramCommandGuid) == 0)
				return new ConcreteMaterialDiagramWindow(vmGraph);
			commandId = CommandId;
			if (commandId.CompareTo(DRDesignCmdTypes.CreateMaterialDiagramCommandGuid) == 0)
				return new MaterialDiagramWindow(vmGraph);
			throw new NotSupportedException("Unsupported diagram command.");
		}

		/// <summary>
		/// When the material diagram has no segments, five points are added to the passed polyline
		/// in place: a start point and four line segments, symmetric about the origin. A polyline
		/// that already has segments is left unchanged.
		/// </summary>
		private void CheckInputPolyline(Polyline polyline)
		{
			if (polyline.Segments.Count == 0)
			{
				Guid commandId = CommandId;
				if (commandId.CompareTo(DRDesignCmdTypes.CreateConcreteMaterialDiagramCommandGuid) == 0)
				{
					polyline = new Polyline();
				}
				else
				{
					commandId = CommandId;
					if (commandId.CompareTo(DRDesignCmdTypes.CreateMaterialDiagramCommandGuid) == 0)
					{
						polyline.Segments.Add(new StartPoint(-0.05, -350000000));
						polyline.Segments.Add(new LineSegment(-0.00167, -350000000));
						polyline.Segments.Add(new LineSegment(0, 0));
						polyline.Segments.Add(new LineSegment(0.00167, 350000000));
						polyline.Segments.Add(new LineSegment(0.05, 350000000));
					}
					else
					{
						throw new NotSupportedException("Unsupported diagram command.");
					}
				}
			}
		}

		/// <summary>
		/// Both diagrams share the axis labels and circle symbols and differ only in drawing
		/// priority: References for concrete and Scene for material.
		/// </summary>
		private GraphShapeDrwSetup GetDrawingSetup()
		{
			Guid commandId = CommandId;
			if (commandId.CompareTo(DRDesignCmdTypes.CreateConcreteMaterialDiagramCommandGuid) == 0)
			{
				var drwSetup = GraphShapeDrwSetup.Create();
				drwSetup.AxisXLabel = "Strains [‰]";
				drwSetup.AxisYLabel = "Compressive Stresses [MPa]";
				drwSetup.PointSymbol = SymbolType.Circle;
				drwSetup.Priority = Drawing2DCollection.References;
				return drwSetup;
			}
			else
			{
				commandId = CommandId;
				if (commandId.CompareTo(DRDesignCmdTypes.CreateMaterialDiagramCommandGuid) == 0)
				{
					var drwSetup = GraphShapeDrwSetup.Create();
					drwSetup.AxisXLabel = "Strains [‰]";
					drwSetup.AxisYLabel = "Compressive Stresses [MPa]";
					drwSetup.PointSymbol = SymbolType.Circle;
					drwSetup.Priority = Drawing2DCollection.Scene;
					return drwSetup;
				}
				else
				{
					throw new NotSupportedException("Unsupported diagram command.");
				}
			}
		}

		/// <summary>
		/// The returned flag reaches GeneralPolylineHelper.DrawAdjustedContent through GraphDataVM:
		/// true for concrete, false for material.
		/// </summary>
		private bool RevertPolyline()
		{
			Guid commandId = CommandId;
			if (commandId.CompareTo(DRDesignCmdTypes.CreateConcreteMaterialDiagramCommandGuid) == 0)
				return true;
			commandId = CommandId;
			if (commandId.CompareTo(DRDesignCmdTypes.CreateMaterialDiagramCommandGuid) == 0)
				return false;
			throw new NotSupportedException("Unsupported diagram command.");
		}

		private bool GraphLimits(out double min, out double max)
		{
			min = double.NaN;
			max = double.NaN;
			Guid commandId = CommandId;
			if (commandId.CompareTo(DRDesignCmdTypes.CreateConcreteMaterialDiagramCommandGuid) == 0)
			{
				min = 1;
				max = 10;
				return true;
			}
			commandId = CommandId;
			if (commandId.CompareTo(DRDesignCmdTypes.CreateMaterialDiagramCommandGuid) == 0)
				return false;
			throw new NotSupportedException("Unsupported diagram command.");
		}

		/// <summary>
		/// A result is accepted only when it has at least two segments. The callback runs
		/// synchronously, so the outcome is handled before the ResultClick handler returns.
		/// </summary>
		private void CheckPolyline(Polyline polyline, Action<bool> callback)
		{
			bool myResult = polyline.Segments.Count >= 2;
			callback?.Invoke(myResult);
		}

		ValueEditorBase IPropertyGridEditorService.CreateEditor(IPropertyGridItem pgItem, PropertyGridLabel label)
		{
			Control editor = new PRItemSelector(AppColorSchemes.ControlFore);
			editor.DataContext = pgItem;

			// Wraps a PRItemSelector whose DataContext is the grid item; the two 22.0 arguments
			// are passed to ValueEditorBase as given.
			ValueEditorBase pgEditor = new ValueEditorBase(label, pgItem, editor, 22.0, 22.0);
			return pgEditor;
		}
	}
}
