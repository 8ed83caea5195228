/*
 * Backs the property panel for the library item selected in the Redux store. It watches the store,
 * loads the selected material, cross-section or bolt assembly, picks a property-grid description
 * template for it and, for cross-sections, draws a 2D preview. When the selection or the
 * containers change, OnStateChanged sets DataModel, Title, Scene, SelectedItem and Description in
 * that order, then dispatches whether editing is allowed. Edits come back through IsEdited: the
 * view sets IsEditedArgs and then sets IsEdited to true, and OnEditedChanged dispatches UpdateItem
 * actions for the edited item. A separate subscription copies the store's read-only flag onto the
 * view model and onto the material being shown.
 */
using CI.Common.Settings.DataProvider;
using CI.ControlLibraryWpf.Controls;
using CI.DataModel;
using CI.Geometry2D;
using CI.SceneDrw2D;
using CI.ServicesCommon.Settings;
using CI.ServicesPresentTypes.DataServices.Contracts;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.Material.American;
using GALVENO.StructModel.Libraries.Material.AUS;
using GALVENO.StructModel.Libraries.Material.Canadian;
using GALVENO.StructModel.Libraries.Material.CHN;
using GALVENO.StructModel.Libraries.Material.ECEN;
using GALVENO.StructModel.Libraries.Material.HKG;
using GALVENO.StructModel.Libraries.Material.IND;
using GALVENO.StructModel.Libraries.Material.RUS;
using GALVENO.StructModel.Libraries.Material.SIA;
using GALVENO.UI.Common.Mvvm;
using PrideZa.Store.Model;
using PrideZa.Store.States;
using Prism.Services.Dialogs;
using PropertyGrid.DescriptionTemplates.Base_Templates;
using PropertyGrid.DescriptionTemplates.Type_Specific.Bolt_Assembly;
using PropertyGrid.DescriptionTemplates.Type_Specific.Bolt_Grade;
using PropertyGrid.DescriptionTemplates.Type_Specific.Cross_Sections.Box;
using PropertyGrid.DescriptionTemplates.Type_Specific.Cross_Sections.Cold_Formed;
using PropertyGrid.DescriptionTemplates.Type_Specific.Cross_Sections.Composite;
using PropertyGrid.DescriptionTemplates.Type_Specific.Cross_Sections.General;
using PropertyGrid.DescriptionTemplates.Type_Specific.Cross_Sections.Geometry;
using PropertyGrid.DescriptionTemplates.Type_Specific.Cross_Sections.Pair;
using PropertyGrid.DescriptionTemplates.Type_Specific.Cross_Sections.Rolled;
using PropertyGrid.DescriptionTemplates.Type_Specific.Cross_Sections.Welded;
using PropertyGrid.Models.PropertyItemModels;
using Redux;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;

namespace PrideZa.ViewModels.Materials
{
	/// <summary>
	/// Everything it shows is taken from the latest State in OnStateChanged, and each edit goes
	/// back to the store as a dispatched action rather than being written into the containers here.
	/// </summary>
	public class MaterialsPropertyViewModel : ReduxViewModelBase<State>
	{
		/// <summary>
		/// The item shown in the grid; after OnStateChanged it holds the value returned by
		/// CreateShallowCopy2 for the item found by Id, and OnEditedChanged dispatches this value
		/// as the update.
		/// </summary>
		private object dataModel;
		private object description;
		private bool isEdited;
		/// <summary>
		/// Extra data for the next edit; when it is an AddMaterialEventArgs, OnEditedChanged also
		/// dispatches the material it carries.
		/// </summary>
		private EventArgs isEditedArgs;
		private bool isReadOnly;
		private SyneLin.Common.PlugIn.Drawing2DControl scene;
		private object selectedItem;
		private string title;

		/// <summary>
		/// Null assignments are ignored and the previous item is kept, so through this setter the
		/// item can be replaced but not cleared.
		/// </summary>
		public object DataModel
		{
			get { return this.dataModel; }
			set
			{
				if (value != null)
				{
					this.SetProperty(ref this.dataModel, value, "DataModel");
				}
			}
		}

		/// <summary>
		/// Holds the template object chosen by DecideOnDescription; like the other object setters
		/// here it ignores null.
		/// </summary>
		public object Description
		{
			get { return this.description; }

			set
			{
				if (value != null)
				{
					this.SetProperty(ref this.description, value, "Description");
				}
			}
		}

		public ILibEntityReposFactory Factory { get; }

		public bool IsEdited
		{
			get { return this.isEdited; }
			// The callback runs only when the stored value actually changes, so a second true
			// would do nothing; OnEditedChanged resets the backing field to false so that the next
			// true counts as a change again.
			set { this.SetProperty(ref this.isEdited, value, OnEditedChanged, "IsEdited"); }
		}

		/// <summary>
		/// OnEditedChanged reads this at the moment IsEdited turns true, so it must be assigned
		/// before IsEdited for the extra material to be dispatched.
		/// </summary>
		public EventArgs IsEditedArgs
		{
			get { return this.isEditedArgs; }
			set { this.SetProperty(ref this.isEditedArgs, value, "IsEditedArgs"); }
		}

		/// <summary>
		/// Bound flag for the view; ReadOnlyChange keeps it equal to the store's flag while a
		/// material is shown and false otherwise.
		/// </summary>
		public bool IsReadOnly
		{
			get { return this.isReadOnly; }
			set { this.SetProperty(ref this.isReadOnly, value, "IsReadOnly"); }
		}

		/// <summary>
		/// Angle passed to CrossSectionDrawing.Draw for the cross-section preview; it has a private
		/// setter and no assignment in this class, so it keeps its default of 0.
		/// </summary>
		public double rotation { get; private set; }

		/// <summary>
		/// A new control is assigned on every state change, and the null check means the preview
		/// control can be replaced but not removed.
		/// </summary>
		public SyneLin.Common.PlugIn.Drawing2DControl Scene
		{
			get { return this.scene; }
			set
			{
				if (value != null)
				{
					this.SetProperty(ref this.scene, value, "Scene");
				}
			}
		}

		/// <summary>
		/// Set to the same object as DataModel once a selection has been loaded.
		/// </summary>
		public object SelectedItem
		{
			get { return this.selectedItem; }

			set
			{
				if (value != null)
				{
					this.SetProperty(ref this.selectedItem, value, "SelectedItem");
				}
			}
		}

		/// <summary>
		/// Built from a resource label, " - " and the item's Name; the empty string used when
		/// nothing is selected passes the null check, because only null is ignored.
		/// </summary>
		public string Title
        {
			get { return this.title; }

			set
			{
				if (value != null)
				{
					this.SetProperty(ref this.title, value, "Title");
				}
			}
		}

		/// <summary>
		/// The base receives no dialog service. The two subscriptions split the work: changes to
		/// the selection or the containers rebuild the panel, while read-only changes only update
		/// the read-only flags.
		/// </summary>
		public MaterialsPropertyViewModel(IStore<State> store, ILibEntityReposFactory factory) : base(store, (IDialogService)null)
		{
			this.Factory = factory;
			// The key is an anonymous object, and anonymous types compare member by member with
			// Equals, so OnStateChanged runs only when SelectedItem or Containers differs from the
			// previous state by that comparison.
			store.DistinctUntilChanged(s => new { s.SelectedItem, s.Containers }).Subscribe(this.OnStateChanged);
			// Kept separate so that toggling read-only does not rebuild the description or redraw
			// the scene.
			store.DistinctUntilChanged(s => new { s.IsReadOnly }).Subscribe(this.ReadOnlyChange);
		}

		/// <summary>
		/// Picks the property-grid template for a cross-section; every template here takes the
		/// project's country code, the material container and the project. One-component sections
		/// are matched on the runtime type of their geometry and all other kinds on
		/// CrossSectionType, and anything unmatched falls through to UnknownDescription. Several
		/// kinds share one template; for example, O, ShapeOHollow, ShapeOctagon and ShapeOPoly all
		/// get OShapeDescription.
		/// </summary>
		private object DecideOnCrossSectionDescription(ICrossSection cross)
		{
			// State is read once, so every template built in one call comes from the same
			// snapshot.
			State state = this.store.GetState();
			switch (cross.CrossSectionType)
			{
				case CrossSectionType.OneComponentCss:
					{
						ICssComponents components = cross.Components;
						IList<ICssComponent> componentList = components.Items;
						// Only the first component's geometry decides the template.
						ICssComponent component = componentList[0];
						IRegion2D shape = component.Geometry;
						// Type patterns are tried from top to bottom and the first match wins, so
						// moving a case can change the template for a shape that matches more than
						// one pattern.
						switch (shape)
						{
							case ShapeO _:
								return new OShapeDescription(state.Project.ProjectInfo.CountryCode, state.Containers.GetContainer<IMaterial>(), state.Project);

							case ShapeI _:
								return new IShapeDescription(state.Project.ProjectInfo.CountryCode, state.Containers.GetContainer<IMaterial>(), state.Project);

							case ShapeIBase _:
								return new IShape1Description(state.Project.ProjectInfo.CountryCode, state.Containers.GetContainer<IMaterial>(), state.Project);

							case ShapeT _:
								return new TShapeDescription(state.Project.ProjectInfo.CountryCode, state.Containers.GetContainer<IMaterial>(), state.Project);

							case ShapeT1 _:
								return new TShape1Description(state.Project.ProjectInfo.CountryCode, state.Containers.GetContainer<IMaterial>(), state.Project);

							case ShapeT2 _:
								return new TShape2Description(state.Project.ProjectInfo.CountryCode, state.Containers.GetContainer<IMaterial>(), state.Project);

							case ShapeTAssym _:
								return new TShapeDescription(state.Project.ProjectInfo.CountryCode, state.Containers.GetContainer<IMaterial>(), state.Project);

							case ShapeTChamfer1 _:
								return new TShapeChamfer1Description(state.Project.ProjectInfo.CountryCode, state.Containers.GetContainer<IMaterial>(), state.Project);

							case ShapeTChamfer2 _:
								return new TShapeChamfer2Description(state.Project.ProjectInfo.CountryCode, state.Containers.GetContainer<IMaterial>(), state.Project);

							case ShapeTrev _:
								return new TShapeRevDescription(state.Project.ProjectInfo.CountryCode, state.Containers.GetContainer<IMaterial>(), state.Project);

							case ShapeTrev1 _:
								return new TShapeRev1Description(state.Project.ProjectInfo.CountryCode, state.Containers.GetContainer<IMaterial>(), state.Project);

							case ShapeTrev2 _:
								return new TShapeRev2Description(state.Project.ProjectInfo.CountryCode, state.Containers.GetContainer<IMaterial>(), state.Project);

							case ShapeTBase _:
								return new TShapeDescription(state.Project.ProjectInfo.CountryCode, state.Containers.GetContainer<IMaterial>(), state.Project);

							case ShapeTAssymRev _:
								return new TShapeRevDescription(state.Project.ProjectInfo.CountryCode, state.Containers.GetContainer<IMaterial>(), state.Project);

							case ShapeTT _:
								return new TTShapeDescription(state.Project.ProjectInfo.CountryCode, state.Containers.GetContainer<IMaterial>(), state.Project);

							case ShapeTT1 _:
								return new TTShape1Description(state.Project.ProjectInfo.CountryCode, state.Containers.GetContainer<IMaterial>(), state.Project);

							case ShapeL _:
								return new LShapeDescription(state.Project.ProjectInfo.CountryCode, state.Containers.GetContainer<IMaterial>(), state.Project);

							case ShapeLl _:
								return new LShapeRevDescription(state.Project.ProjectInfo.CountryCode, state.Containers.GetContainer<IMaterial>(), state.Project);

							case ShapeU _:
								return new UShapeDescription(state.Project.ProjectInfo.CountryCode, state.Containers.GetContainer<IMaterial>(), state.Project);

							case ShapeS _:
								return new SShapeDescription(state.Project.ProjectInfo.CountryCode, state.Containers.GetContainer<IMaterial>(), state.Project);

							case ShapeOHollow _:
								return new OShapeDescription(state.Project.ProjectInfo.CountryCode, state.Containers.GetContainer<IMaterial>(), state.Project);

							case ShapeOctagon _:
								return new OShapeDescription(state.Project.ProjectInfo.CountryCode, state.Containers.GetContainer<IMaterial>(), state.Project);

							case ShapeAnnulusSector _:
								return new AnnulusSectorShapeDescription(state.Project.ProjectInfo.CountryCode, state.Containers.GetContainer<IMaterial>(), state.Project);

							case ShapeOval _:
								return new OvalShapeDescription(state.Project.ProjectInfo.CountryCode, state.Containers.GetContainer<IMaterial>(), state.Project);

							case ShapeOPoly _:
								return new OShapeDescription(state.Project.ProjectInfo.CountryCode, state.Containers.GetContainer<IMaterial>(), state.Project);

							case Rectangle2D _:
								return new RectangleDescription(state.Project.ProjectInfo.CountryCode, state.Containers.GetContainer<IMaterial>(), state.Project);
						}
						// A geometry that matches no case leaves the switch here and gets
						// UnknownDescription below.
						break;
					}

				// All six simple rolled kinds share one template.
				case CrossSectionType.RolledI:
				case CrossSectionType.RolledAngle:
				case CrossSectionType.RolledT:
				case CrossSectionType.RolledU:
				case CrossSectionType.RolledCHS:
				case CrossSectionType.RolledRHS:
					return new SimplyRolledDescription(state.Project.ProjectInfo.CountryCode, state.Containers.GetContainer<IMaterial>(), state.Project);

				case CrossSectionType.RolledDoubleUo:
					return new _2UoDescription(state.Project.ProjectInfo.CountryCode, state.Containers.GetContainer<IMaterial>(), state.Project);

				case CrossSectionType.RolledDoubleUc:
					return new _2UcDescription(state.Project.ProjectInfo.CountryCode, state.Containers.GetContainer<IMaterial>(), state.Project);

				case CrossSectionType.RolledDoubleLt:
					return new _2ltDescription(state.Project.ProjectInfo.CountryCode, state.Containers.GetContainer<IMaterial>(), state.Project);

				case CrossSectionType.RolledTI:
					return new RolledTIDescription(state.Project.ProjectInfo.CountryCode, state.Containers.GetContainer<IMaterial>(), state.Project);

				case CrossSectionType.RolledTIPar:
					return new RolledTIParDescription(state.Project.ProjectInfo.CountryCode, state.Containers.GetContainer<IMaterial>(), state.Project);

				case CrossSectionType.RolledIPar:
					return new RolledIParDescription(state.Project.ProjectInfo.CountryCode, state.Containers.GetContainer<IMaterial>(), state.Project);

				case CrossSectionType.RolledUPar:
					return new RolledUParDescription(state.Project.ProjectInfo.CountryCode, state.Containers.GetContainer<IMaterial>(), state.Project);

				case CrossSectionType.RolledLPar:
					return new RolledLParDescription(state.Project.ProjectInfo.CountryCode, state.Containers.GetContainer<IMaterial>(), state.Project);

				case CrossSectionType.BoxFl:
					return new BoxFiDescription(state.Project.ProjectInfo.CountryCode, state.Containers.GetContainer<IMaterial>(), state.Project);

				case CrossSectionType.BoxWeb:
					return new BoxWebDescription(state.Project.ProjectInfo.CountryCode, state.Containers.GetContainer<IMaterial>(), state.Project);

				case CrossSectionType.Box2I:
					return new Box2IDescription(state.Project.ProjectInfo.CountryCode, state.Containers.GetContainer<IMaterial>(), state.Project);

				case CrossSectionType.Box2U:
					return new Box2UDescription(state.Project.ProjectInfo.CountryCode, state.Containers.GetContainer<IMaterial>(), state.Project);

				case CrossSectionType.BoxDelta:
					return new BoxDeltaDescription(state.Project.ProjectInfo.CountryCode, state.Containers.GetContainer<IMaterial>(), state.Project);

				case CrossSectionType.Box2L:
					return new Box2LDescription(state.Project.ProjectInfo.CountryCode, state.Containers.GetContainer<IMaterial>(), state.Project);

				case CrossSectionType.Box4L:
					return new Box4LDescription(state.Project.ProjectInfo.CountryCode, state.Containers.GetContainer<IMaterial>(), state.Project);

				case CrossSectionType.WeldedL:
					return new LwDescription(state.Project.ProjectInfo.CountryCode, state.Containers.GetContainer<IMaterial>(), state.Project);

				case CrossSectionType.WeldedT:
					return new TwDescription(state.Project.ProjectInfo.CountryCode, state.Containers.GetContainer<IMaterial>(), state.Project);

				case CrossSectionType.WeldedI:
					return new IwDescription(state.Project.ProjectInfo.CountryCode, state.Containers.GetContainer<IMaterial>(), state.Project);

				case CrossSectionType.O:
					return new OShapeDescription(state.Project.ProjectInfo.CountryCode, state.Containers.GetContainer<IMaterial>(), state.Project);

				case CrossSectionType.Rectangle:
					return new RectangleDescription(state.Project.ProjectInfo.CountryCode, state.Containers.GetContainer<IMaterial>(), state.Project);

				case CrossSectionType.Oval:
					return new OvalShapeDescription(state.Project.ProjectInfo.CountryCode, state.Containers.GetContainer<IMaterial>(), state.Project);

				// General, general steel and general concrete sections share one template.
				case CrossSectionType.General:
				case CrossSectionType.GeneralSteel:
				case CrossSectionType.GeneralConcrete:
					return new GeneralDescription(state.Project.ProjectInfo.CountryCode, state.Containers.GetContainer<IMaterial>(), state.Project);

				case CrossSectionType.BuiltUpIPar:
					return new RolledIParDescription(state.Project.ProjectInfo.CountryCode, state.Containers.GetContainer<IMaterial>(), state.Project);

				case CrossSectionType.Trapezoid:
					return new TrapezoidShapeDescription(state.Project.ProjectInfo.CountryCode, state.Containers.GetContainer<IMaterial>(), state.Project);

				case CrossSectionType.CompositeBeamIGen:
					return new CompositeBeamShapeIgenDescription(state.Project.ProjectInfo.CountryCode, state.Containers.GetContainer<IMaterial>(), state.Project);

				case CrossSectionType.ColdFormedZ:
					return new CFZDescription(state.Project.ProjectInfo.CountryCode, state.Containers.GetContainer<IMaterial>(), state.Project);

				case CrossSectionType.ColdFormedZed:
					return new CFZedDescription(state.Project.ProjectInfo.CountryCode, state.Containers.GetContainer<IMaterial>(), state.Project);

				case CrossSectionType.ColdFormedSigma:
					return new CFSigmaDescription(state.Project.ProjectInfo.CountryCode, state.Containers.GetContainer<IMaterial>(), state.Project);

				case CrossSectionType.ColdFormedC:
					return new CFCDescription(state.Project.ProjectInfo.CountryCode, state.Containers.GetContainer<IMaterial>(), state.Project);

				case CrossSectionType.ColdFormedU:
					return new CFUDescription(state.Project.ProjectInfo.CountryCode, state.Containers.GetContainer<IMaterial>(), state.Project);

				case CrossSectionType.ColdFormedL:
					return new CFLDescription(state.Project.ProjectInfo.CountryCode, state.Containers.GetContainer<IMaterial>(), state.Project);

				case CrossSectionType.ColdFormedRHS:
					return new CFRHSDescription(state.Project.ProjectInfo.CountryCode, state.Containers.GetContainer<IMaterial>(), state.Project);

				case CrossSectionType.ColdFormedOmega:
					return new CFOmegaDescription(state.Project.ProjectInfo.CountryCode, state.Containers.GetContainer<IMaterial>(), state.Project);

				// Cold-formed delta reuses the box delta template.
				case CrossSectionType.ColdFormedDelta:
					return new BoxDeltaDescription(state.Project.ProjectInfo.CountryCode, state.Containers.GetContainer<IMaterial>(), state.Project);

				case CrossSectionType.ColdFormedTriangle:
					return new BoxTriangleDescription(state.Project.ProjectInfo.CountryCode, state.Containers.GetContainer<IMaterial>(), state.Project);

				case CrossSectionType.ColdFormedCHS:
					return new CFCHSDescription(state.Project.ProjectInfo.CountryCode, state.Containers.GetContainer<IMaterial>(), state.Project);

				case CrossSectionType.ColdFormedHat:
					return new CFHatDescription(state.Project.ProjectInfo.CountryCode, state.Containers.GetContainer<IMaterial>(), state.Project);

				case CrossSectionType.ColdFormedLGen:
					return new CFLgenDescription(state.Project.ProjectInfo.CountryCode, state.Containers.GetContainer<IMaterial>(), state.Project);

				case CrossSectionType.ColdFormedGeneral:
					return new CFGeneralDescription(state.Project.ProjectInfo.CountryCode, state.Containers.GetContainer<IMaterial>(), state.Project);
			}

			// Reached for any CrossSectionType without a case and for one-component geometry that
			// matched nothing.
			return new UnknownDescription(state.Project.ProjectInfo.CountryCode, state.Containers.GetContainer<IMaterial>(), state.Project);
		}

		/// <summary>
		/// Chooses the template for any model item by its runtime type: country-specific steel and
		/// concrete templates, bolt grades, bolt assemblies, timber, and cross-sections through
		/// DecideOnCrossSectionDescription. Only the bolt assembly and cross-section templates use
		/// the store state; the rest take no arguments. Any other type throws, and a null item
		/// reaches the default case, where GetType throws.
		/// </summary>
		private object DecideOnDescription(IModelItem item)
		{
			State state = this.store.GetState();

			switch (item)
			{
				case IMatSteelASTM _:
					return new PropertyGrid.DescriptionTemplates.Country_Specific.ASTM.SteelDescription();
				case IMatSteelAUS _:
					return new PropertyGrid.DescriptionTemplates.Country_Specific.AUS.SteelDescription();
				case IMatSteelCAN _:
					return new PropertyGrid.DescriptionTemplates.Country_Specific.CAN.SteelDescription();
				case IMatSteelECEN _:
					return new PropertyGrid.DescriptionTemplates.Country_Specific.ECEN.SteelDescription();
				case IMatSteelCHN _:
					return new PropertyGrid.DescriptionTemplates.Country_Specific.CHN.SteelDescription();
				case IMatSteelRUS _:
					return new PropertyGrid.DescriptionTemplates.Country_Specific.RUS.SteelDescription();
				case IMatSteelSIA _:
					return new PropertyGrid.DescriptionTemplates.Country_Specific.SIA.SteelDescription();
				case IMatSteelHKG _:
					return new PropertyGrid.DescriptionTemplates.Country_Specific.HKG.SteelDescription();
				case IMatSteelIND _:
					return new PropertyGrid.DescriptionTemplates.Country_Specific.IND.SteelDescription();
				case IMatConcreteACI _:
					return new PropertyGrid.DescriptionTemplates.Country_Specific.ACI.ConcreteDescription();
				case IMatConcreteAUS _:
					return new PropertyGrid.DescriptionTemplates.Country_Specific.AUS.ConcreteDescription();
				case IMatConcreteCAN _:
					return new PropertyGrid.DescriptionTemplates.Country_Specific.CAN.ConcreteDescription();
				case IMatConcreteECEN _:
					return new PropertyGrid.DescriptionTemplates.Country_Specific.ECEN.ConcreteDescription();
				case IMatConcreteCHN _:
					return new PropertyGrid.DescriptionTemplates.Country_Specific.CHN.ConcreteDescription();
				case IMatConcreteRUS _:
					return new PropertyGrid.DescriptionTemplates.Country_Specific.RUS.ConcreteDescription();
				case IMatConcreteSIA _:
					return new PropertyGrid.DescriptionTemplates.Country_Specific.SIA.ConcreteDescription();
				case IMatConcreteHKG _:
					return new PropertyGrid.DescriptionTemplates.Country_Specific.HKG.ConcreteDescription();
				case IMatConcreteIND _:
					return new PropertyGrid.DescriptionTemplates.Country_Specific.IND.ConcreteDescription();
				// The HKG bolt grade case comes before the general one because the first matching
				// case wins.
				case IMatBoltGradeHKG _:
					return new BoltGradeHKGDescription();
				case IMatBoltGrade _:
					return new BoltGradeDescription();
				case IBoltAssembly _:
					return new BoltAssemblyDescription(state.Project.ProjectInfo.CountryCode, state.Containers.GetContainer<IMaterial>(), state.Project);
				case ICrossSection cross:
					return this.DecideOnCrossSectionDescription(cross);
				case IMatTimber _:
					return new TimberDescription();
				default:
					// OnStateChanged lets this exception escape, so an unsupported item stops the
					// rest of that update, including the SetEditEnabled dispatch.
					throw new Exception(string.Format("Unsupported type {0}", item.GetType()));
			}
		}

		/// <summary>
		/// Turns an edit signalled by the view into store updates.
		/// </summary>
		private void OnEditedChanged()
		{
			if (this.IsEdited)
			{
				// Writing the field skips SetProperty, so no change notification is raised and
				// this handler is not entered again. The flag is cleared first, so an edit that
				// throws does not block the next one.
				this.isEdited = false;
				// When the edit came with a material and the shown item is a cross-section or bolt
				// assembly, that material is sent as its own update before the item.
				if (this.IsEditedArgs is AddMaterialEventArgs args)
				{
					if (this.DataModel is ICrossSection)
					{
						// Containers is read again from the store for each dispatch rather than
						// kept from an earlier call.
						this.store.Dispatch(LibraryActions.UpdateItem(args.Material, this.store.GetState().Containers));
					}
					else if (this.DataModel is IBoltAssembly)
					{
						this.store.Dispatch(LibraryActions.UpdateItem(args.Material, this.store.GetState().Containers));
					}
				}
				// Within this branch the shown item is dispatched whatever IsEditedArgs holds; the
				// cast requires DataModel to implement IModelItem.
				this.store.Dispatch(LibraryActions.UpdateItem((IModelItem)this.DataModel, this.store.GetState().Containers));
			}
		}

		/// <summary>
		/// Rebuilds the panel from the new state. It looks up the selected item by Id in the
		/// container for its kind, sets the title and edit permission, and draws cross-sections
		/// into a fresh scene. It then sets the item, description and edit flag in that order;
		/// DataModel must hold the final value before DecideOnDescription reads it.
		/// </summary>
		private void OnStateChanged(State obj)
        {
			// The 2D scene is filled only in the cross-section branch; for materials and bolt
			// assemblies an empty scene is drawn.
			Scene2D scene = new Scene2D();
			this.Scene = new SyneLin.Common.PlugIn.Drawing2DControl();

			// With nothing selected, the method returns before drawing and before dispatching
			// SetEditEnabled, so the edit flag in the store keeps its last value.
			if (obj.SelectedItem == null)
			{
				this.DataModel = null;
				this.SelectedItem = null;
				this.Description = null;
				this.Title = "";
				return;
			}

			// Each branch below either sets this or throws; only user-defined materials end up
			// editable.
			bool enableEdit = true;
			switch (obj.SelectedItem.Type)
			{
				case SelectedItemType.Material:
					{
						// FirstOrDefault takes the first material whose Id matches the selection.
						this.DataModel = obj.Containers.GetContainer<IMaterial>().FirstOrDefault(x => x.Id == obj.SelectedItem.Id);
						this.Title = string.Concat(Resources.Material, " - ", ((IModelItem)this.DataModel).Name);
						// Materials that are not user defined become non-editable through the
						// SetEditEnabled dispatch at the end.
						enableEdit = ((IMaterial)this.DataModel).IsUserDefined;
						break;
					}
				case SelectedItemType.CrossSection:
					{
						this.DataModel = obj.Containers.GetContainer<ICrossSection>().FirstOrDefault(x => x.Id == obj.SelectedItem.Id);
						this.Title = string.Concat(Resources.CrossSection, " - ", ((IModelItem)this.DataModel).Name);
						// Draws the section into the local scene using the rotation property.
						CrossSectionDrawing.Draw((ICrossSection)this.DataModel, scene, new CrossSectionDrawingStyle(true), false, null, true, true, null, this.rotation, null);
						enableEdit = false;
						break;
					}
				case SelectedItemType.BoltAssembly:
					{
						this.DataModel = obj.Containers.GetContainer<IBoltAssembly>().FirstOrDefault(x => x.Id == obj.SelectedItem.Id);
						this.Title = string.Concat(Resources.BoltAssembly, " - ", ((IModelItem)this.DataModel).Name);
						enableEdit = false;
						break;
					}
				// Any other selection kind throws before DataModel is replaced, but after a new
				// empty Scene has already been assigned.
				default:
					throw new Exception(string.Format("Unsupported type {0}", obj.SelectedItem.Type));
			}
			// From here on, DataModel is the value returned by CreateShallowCopy2, and that value
			// is what the grid binds to and what OnEditedChanged dispatches.
			this.DataModel = ModelItemHelper.CreateShallowCopy2<IModelItem>((IModelItem)this.DataModel);
			// The lambda hands the prepared scene to the control's drawing callback.
			this.Scene.Draw(draw => draw(scene), FlagAlignment.None);
			// Scene still refers to the control set at the top of the method, so the setter would
			// raise nothing; this explicit notification makes bindings pick up the drawn content.
			this.RaisePropertyChanged("Scene");
			// SelectedItem and DataModel refer to the same object after this line.
			this.SelectedItem = this.DataModel;
			this.Description = this.DecideOnDescription((IModelItem)this.DataModel);
			// Cross-sections and bolt assemblies always disable editing; materials enable it only
			// when they are user defined.
			this.store.Dispatch(LibraryActions.SetEditEnabled(enableEdit));
		}

		/// <summary>
		/// Runs on read-only changes and applies the new flag to whatever item is shown at that
		/// moment. For a material it sets the material's own IsReadOnly as well as the view
		/// model's; any other item kind leaves the view model flag false.
		/// </summary>
		private void ReadOnlyChange(State obj)
        {
			if (this.DataModel is IMaterial m)
			{
				m.IsReadOnly = obj.IsReadOnly;
                this.IsReadOnly = obj.IsReadOnly;
			} else
            {
				this.IsReadOnly = false;
			}
		}
	}
}
