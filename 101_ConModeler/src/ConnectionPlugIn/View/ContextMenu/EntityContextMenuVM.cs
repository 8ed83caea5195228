/*
 * Backs the 3D scene's pop-up menu for an entity with WPF commands, each built once in the
 * constructor as a Prism DelegateCommand<object> whose parameter carries the clicked item: a boxed
 * member ID, a scene view, a plate or a string. Member commands either fetch the connection
 * typology through the editor DAL and open the design browser with it, or pack the container, main
 * view model and service into an argument object for a command class's Execute. Clipping-box
 * commands change the main view model's wrapper and scene setup, and their CanExecute callbacks
 * defer to the wrapper.
 */
using ConModeler.ConnectionPlugIn.Commands;
using ConModeler.ConnectionPlugIn.DAL;
using ConModeler.ConnectionPlugIn.DataContract;
using ConModeler.ConnectionPlugIn.Main;
using ConModeler.ConnectionPlugIn.Main.Commands;
using ConModeler.ConnectionPlugIn.View.Main;
using ConModeler.DEV;
using ConModeler.Properties;
using ConModeler.Shared;
using ConModeler.SolutionPlugIn.DAL;
using ConModeler.SolutionPlugIn.Main;
using SyneLin.Common.PlugIn;
using SyneLin.Connections;
using SyneLin.Connections.PDesign;
using SyneLin.Controls;
using PrideZa.ConDesignProposer;
using PrideZa.ConDesignProposer.Common;
using PrideZa.Diagnostics;
using Prism.Commands;
using System;
using System.Linq;
using Unity;

namespace ConModeler.ConnectionPlugIn.View.ContextMenu
{  
    /// <summary>
    /// Child view model of the connection editor: the base receives owner, while the separately
    /// passed mainVM is what the command handlers here act on.
    /// </summary>
    internal class EntityContextMenuVM : VMControllerChild<ConnectionEditorVM, DesignSetupDataWr, IConnectionEditorDAL>
    {
        private ConnectionEditorVM mainVM;
        private IUnityContainer container;
        private IConnectionEditorDAL service;
        private System.Windows.Input.ICommand connectToCommand;
        private System.Windows.Input.ICommand modifyCommand;
        private System.Windows.Input.ICommand setAsBearingCommand;
        private System.Windows.Input.ICommand cleanMemberCommand;
        private System.Windows.Input.ICommand anchorCommand;
        private System.Windows.Input.ICommand fastViewCommand;
        private System.Windows.Input.ICommand plateEditorCommand;
        private System.Windows.Input.ICommand createClippingBoxCommand;
        private System.Windows.Input.ICommand deleteClippingBoxCommand;
        private System.Windows.Input.ICommand preDesignCommand;
        private System.Windows.Input.ICommand save3DViewIntoBitmapCommand;
        /// <summary>
        /// Shared by all instances; records navigation-click events for menu usage and an
        /// information line each time the design browser opens.
        /// </summary>
        private static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger( "conmodeler.plugin.design" );

        /// <summary>
        /// Only the clipping-box and pre-design commands get a CanExecute predicate; the others can
        /// always run.
        /// </summary>
        public EntityContextMenuVM(ConnectionEditorVM mainVM, IUnityContainer container, IConnectionEditorDAL service, ConnectionEditorVM owner) : base(owner)
        {
            this.mainVM = mainVM;
            this.container = container;
            this.service = service;

            connectToCommand = new DelegateCommand<object>( OnConnectTo );
            modifyCommand = new DelegateCommand<object>(OnModify);
            setAsBearingCommand = new DelegateCommand<object>(OnSetAsBearing);
            cleanMemberCommand = new DelegateCommand<object>(OnCleanMember);
            anchorCommand = new DelegateCommand<object>(OnAddAnchorOnMember );
            fastViewCommand = new DelegateCommand<object>(OnFastView);
            plateEditorCommand = new DelegateCommand<object>( OnPlateEditor );
            createClippingBoxCommand = new DelegateCommand<object>( OnCreateClippingBox, CanCreateClippingBox );
            deleteClippingBoxCommand = new DelegateCommand<object>( OnDeleteClippingBox, CanDeleteClippingBox );
            preDesignCommand = new DelegateCommand<object>( OnPreDesign, CanPreDesign );
            save3DViewIntoBitmapCommand = new DelegateCommand<object>( OnSave3DViewIntoBitmap );
        }

        public ConnectionEditorVM MainVM => mainVM;

        public System.Windows.Input.ICommand ConnectToCommand => connectToCommand;

        public System.Windows.Input.ICommand ModifyCommand => modifyCommand;

        public System.Windows.Input.ICommand SetAsBearingCommand => setAsBearingCommand;

        public System.Windows.Input.ICommand CleanMemberCommand => cleanMemberCommand;

        public System.Windows.Input.ICommand AnchorCommand => anchorCommand;

        public System.Windows.Input.ICommand PreDesignCommand => preDesignCommand;

        public System.Windows.Input.ICommand FastViewCommand => fastViewCommand;

        public System.Windows.Input.ICommand PlateEditorCommand => plateEditorCommand;

        public System.Windows.Input.ICommand CreateClippingBoxCommand => createClippingBoxCommand;

        public System.Windows.Input.ICommand DeleteClippingBoxCommand => deleteClippingBoxCommand;

        public System.Windows.Input.ICommand Save3DViewIntoBitmapCommand => save3DViewIntoBitmapCommand;

        /// <summary>
        /// Starts a second pick in the 3D scene: the clicked member is kept in the argument, the
        /// floating tooltip prompts for more members, and the pick callback finishes the work.
        /// </summary>
        private void OnConnectTo( object connectedMember )
        {
            var arg = new ConnectToArg()
            {
                ConnectedMemberID = (int)connectedMember,
                Container = container,
                MainVM = mainVM,
                Service = service
            };

            arg.MainVM.FloatingToolTip = Properties.Resource.SelectMember;
            SelectMemberIn3D.Execute(arg.Container, memberID =>
            {
                // Clears the prompt once picking ends.
                arg.MainVM.FloatingToolTip = "";
                // The originally clicked member joins the picked IDs, so the typology lookup
                // covers it as well.
                memberID.Add( arg.ConnectedMemberID );
                // Distinct IDs only decide which event is logged: clicked 3 plus picked 5 and 7
                // gives 3, logged as multi-select; picked 5 alone gives 2, single; picking 3
                // itself gives [3, 3] and a count of 1, also single.
                int nbMembers = memberID.Select( x => x ).Distinct().Count();
                if (nbMembers > 2)
                {
                    ideaLogger.LogEventInformation( new NavigationClickEvent( "Connect to from 3D scene with Ctrl - Multi select.", "Pop-up menu item" ) );
                    
                }
                else
                {
                    ideaLogger.LogEventInformation( new NavigationClickEvent( "Connect to from 3D scene without Ctrl - Single select.",  "Pop-up menu item" ) );
                }
                // The whole list, duplicates included, goes to the typology lookup, and its result
                // opens the design browser.
                service.GetConTypology( memberID.ToArray(), typology => ConDesignBrowser( typology ) );
            } );
        }

        /// <summary>
        /// Looks up the typology of the single selected member and opens the design browser for it;
        /// the parameter must be a boxed int for the cast to succeed.
        /// </summary>
        private void OnModify(object selectedMember)
        {
            ideaLogger.LogEventInformation( new NavigationClickEvent( "Modify from 3D scene.", "Pop-up menu item" ) );
            service.GetConTypology( new int[] { (int)selectedMember }, (ConTypology typology) =>
            {
                ConDesignBrowser( typology );
            } );
        }

        /// <summary>
        /// Presents the typology in the 3D scene, then opens the design browser with the current
        /// design code, the design view model's ApplyConDesign as the apply callback, and a close
        /// callback.
        /// </summary>
        private void ConDesignBrowser(ConTypology topologyClass)
        {
            // Check setup comes from the Connect task only when that task is a TaskCheckVM;
            // otherwise null is passed on to the selection adapter.
            TaskCheckVM taskChekcVM = mainVM.ChildTasks[TaskIdent.Connect] as TaskCheckVM;
            CheckSetupData checkSerupData = null;
            if (taskChekcVM != null)
            {
                checkSerupData = taskChekcVM.Setup.GetValue();
            }

            // Proposer, repository and event aggregator are resolved from the container on every
            // call.
            var proposerRepository = Container.Resolve<IConDesignRepository>();
            var proposer = Container.Resolve<ConDesignProposer>();
            var ea = Container.Resolve<Prism.Events.IEventAggregator>();
            var cAdapter = new SelectConTypologyIn3D( Container.Resolve<GALVENO.UI.Common.Selection.ISelectionController>(), myService, myOwner.SetupWrapper.GetValue(), checkSerupData);
            // Runs before the dialog opens, so the typology is already shown in the scene when the
            // browser appears.
            cAdapter.PresentIn3DScene( topologyClass );

            ideaLogger.LogInformation("Opening propose dialog with " + topologyClass.ToString());
            ConDesignBrowserUI.ConDesignBrowserActions.ShowConDesignBrowser(
                    proposer,
                    proposerRepository,
                    topologyClass,
                    myOwner.Data.HeaderData.DesignCode.ToString(),
                    cAdapter,
                    MessageDialog.DefaultOwner,
                    myOwner.DesignVM.ApplyConDesign,
                    OnProposeDialogClosed,
                    ea );
        }

        /// <summary>
        /// Raises CanExecuteChanged on ActionCommand after the browser closes, so bound controls
        /// query again whether it can run.
        /// </summary>
        private void OnProposeDialogClosed() => ((DelegateCommandBase)ActionCommand).RaiseCanExecuteChanged();

        /// <summary>
        /// Marks the first beam whose Id matches the clicked member as bearing; if no beam matches,
        /// nothing changes.
        /// </summary>
        private void OnSetAsBearing(object selectedMember)
        {
            BeamVM beam = mainVM.Beams.List.FirstOrDefault( bm => bm.Id == (int)selectedMember );
            if (beam != null)
            {
                beam.IsBearing = true;
            }
        }

        /// <summary>
        /// Packs the member ID with the container, main view model and service and hands them to
        /// CleanMember.
        /// </summary>
        private void OnCleanMember(object selectedMember)
        {
            var arg = new ModifyMemberArg()
            {
                SelectedMemberID = (int)selectedMember,
                Container = container,
                MainVM = mainVM,
                Service = service
            };

            CleanMember.Execute(arg);
        }

        /// <summary>
        /// Logs the anchor click, then takes the same typology-and-browser path as Modify.
        /// </summary>
        private void OnAddAnchorOnMember(object selectedMember)
        {
            ideaLogger.LogEventInformation( new NavigationClickEvent( "Anchor from 3D scene", "pop-up menu item" ) );
            service.GetConTypology( new int[] { (int)selectedMember }, ( ConTypology typology ) =>
            {
                ConDesignBrowser( typology );
            } );
        }

        /// <summary>
        /// The parameter must be a boxed eSceneView; FastView receives it with the shared context.
        /// </summary>
        private void OnFastView(object fastview)
        {
           
            var arg = new FastViewArg()
            {
                View = (eSceneView)fastview,
                Container = container,
                MainVM = mainVM,
                Service = service
            };

            FastView.Execute(arg);
        }

        /// <summary>
        /// The parameter must be a CMEntityInfo plate, passed to PlateEditor with the shared
        /// context.
        /// </summary>
        private void OnPlateEditor(object plate)
        {
            var arg = new PlateEditorArg()
            {
                Plate = (CMEntityInfo)plate,
                Container = container,
                MainVM = mainVM,
                Service = service
            };

            PlateEditor.Execute(arg);
        }

        /// <summary>
        /// The parameter must be a Tuple of OpCommandVM and Category, whose items become the
        /// operation and category passed to PreDesign.
        /// </summary>
        private void OnPreDesign(object param)
        {
            Tuple<OpCommandVM, Category> opCommandTuple = param as Tuple<OpCommandVM, Category>;
            MainVM.DesignVM.PreDesign(opCommandTuple.Item1, (PreDesignType)1, opCommandTuple.Item2);
        }

        private bool CanPreDesign(object predesignInput)
        {
            return true;
        }

        /// <summary>
        /// Adds a box around the plate, then switches transparency to material-based, turns
        /// clipping on and requests zoom to fit.
        /// </summary>
        private void OnCreateClippingBox( object plate)
        {
            MainVM.Wrapper.AddClippingBox( (CMEntityInfo)plate);
            MainVM.SetupWrapper.Transparency = eConnectionTransparency.materialBased;
            MainVM.SetupWrapper.IsClippingBox = true;
            MainVM.SetupWrapper.SceneAction = eSceneAction.zoomToFit;
        }

        /// <summary>
        /// The string "info" shows the camera rotation's four components and the projection type in
        /// a message box and copies the same text to the clipboard; any other parameter saves the
        /// 3D view as a bitmap.
        /// </summary>
        private void OnSave3DViewIntoBitmap( object obj )
        {
            string param = obj as string;
            if ( param == "info" )
            {
                var camPos = mainVM.Eyeshot.Viewport.CameraRotation;
                var camProj = mainVM.Eyeshot.Viewport.CameraProjectionType;
                var text = $"{camPos.Item1}\r\n{camPos.Item2}\r\n{camPos.Item3}\r\n{camPos.Item4}\r\n{camProj}";
                System.Windows.MessageBox.Show( text );
                System.Windows.Clipboard.SetText( text );
            }
            else
                Save3DViewIntoBitmap.Execute( new ShareArg() { Container = container, MainVM = mainVM, Service = service } );
        }

        /// <summary>
        /// Prism calls this to decide whether the menu item is enabled; the wrapper decides whether
        /// the plate can get a box.
        /// </summary>
        private bool CanCreateClippingBox( object plate )
        {
            return MainVM.Wrapper.CanAddClippingBox( (CMEntityInfo)plate );
        }

        /// <summary>
        /// After the plate's box is removed, clipping is turned off when none remain; otherwise the
        /// scene zooms to fit the remaining boxes.
        /// </summary>
        private void OnDeleteClippingBox( object plate )
        {
            MainVM.Wrapper.DeleteClippingBox( (CMEntityInfo)plate );
            if( MainVM.Wrapper.ClippingBox.Count == 0 )
            {
                MainVM.SetupWrapper.IsClippingBox = false;
            }
            else
                MainVM.SetupWrapper.SceneAction = eSceneAction.zoomToFit;
        }

        private bool CanDeleteClippingBox( object plate )
        {
            return MainVM.Wrapper.CanDeleteClippingBox( (CMEntityInfo)plate );
        }

        /// <summary>
        /// The lifecycle and data-change hooks are empty, as this view model keeps no state beyond
        /// its commands and references.
        /// </summary>
        public override void InitializeVM(bool bStart)
        {
        }

        public override void CleanVM()
        {
        }

        public override void OnDataChanged(SyneLin.Common.DataChangedEventArg arg)
        {
        }

        /// <summary>
        /// Returns null: the menu supplies no data control of its own.
        /// </summary>
        public override System.Windows.Controls.Control GetDataControl()
        {
            return null;
        }
    }
}
