/*
 * Copies new parameter values onto existing parameter objects, matched by Identifier.
 * UpdateParametersCmdParam carries both the id-keyed parameters and the list of new values. The
 * ICommand wrapper runs the update, then raises CanExecuteChanged with a null sender and null
 * arguments.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace ConModeler.ConnectionPlugIn.Service.Tools
{
    using GALVENO.StructModel.PartModel;
    using SyneLin.Common.Parameters;
    using GALVENO.StructModel.Plates;
    using GALVENO.UI.Common;
    using GALVENO.UI.Common.Input;
    using GALVENO.UI.Common.SelectionBuilding;
    using GALVENO.UI.PViews.Common.LibraryAccess;
    using ConModeler.ConnectionPlugIn.DataContract;
    using ConModeler.ConnectionPlugIn.ViewModel;
    using CI.Types.Basic;



    using System.Windows.Interop;
    using System.Windows;
    using CI.PublicModel;
    using GALVENO.StructModel;
    using ConModeler.ConnectionPlugIn.PreviewPoints;
    using GALVENO.UI.Common.Common3DPreview;

    using GALVENO.UI.Common.TemporaryObjects;
    using GALVENO.UI.Common.Present;
    using Point = System.Windows.Point;
    using CI.Geometry3D;
    using GALVENO.StructModel.Setting;
    using GALVENO.StructModel.PartOpening;
    using GALVENO.StructModel.CrossSection;
    using CI.SkyObjects.SchematicDrawing;


    public class UpdateParametersCmdParam
    {
        public List<ParameterData> NewParamValues { get; set; }
        public IDictionary<int, ParameterData> Parameters { get; set; }
    }

    public class UpdateParametersCommand : ICommand
    {

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public event EventHandler CanExecuteChanged;

        public void Execute(object arg)
        {
            var par = arg as UpdateParametersCmdParam;
            UpdateParameters(par);
            // Raised after every Execute, even though CanExecute always returns true.
            if (CanExecuteChanged != null)
            {
                CanExecuteChanged(null, null);
            }
        }

        public bool UpdateParameters(UpdateParametersCmdParam arg)
        {
            // A null Parameters or NewParamValues counts as success and changes nothing.
            if (arg.Parameters == null)
                return true;

            if (arg.NewParamValues == null)
                return true;

            // Re-keys the parameters by Identifier for lookup. ToDictionary throws if two
            // parameters share an Identifier or if one is null.
            Dictionary<string, ParameterData> dictParams = arg.Parameters.Values.ToDictionary(v => v.Identifier);

            foreach (ParameterData parameter in arg.NewParamValues)
            {
                ParameterData parFound;
                // New values whose identifier is not found are skipped silently. Only Value is
                // copied; the stored parameter's other fields stay as they were.
                if (dictParams.TryGetValue(parameter.Identifier, out parFound))
                {
                    parFound.Value = parameter.Value;
                }
            }

            // Returns true in every case.
            return true;
        }

    }

}
