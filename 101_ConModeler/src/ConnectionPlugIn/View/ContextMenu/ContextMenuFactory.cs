/*
 * Builds WPF context menus for entities picked in the 3D scene, and view and snapshot menus
 * through CreateContextMenuForSocialMedia. CreateContextMenuFor3DSceneEntity dispatches on entity
 * type to a builder for that type. Each builder looks up the entity's operation in the design
 * task, adds a disabled bold caption, then embeds EditorService editors filtered by property type,
 * visibility and part-type map. Command entries are MenuItems whose Command is bound by name to a
 * property of the EntityContextMenuVM through CreateCommandMenuItem. Part-type maps come from a
 * LibCommandFactory that is built lazily and cached in a static field.
 */
using ConModeler.ConnectionPlugIn.DataContract;
using ConModeler.ConnectionPlugIn.LibCommand;
using ConModeler.ConnectionPlugIn.PreDesign;
using ConModeler.ConnectionPlugIn.View.Helpers;
using ConModeler.Properties;
using SyneLin;
using SyneLin.Connections;
using SyneLin.Connections.Model;
using SyneLin.Connections.PDesign;
using SyneLin.Controls.PropertyGrid;
using SyneLin.WsBase;
using SyneLin.WsLib;
using SyneLin.WsLib.PlugIn;
using SyneLin.WsLibCssClient;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using Unity;

namespace ConModeler.ConnectionPlugIn.View.ContextMenu {
    public static class ContextMenuFactory {

        /// <summary>
        /// Created on the first call of GetFakeCommandFactory and then reused for every menu built
        /// here.
        /// </summary>
        private static LibCommandFactory fakeCommandFactory;

        internal static System.Windows.Controls.ContextMenu CreateContextMenuFor3DSceneEntity(CMEntityInfo entity, EntityContextMenuVM vm) {
            // && binds tighter than ||, so this branch takes child plates (ParentEntityID > 0) and
            // clipping planes. It must come before the ePlate branch below, which then sees only
            // plates without a parent. Types that match no branch get null.
            if(entity.EntityType == EntityType.ePlate && entity.ParentEntityID > 0 || entity.EntityType == EntityType.eClippingPlane) {
                // Clipping planes keep their OperationID as the member id, while a child plate
                // switches to its parent, so the menu describes the owning member.
                int selectedMemberId = entity.OperationID;
                if(entity.EntityType == EntityType.ePlate && entity.ParentEntityID > 0) {
                    selectedMemberId = entity.ParentEntityID;
                }
                // Only this menu gets a Uid; the other branches leave it unset.
                System.Windows.Controls.ContextMenu contextMenu = new System.Windows.Controls.ContextMenu { Uid = "3DSceneDialogOption" };
                AddContextMenuForBeam(contextMenu, selectedMemberId, entity, vm);
                return contextMenu;
            }
            else if(entity.EntityType == EntityType.eBolt) {
                System.Windows.Controls.ContextMenu contextMenu = new System.Windows.Controls.ContextMenu();
                AddContextMenuForBA(contextMenu, entity, vm);
                return contextMenu;
            }
            else if(entity.EntityType == EntityType.eWeld) {
                System.Windows.Controls.ContextMenu contextMenu = new System.Windows.Controls.ContextMenu();
                AddContextMenuForWeld(contextMenu, entity, vm);
                return contextMenu;
            }
            else if(entity.EntityType == EntityType.ePlate) {
                System.Windows.Controls.ContextMenu contextMenu = new System.Windows.Controls.ContextMenu();
                AddContextMenuForPlate(contextMenu, entity, vm);
                return contextMenu;
            }

            return null;
        }

        private static void AddContextMenuForPlate(System.Windows.Controls.ContextMenu contextMenu, CMEntityInfo plateEntity, EntityContextMenuVM vm) {
            // Finds the plate's operation in the design task by OperationID. If none matches, no
            // caption or editors are added, but the Editor command is still appended.
            OpCommandVM plateLibVM = vm.MainVM.GetChild<TaskDesignVM>(TaskIdent.Design.ToString()).OpCommands.List.FirstOrDefault(op => op.Id == plateEntity.OperationID);
            // prop for plate thickness:
            if(plateLibVM != null) {
                // The property map links property ids to connection part types; it is read from a
                // command made by the cached factory, not from plateLibVM itself.
                var propMap = GetFakeCommandFactory().CreateType(plateLibVM.Wrapper.CommandId).GetPropertyMap();
                var header = new System.Windows.Controls.TextBlock();
                Bold run = new Bold(new Run(plateLibVM.Name));
                header.Inlines.Add(run);
                header.IsEnabled = false;
                contextMenu.Items.Add(new System.Windows.Controls.MenuItem() { Header = header, IsEnabled = false });
                foreach(IPropertyGridItem prop in plateLibVM.PropertyCollection) {
                    // The exact type comparison skips subclasses of PlateThicknessProperty, and
                    // properties with Show false are skipped too.
                    if(prop.GetType() == typeof(PlateThicknessProperty) && prop.Show) {
                        int propID = (prop as WsLibPropertyItem).Id;
                        var pr = propMap.FirstOrDefault((ConModeler.ConnectionPlugIn.LibCommand.PropertyMapItem propItem) => propItem.PropertyID == propID);
                        // An editor is shown when the property has no map entry, when the entry
                        // has PartType None, or when its flags overlap the plate's. For example,
                        // entry flags A|B with plate flag B give a nonzero AND and pass, while
                        // plate flag C fails.
                        if(pr == null || pr.PartType == ConnectionPartType.None || (pr.PartType & plateEntity.PartType) != ConnectionPartType.None) {
                            PropertyGridLabel label = new PropertyGridLabel() { Content = new TextBlock { Text = prop.DisplayName }, IsTabStop = false };
                            SyneLin.Controls.PropertyGrid.ValueEditorBase editor = EditorService.GetEditor(prop, label);
                            PGEditorContainer c = new PGEditorContainer();
                            c.Header = prop.DisplayName;
                            c.Editor = editor;
                            MenuItem item = new System.Windows.Controls.MenuItem() { Header = c };
                            // Keyboard focus lands on the MenuItem, not on the embedded editor;
                            // forwarding it lets typing go straight into the value field.
                            item.GotFocus += (sender, arg) => {
                                editor.SetFocus();
                            };
                            contextMenu.Items.Add(item);
                        }
                    }
                }
            }
            contextMenu.Items.Add(CreateCommandMenuItem(Resource.Editor, "PlateEditorCommand", plateEntity, vm));
            // for possible getting plane entity id purpose when creating clipping box
            if(LineTree.DisposeDisk(29)) {
                contextMenu.Items.Add(CreateCommandMenuItem(Resource.CreateClippingBox, nameof(CreateClippingBoxCommand), plateEntity, vm));
                contextMenu.Items.Add(CreateCommandMenuItem(Resource.DeleteClippingBox, nameof(DeleteClippingBoxCommand), plateEntity, vm));
            }
        }

        /// <summary>
        /// With exactly one pre-design category, returns a single item bound to PreDesignCommand.
        /// Otherwise it returns a parent item with one child per category, headed by
        /// PreDesignCategoryConverter's text, and that parent is empty when there are no
        /// categories. Each command parameter is a tuple of the operation and its category.
        /// </summary>
        private static System.Windows.Controls.MenuItem CreateMenuForPreDesign(System.Windows.Controls.ContextMenu contextMenu, CMEntityInfo plateEntity, EntityContextMenuVM vm) {
            OpCommandVM plateLibVM = vm.MainVM.DesignVM.OpCommands.List.FirstOrDefault((OpCommandVM op) => op.Id == plateEntity.OperationID);
            IPreDesignCategoryProvider preDesignCategoryProvider = vm.MainVM.Container.Resolve<IPreDesignCategoryProvider>();
            PreDesignCategoryConverter converter = new PreDesignCategoryConverter();
            System.Collections.Generic.IList<Category> categories = preDesignCategoryProvider.GetCategories(plateLibVM.Wrapper.CommandId);
            if(categories.Count == 1) {
                return CreateCommandMenuItem(Resource.PreDesign, "PreDesignCommand", new Tuple<OpCommandVM, Category>(plateLibVM, categories[0]), vm);
            } else {
                MenuItem item = new MenuItem() { Header = Resource.PreDesign };
                foreach(Category category in preDesignCategoryProvider.GetCategories(plateLibVM.Wrapper.CommandId)) {
                    item.Items.Add(CreateCommandMenuItem((converter.Convert(category, typeof(string), null, null)).ToString(), "PreDesignCommand", new Tuple<OpCommandVM, Category>(plateLibVM, category), vm));
                }
                return item;
            }
        }
        
        // beam
        private static void AddContextMenuForBeam(System.Windows.Controls.ContextMenu contextMenu, int connectedMember, CMEntityInfo entity, EntityContextMenuVM vm) {
            bool isMaterial = false;
            // Any of bits 28–30 set marks the id as a material reference. For example, 0x10000005
            // sets isMaterial, and its low 16 bits give operation id 5 below, while a plain member
            // id such as 12 takes the member path.
            if((connectedMember & 0x70000000) > 0) {
                isMaterial = true;
            }
            BeamVM beam = vm.MainVM.Beams.List.FirstOrDefault<BeamVM>(bm => bm.Id == connectedMember);
            if(beam != null) {
                // The member's section editors come first and are added to the menu directly, not
                // wrapped in MenuItems. The caption and a separator follow, so the caption sits
                // below its editors.
                foreach(IPropertyGridItem prop in beam.PropertyCollection) {
                    if(prop.GetType() == typeof(CssPropertyVM)) {
                        // PropertyGridLabel - PLabel does not display attribute IsTabStop
                        PropertyGridLabel label = new PropertyGridLabel() { Content = new TextBlock { Text = prop.DisplayName }, IsTabStop = false };
                        SyneLin.Controls.PropertyGrid.ValueEditorBase editor = EditorService.GetEditor(prop, label);
                        // Member section editors are read-only in NoDesign user mode; the material
                        // editors below have no such check.
                        editor.IsEnabled = !SharedAppData.IsAppUserMode(AppUserModeType.NoDesign);
                        contextMenu.Items.Add(editor);
                    }
                }
                var header = new System.Windows.Controls.TextBlock();
                Bold run = new Bold(new Run(Resource.Member + " " + beam.Name));
                header.Inlines.Add(run);
                header.IsEnabled = false;
                contextMenu.Items.Add(new System.Windows.Controls.MenuItem() { Header = header, IsEnabled = false });
                contextMenu.Items.Add(new System.Windows.Controls.Separator());
            }
            if(isMaterial) {
                OpCommandVM cssLibVM = vm.MainVM.GetChild<TaskDesignVM>(TaskIdent.Design.ToString()).
                    OpCommands.List.FirstOrDefault<OpCommandVM>(op => op.Id == (connectedMember & 0xFFFF));
                if(cssLibVM != null) {
                    // For this one command id the method returns before adding its caption, so no
                    // material caption, editors or clipping-box items appear.
                    if(cssLibVM.Wrapper.CommandId == new Guid("eb8a86f6-89cc-4060-9cd1-82fc24eb5c1e")) {
                        return;
                    }
                    var header = new System.Windows.Controls.TextBlock();
                    Bold run = new Bold(new Run(cssLibVM.Name));
                    header.Inlines.Add(run);
                    header.IsEnabled = false;
                    contextMenu.Items.Add(new System.Windows.Controls.MenuItem() { Header = header, IsEnabled = false });
                    foreach(IPropertyGridItem prop in cssLibVM.PropertyCollection) {
                        if(prop.GetType() == typeof(CssPropertyVM)) {
                            PropertyGridLabel label = new PropertyGridLabel() { Content = new TextBlock { Text = prop.DisplayName }, IsTabStop = false };
                            SyneLin.Controls.PropertyGrid.ValueEditorBase editor = EditorService.GetEditor(prop, label);
                            contextMenu.Items.Add(editor);
                        }
                    }
                }
            }
            // Every member command takes the member id as its parameter and carries its own Uid,
            // passed as the last argument of CreateCommandMenuItem.
            if(!isMaterial) {
                contextMenu.Items.Add(CreateCommandMenuItem(Resource.Menu_ConnectTo, nameof(ConnectToCommand), connectedMember, vm, "ConnectTo3DSceneDialogOption"));
                contextMenu.Items.Add(CreateCommandMenuItem(Resource.Menu_Anchor, nameof(AnchorCommand), connectedMember, vm, "Anchor3DSceneDialogOption"));
                contextMenu.Items.Add(CreateCommandMenuItem(Resource.Menu_Modify, nameof(ModifyCommand), connectedMember, vm, "Modify3DSceneDialogOption"));
                contextMenu.Items.Add(CreateCommandMenuItem(Resource.Menu_Clean, nameof(CleanMemberCommand), connectedMember, vm, "Clean3DSceneDialogOption"));
                contextMenu.Items.Add(new System.Windows.Controls.Separator());
                SetBearingToStringConverter converter = new SetBearingToStringConverter();
                // The SetAsBearing header is text converted from the AnalysisCheck setting at the
                // moment the menu is built.
                contextMenu.Items.Add(CreateCommandMenuItem((converter.Convert(vm.MainVM.Data.HeaderData.AnalysisCheck, typeof(string), null, null)).ToString(), nameof(SetAsBearingCommand), connectedMember, vm));
            }
            // clipping box - only for plate, need entiti PlaneId
            if(entity.EntityType == EntityType.ePlate && entity.ParentEntityID > 0 && LineTree.DisposeDisk(29)) {
                contextMenu.Items.Add(CreateCommandMenuItem(Resource.CreateClippingBox, nameof(CreateClippingBoxCommand), entity, vm));
                contextMenu.Items.Add(CreateCommandMenuItem(Resource.DeleteClippingBox, nameof(DeleteClippingBoxCommand), entity, vm));
            }
        }

        // Social media
        internal static System.Windows.Controls.ContextMenu CreateContextMenuForSocialMedia(CMEntityInfo entity, EntityContextMenuVM vm) {
            // Fast views come first, so the bitmap items then add a separator because the menu is
            // no longer empty.
            System.Windows.Controls.ContextMenu contextMenu = new System.Windows.Controls.ContextMenu();
            AddFastViewItems(vm, contextMenu);
            AddSave3DViewToBitmap(vm, contextMenu);
            return contextMenu;
        }

        private static void AddSave3DViewToBitmap(EntityContextMenuVM vm, System.Windows.Controls.ContextMenu myMenu) {
            // Adds a separator only when earlier items exist, so a menu never starts with one; on
            // a fresh menu this adds nothing.
            if(myMenu.Items.Count > 0) {
                myMenu.Items.Add(new System.Windows.Controls.Separator());
            }
            // Tests the raw bit on AppUserMode; the header here is a literal string, not a
            // resource.
            if((SharedAppData.AppUserMode & (UInt32)AppUserModeType.WriteBitmapTest) > 0) {
                myMenu.Items.Add(CreateCommandMenuItem("Ulož pohled do bitmapy", nameof(Save3DViewIntoBitmapCommand), null, vm));
            }

            if(SharedAppData.IsAppUserMode(AppUserModeType.ShowEntitiInfoInSnapshotMenu)) {
                // Uses the same command as the bitmap item, told apart only by the "info"
                // parameter (the item above passes null).
                myMenu.Items.Add(CreateCommandMenuItem("Informace o scéně", nameof(Save3DViewIntoBitmapCommand), "info", vm));
            }
        }

        private static void AddFastViewItems(EntityContextMenuVM vm, System.Windows.Controls.ContextMenu myMenu) {
            if(myMenu.Items.Count > 0) {
                myMenu.Items.Add(new System.Windows.Controls.Separator());
            }
            // Each view item binds FastViewCommand and passes an eSceneView value that selects
            // Home, X, Y or Z.
            MenuItem homeView = CreateCommandMenuItem(Resource.Menu_ViewHome, nameof(FastViewCommand), eSceneView.Home, vm);
            myMenu.Items.Add(homeView);
            MenuItem xView = CreateCommandMenuItem(Resource.Menu_ViewX, nameof(FastViewCommand), eSceneView.X, vm);
            myMenu.Items.Add(xView);
            MenuItem yView = CreateCommandMenuItem(Resource.Menu_ViewY, nameof(FastViewCommand), eSceneView.Y, vm);
            myMenu.Items.Add(yView);
            MenuItem zView = CreateCommandMenuItem(Resource.Menu_ViewZ, nameof(FastViewCommand), eSceneView.Z, vm);
            myMenu.Items.Add(zView);
        }

        private static void AddContextMenuForWeld(System.Windows.Controls.ContextMenu contextMenu, CMEntityInfo weldEntity, EntityContextMenuVM vm) {
            ConnectionPartType plateInWeldType = ConnectionPartType.None;
            // The plate part type comes from the second associated entity, which needs at least
            // two entries. When no plate is found it stays None, so the overlap test below fails,
            // and only properties without a map entry or with PartType None are shown.
            if(weldEntity.AssociatedEntities != null && weldEntity.AssociatedEntities[1] != null && weldEntity.AssociatedEntities[1].EntityType == EntityType.ePlate) {
                plateInWeldType = weldEntity.AssociatedEntities[1].PartType;
            }
            OpCommandVM weldLibVM = vm.MainVM.GetChild<TaskDesignVM>(TaskIdent.Design.ToString()).OpCommands.List.FirstOrDefault(op => op.Id == weldEntity.OperationID);
            if(weldLibVM != null) {
                var propMap = GetFakeCommandFactory().CreateType(weldLibVM.Wrapper.CommandId).GetPropertyMap();
                var header = new System.Windows.Controls.TextBlock();
                Bold run = new Bold(new Run(weldLibVM.Name));
                header.Inlines.Add(run);
                header.IsEnabled = false;
                contextMenu.Items.Add(new System.Windows.Controls.MenuItem() { Header = header, IsEnabled = false });
                foreach(IPropertyGridItem prop in weldLibVM.PropertyCollection) {
                    // Both weld property view-model types are accepted, each matched by exact
                    // type.
                    if(prop.GetType() == typeof(WeldDataPropertyVM) || prop.GetType() == typeof(WeldDataPropertyCodeDependVM)) {
                        if(prop.Show) {
                            int propID = (prop as WsLibPropertyItem).Id;
                            var pr = propMap.FirstOrDefault((ConModeler.ConnectionPlugIn.LibCommand.PropertyMapItem propItem) => propItem.PropertyID == propID);
                            if(pr == null || pr.PartType == ConnectionPartType.None || (pr.PartType & plateInWeldType) != ConnectionPartType.None) {
                                PropertyGridLabel label = new PropertyGridLabel() { Content = new TextBlock { Text = prop.DisplayName }, IsTabStop = false };
                                SyneLin.Controls.PropertyGrid.ValueEditorBase editor = EditorService.GetEditor(prop, label);
                                // Weld editors get a minimum width of 250; the plate editors above
                                // have none.
                                editor.MinWidth = 250;
                                PGEditorContainer c = new PGEditorContainer();
                                c.Header = prop.DisplayName;
                                c.Editor = editor;
                                MenuItem item = new System.Windows.Controls.MenuItem() { Header = c };
                                item.GotFocus += (sender, arg) => {
                                    editor.SetFocus();
                                };
                                contextMenu.Items.Add(item);
                            }
                        }
                    }
                }
            }
        }
        
        // steel anchor bolt
        private static void AddContextMenuForBA(System.Windows.Controls.ContextMenu contextMenu, CMEntityInfo baEntity, EntityContextMenuVM vm) {
            OpCommandVM baLibVM = vm.MainVM.GetChild<TaskDesignVM>(TaskIdent.Design.ToString()).OpCommands.List.FirstOrDefault(op => op.Id == baEntity.OperationID);
            if(baLibVM != null) {
                var header = new System.Windows.Controls.TextBlock();
                Bold run = new Bold(new Run(baLibVM.Name));
                header.Inlines.Add(run);
                header.IsEnabled = false;
                contextMenu.Items.Add(new System.Windows.Controls.MenuItem() { Header = header, IsEnabled = false });
                foreach(IPropertyGridItem prop in baLibVM.PropertyCollection) {
                    // Bolt editors are added directly, with no MenuItem wrapper and no part-type
                    // filtering, unlike plate and weld editors.
                    if(prop.GetType() == typeof(BoltAssemblyPropertyVM) && prop.Show) {
                        PropertyGridLabel label = new PropertyGridLabel() { Content = new TextBlock { Text = prop.DisplayName }, IsTabStop = false };
                        SyneLin.Controls.PropertyGrid.ValueEditorBase editor = EditorService.GetEditor(prop, label);
                        contextMenu.Items.Add(editor);
                    }
                }
            }
        }        

        private static System.Windows.Controls.MenuItem CreateCommandMenuItem(string header, string command, object commandParameter, object dataContext, string Id = "EmptyIdInContextMenuDialog")
        {
            // The Command is bound by property name on dataContext, so command must name a
            // property of the view model. Under normal WPF binding rules, a missing name leaves
            // Command unset rather than throwing.
            System.Windows.Data.Binding binding = new Binding(command) { Source = dataContext };
            // Uid defaults to a shared placeholder when the caller supplies none.
            System.Windows.Controls.MenuItem mi = new MenuItem { Header = header, CommandParameter = commandParameter, Uid = Id };
            System.Windows.Data.BindingOperations.SetBinding(mi, MenuItem.CommandProperty, binding);
            return mi;
        }

        private static LibCommandFactory GetFakeCommandFactory() {
            if(fakeCommandFactory == null) {
                // Uses a private Unity container with only an IConnectionEditorContextProvider
                // registered; in this class the factory is used just to read property maps.
                Unity.UnityContainer container = new Unity.UnityContainer();
                container.RegisterInstance<IConnectionEditorContextProvider>(new SelfConnectionEditorContextProvider(null, null, CI.ApplicationSettings.PreDesign.PreferredRounding.BoundedByAttribute));
                fakeCommandFactory = new LibCommandFactory(container, null);
            }
            return fakeCommandFactory;
        }
    }
}
