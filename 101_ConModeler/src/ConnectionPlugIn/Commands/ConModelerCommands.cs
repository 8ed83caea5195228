/*
 * Holds argument bundles and two static commands for the connection editor. CleanMember scans the
 * operation commands of the view model's wrapper. It marks every command whose type, told apart by
 * CommandId, holds the selected member in one of the property slots checked for that type. It then
 * deletes the marked commands inside one recorded transaction. FastView stores the chosen scene
 * view in the setup wrapper and asks the service to apply the setup to the viewport, and the
 * argument classes carry the view model, service and container handed to these commands.
 */
using System.Collections.Generic;
using System.Linq;
using Unity;

namespace ConModeler.ConnectionPlugIn.Commands
{
    /// <summary>
    /// Argument bundle for commands that need the editor view model, the data access service and
    /// the container; Save3DViewIntoBitmap.Execute takes it and reads MainVM from it.
    /// </summary>
    public class ShareArg
    {
        public ShareArg () { }

        // Access to model
        public ConnectionEditorVM MainVM { get; set; }

        // Access to service 
        public IConnectionEditorDAL Service { get; set; }

        public IUnityContainer Container { get; set; }
    }

    static public class CleanMember
    {
        /// <summary>
        /// A command is matched by comparing SelectedMemberID with SelectOpCmdProp.ActualId values
        /// read from its data; commands whose CommandId has no case in the switch are never marked
        /// and stay in the list.
        /// </summary>
        static public void Execute(ModifyMemberArg arg)
        {
            // Matches are collected here and deleted only after the scan, so the list being
            // enumerated is not changed inside the foreach.
            List<OpCommandWr> mark = new List<OpCommandWr>();
            foreach (OpCommandWr opCommandWr in arg.MainVM.Wrapper.OpCommands.List)
            {
                // CommandId is compared in its string form, and each case reads the slots given by
                // its ReadObject index; a command of the first type with ActualId 12 in slot 1 is
                // marked when SelectedMemberID is 12 and kept when it is 13.
                switch (opCommandWr.CommandId.ToString())
                {
                    case "56f869bd-ee80-473a-ba50-ba63d11b1268":
                        if (opCommandWr.Data.ReadObject<SelectOpCmdProp>(1).ActualId != arg.SelectedMemberID)
                        {
                            break;
                        }
                        mark.Add(opCommandWr);
                        break;
                    // For this type slot 1 and slot 25 are tested one after the other, and each
                    // slot that matches adds the wrapper to mark.
                    case "460ce8c5-9f97-466c-8c32-a0607b4777e0":
                        if (opCommandWr.Data.ReadObject<SelectOpCmdProp>(1).ActualId == arg.SelectedMemberID)
                        {
                            mark.Add(opCommandWr);
                        }
                        if (opCommandWr.Data.ReadObject<SelectOpCmdProp>(25).ActualId != arg.SelectedMemberID)
                        {
                            break;
                        }
                        mark.Add(opCommandWr);                        
                        break;
                    case "bcae7b49-2eba-4cf0-824e-5254d24a37a5":
                        if (opCommandWr.Data.ReadObject<SelectOpCmdProp>(2).ActualId != arg.SelectedMemberID)
                        {
                            break;
                        }
                        mark.Add(opCommandWr);
                        break;
                    case "7d534c4a-65b2-4daa-9a38-b77979fef4e0":
                        if (opCommandWr.Data.ReadObject<SelectOpCmdProp>(2).ActualId != arg.SelectedMemberID)
                        {
                            break;
                        }
                        mark.Add(opCommandWr);
                        break;
                    // Slots 1 and 2 are tested separately here, in the same pattern as the slot 1
                    // and slot 25 case above.
                    case "e34a6399-a8cc-41d6-beeb-bbaaa2a81f6f":
                        if (opCommandWr.Data.ReadObject<SelectOpCmdProp>(1).ActualId == arg.SelectedMemberID)
                        {
                            mark.Add(opCommandWr);
                        }
                        if (opCommandWr.Data.ReadObject<SelectOpCmdProp>(2).ActualId != arg.SelectedMemberID)
                        {
                            break;
                        }
                        mark.Add(opCommandWr);
                        break;
                    case "7f1c1f04-51ec-422b-ba60-bcae72adcd16":
                        if (opCommandWr.Data.ReadObject<SelectOpCmdProp>(1).ActualId == arg.SelectedMemberID)
                        {
                            mark.Add(opCommandWr);
                        }
                        if (opCommandWr.Data.ReadObject<SelectOpCmdProp>(2).ActualId != arg.SelectedMemberID)
                        {
                            break;
                        }
                        mark.Add(opCommandWr);
                        break;
                    case "83c24564-2dc5-44b6-91a3-e117a2382c87":
                        if (opCommandWr.Data.ReadObject<SelectOpCmdProp>(1).ActualId != arg.SelectedMemberID)
                        {
                            break;
                        }
                        mark.Add(opCommandWr);
                        break;
                    case "1f8d42a4-4b1f-443f-877f-05c106305bd6":
                        if (opCommandWr.Data.ReadObject<SelectOpCmdProp>(1).ActualId != arg.SelectedMemberID)
                        {
                            break;
                        }
                        mark.Add(opCommandWr);
                        break;
                    case "56fef089-6b7e-47c9-81b7-9023c82b5e76":
                        // The command is skipped only when slots 7, 18 and 19 all differ from the
                        // member, so a match in any one of them marks it.
                        if (opCommandWr.Data.ReadObject<SelectOpCmdProp>(7).ActualId != arg.SelectedMemberID && opCommandWr.Data.ReadObject<SelectOpCmdProp>(18).ActualId != arg.SelectedMemberID && opCommandWr.Data.ReadObject<SelectOpCmdProp>(19).ActualId != arg.SelectedMemberID)
                        {
                            break;
                        }
                        mark.Add(opCommandWr);
                        break;
                    case "d585d285-627c-4552-8c5d-b2f507f991d5":
                        if( opCommandWr.Data.ReadObject<SelectOpCmdProp>(1).ActualId != arg.SelectedMemberID)
                        {
                            break;
                        }
                        mark.Add(opCommandWr);
                        break;
                    case "541bb4fd-11b1-4782-a88b-6c057e61ed5c":
                        if (opCommandWr.Data.ReadObject<SelectOpCmdProp>(1).ActualId != arg.SelectedMemberID)
                        {
                            break;
                        }
                        mark.Add(opCommandWr);
                        break;
                    case "041ca0f5-7c16-44d2-840a-5b21d550b54f":
                        if (opCommandWr.Data.ReadObject<SelectOpCmdProp>(1).ActualId != arg.SelectedMemberID)
                        {
                            break;
                        }
                        mark.Add(opCommandWr);
                        break;
                    case "b74c799e-51b0-4f57-8017-1721e6110221":
                        // Either slot 1 or slot 2 marks the command; unlike the cases that test
                        // two slots separately, a match in both adds it once.
                        if (opCommandWr.Data.ReadObject<SelectOpCmdProp>(1).ActualId != arg.SelectedMemberID && opCommandWr.Data.ReadObject<SelectOpCmdProp>(2).ActualId != arg.SelectedMemberID)
                        {
                            break;
                        }
                        mark.Add(opCommandWr);
                        break;
                    case "6187c14e-2e64-42fd-b5f9-165e75cb5bac":
                        if (opCommandWr.Data.ReadObject<SelectOpCmdProp>(2).ActualId != arg.SelectedMemberID)
                        {
                            break;
                        }
                        mark.Add(opCommandWr);
                        break;
                    case "57ec3f76-1c83-492e-b5b4-26973f28efe8":
                        if (opCommandWr.Data.ReadObject<SelectOpCmdProp>(1).ActualId != arg.SelectedMemberID)
                        {
                            break;
                        }
                        mark.Add(opCommandWr);
                        break;
                    case "6dcb734a-a964-4a82-94b7-1e80b7431d46":
                        if (opCommandWr.Data.ReadObject<SelectOpCmdProp>(1).ActualId != arg.SelectedMemberID)
                        {
                            break;
                        }
                        mark.Add(opCommandWr);
                        break;
                    case "eb8a86f6-89cc-4060-9cd1-82fc24eb5c1e":
                        if (opCommandWr.Data.ReadObject<SelectOpCmdProp>(1).ActualId != arg.SelectedMemberID)
                        {
                            break;
                        }
                        mark.Add(opCommandWr);
                        break;
                    case "a2b89329-ece7-4e70-b814-93d51ee922e6":
                        if (opCommandWr.Data.ReadObject<SelectOpCmdProp>(1).ActualId != arg.SelectedMemberID)
                        {
                            break;
                        }
                        mark.Add(opCommandWr);
                        break;
                    case "d6e74e67-a252-4bf9-8148-7c115cb1adf5":
                        if (opCommandWr.Data.ReadObject<SelectOpCmdProp>(1).ActualId != arg.SelectedMemberID)
                        {
                            break;
                        }
                        mark.Add(opCommandWr);
                        break;
                    case "c95777e9-c5d6-4701-97ae-cc28a9bf7ad1":
                        // Same slot 1 test, written as a positive match instead of the early break
                        // used in the other cases.
                        if (opCommandWr.Data.ReadObject<SelectOpCmdProp>(1).ActualId == arg.SelectedMemberID)
                        {
                            mark.Add(opCommandWr);
                        }
                        break;
                }
            }
            // The transaction is opened only when something matched, so a scan with no hits
            // records nothing.
            if (mark.Any())
            {
                // All deletions go through one Recorder transaction opened with the OpCommand task
                // and the DeleteOpCmd name, and Save is called once after the last DeleteItem.
                arg.MainVM.Recorder.Open(TaskTable.TransactionID(TaskIdent.OpCommand, "DeleteOpCmd"));
                foreach (OpCommandWr deleteMe in mark)
                {
                    arg.MainVM.Wrapper.OpCommands.DeleteItem(deleteMe);
                }

                arg.MainVM.Recorder.Save();
            }
        }
    }

    /// <summary>
    /// Inputs for FastView.Execute: View is the scene view to switch to, and MainVM and Service
    /// supply the viewport and the scene call.
    /// </summary>
    public class FastViewArg
    {
        public FastViewArg() { }

        // Access to view
        public eSceneView View { get; set; }

        // Access to model
        public ConnectionEditorVM MainVM { get; set; }

        // Access to service 
        public IConnectionEditorDAL Service { get; set; }

        public IUnityContainer Container { get; set; }

    }

    public class FastView
    {
        public FastView() { }

        /// <summary>
        /// The view is written to SetupWrapper before GetValue is called, so the value passed to
        /// SceneSetView is read after the new view has been stored.
        /// </summary>
        public static void Execute(FastViewArg arg)
        {
            arg.MainVM.SetupWrapper.SceneView = arg.View;
            arg.Service.SceneSetView(arg.MainVM.GetViewport(), arg.MainVM.SetupWrapper.GetValue());
        }
    }

    /// <summary>
    /// Inputs for CleanMember.Execute; SelectedMemberID is matched against the ActualId values in
    /// each operation command's data, and MainVM supplies the command list and the recorder.
    /// </summary>
    public class ModifyMemberArg
    {
        public ModifyMemberArg() { }

        public int SelectedMemberID { get; set; }

        // Access to service 
        public IConnectionEditorDAL Service { get; set; }

        public IUnityContainer Container { get; set; }

        // Access to model
        public ConnectionEditorVM MainVM { get; set; }
    }
}
