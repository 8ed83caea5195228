/*
 * Sets up and serves the result view for internal forces on 2D macro elements. InitService must
 * run first: it sets the result type and adds 27 force, moment and angle properties, each tied to
 * a unit converter and drawn in graph direction Z. It then picks a default active property and
 * sets the result location to tmin. Afterwards UpdateSettings changes the active property from a
 * dotted command string, and FillDangerousCombiSetupReport lists which extremes to search for the
 * chosen force set. Document output is handed to Member2DInternalForcesPrint, and the interface
 * members forward to IDABaseService.
 */
using CI.Common.UnitConverters;
using GALVENO.Results.Graph;
using GALVENO.Services.Common;
using GALVENO.StructModel;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.MacroElement2D;
using GALVENO.UI.StructModel.HtmlProtocol;
using ResultsDocument;
using ResultsTextPresentation;
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Documents;

namespace GALVENO.Results
{
    public class IDAMacro2DInternalForcesPrint : IDABaseService, IResultsPresentationService, IResultsComparer
    {
        public IDAMacro2DInternalForcesPrint() { }

        public override string ToString()
        {
            // IDAMacro2DStress returns this same text, so the two services cannot be told apart by
            // their string form.
            return "Internal forces on macro 2D";
        }



        /// <summary>
        /// Accepts every model item; the item is not inspected.
        /// </summary>
        public bool IsItemAvailable(CI.DataModel.IModelItem item) { return true; }

        public override void InitService()
        {

            ResultsSettings.TypeResults = TypeResults.ForcesMacro2D;

            // One converter instance per unit kind is passed to every property of that kind: force
            // for the n, v and qmax values, bending moment for the m values, and rotation for
            // Alfab, beta and alfa.
            CI.Common.UnitConverters.BendMomentConverter bendmomentspc = new CI.Common.UnitConverters.BendMomentConverter();
            CI.Common.UnitConverters.ForceConverter forcespc = new ForceConverter();
            CI.Common.UnitConverters.RotationConverter rotationspc = new RotationConverter();


            // The two integer arguments are equal for each property and count up from 0 in the
            // order the properties are added, so a new property must take the next free number.
            // Every property uses scale 1.0 and direction Z.
            ResultsSettings.ListResultsProp.AddProp(new ResultsProperty("nx", "nx", 0, 0, forcespc, 1.0f, GraphDirection.Z));
            ResultsSettings.ListResultsProp.AddProp(new ResultsProperty("ny", "ny", 1, 1, forcespc, 1.0f, GraphDirection.Z));
            ResultsSettings.ListResultsProp.AddProp(new ResultsProperty("nxy", "nxy", 2, 2, forcespc, 1.0f, GraphDirection.Z));

            ResultsSettings.ListResultsProp.AddProp(new ResultsProperty("mx", "mx", 3, 3, bendmomentspc, 1.0f, GraphDirection.Z));
            ResultsSettings.ListResultsProp.AddProp(new ResultsProperty("my", "my", 4, 4, bendmomentspc, 1.0f, GraphDirection.Z));
            ResultsSettings.ListResultsProp.AddProp(new ResultsProperty("mxy", "mxy", 5, 5, bendmomentspc, 1.0f, GraphDirection.Z));

            ResultsSettings.ListResultsProp.AddProp(new ResultsProperty("vx", "vx", 6, 6, forcespc, 1.0f, GraphDirection.Z));
            ResultsSettings.ListResultsProp.AddProp(new ResultsProperty("vy", "vy", 7, 7, forcespc, 1.0f, GraphDirection.Z));


            // This group of ten takes numbers 8 to 17: m1, m2 and mtmax use the moment converter,
            // qmax-b, n1, n2 and qmax-m the force converter, and the three angles the rotation
            // converter.
            ResultsSettings.ListResultsProp.AddProp(new ResultsProperty("m1", "m1", 8, 8, bendmomentspc, 1.0f, GraphDirection.Z));
            ResultsSettings.ListResultsProp.AddProp(new ResultsProperty("m2", "m2", 9, 9, bendmomentspc, 1.0f, GraphDirection.Z));
            ResultsSettings.ListResultsProp.AddProp(new ResultsProperty("Alfab", "Alfab", 10, 10, rotationspc, 1.0f, GraphDirection.Z));
            ResultsSettings.ListResultsProp.AddProp(new ResultsProperty("mtmax", "mtmax", 11, 11, bendmomentspc, 1.0f, GraphDirection.Z));
            ResultsSettings.ListResultsProp.AddProp(new ResultsProperty("qmax-b", "qmax-b", 12, 12, forcespc, 1.0f, GraphDirection.Z));
            ResultsSettings.ListResultsProp.AddProp(new ResultsProperty("beta", "beta", 13, 13, rotationspc, 1.0f, GraphDirection.Z));
            ResultsSettings.ListResultsProp.AddProp(new ResultsProperty("n1", "n1", 14, 14, forcespc, 1.0f, GraphDirection.Z));
            ResultsSettings.ListResultsProp.AddProp(new ResultsProperty("n2", "n2", 15, 15, forcespc, 1.0f, GraphDirection.Z));
            ResultsSettings.ListResultsProp.AddProp(new ResultsProperty("alfa", "alfa", 16, 16, rotationspc, 1.0f, GraphDirection.Z));
            ResultsSettings.ListResultsProp.AddProp(new ResultsProperty("qmax-m", "qmax-m", 17, 17, forcespc, 1.0f, GraphDirection.Z));


            // The D group ends at number 26. The moments come in + and - variants, while nxD, nyD
            // and ncD have one entry each, which matches the Dimension case of
            // FillDangerousCombiSetupReport asking for max and min of the moments but only the max
            // of these forces.
            ResultsSettings.ListResultsProp.AddProp(new ResultsProperty("mxD+", "mxD+", 18, 18, bendmomentspc, 1.0f, GraphDirection.Z));
            ResultsSettings.ListResultsProp.AddProp(new ResultsProperty("myD+", "myD+", 19, 19, bendmomentspc, 1.0f, GraphDirection.Z));
            ResultsSettings.ListResultsProp.AddProp(new ResultsProperty("mcD+", "mcD+", 20, 20, bendmomentspc, 1.0f, GraphDirection.Z));
            ResultsSettings.ListResultsProp.AddProp(new ResultsProperty("mxD-", "mxD-", 21, 21, bendmomentspc, 1.0f, GraphDirection.Z));
            ResultsSettings.ListResultsProp.AddProp(new ResultsProperty("myD-", "myD-", 22, 22, bendmomentspc, 1.0f, GraphDirection.Z));
            ResultsSettings.ListResultsProp.AddProp(new ResultsProperty("mcD-", "mcD-", 23, 23, bendmomentspc, 1.0f, GraphDirection.Z));
            ResultsSettings.ListResultsProp.AddProp(new ResultsProperty("nxD", "nxD", 24, 24, forcespc, 1.0f, GraphDirection.Z));
            ResultsSettings.ListResultsProp.AddProp(new ResultsProperty("nyD", "nyD", 25, 25, forcespc, 1.0f, GraphDirection.Z));
            ResultsSettings.ListResultsProp.AddProp(new ResultsProperty("ncD", "ncD", 26, 26, forcespc, 1.0f, GraphDirection.Z));


            // Position 3 counts from zero, so with the list held in the order added it is the
            // fourth property, mx. This index must change if the properties above are reordered or
            // fewer than four are added.
            ResultsSettings.ActResultsProp = ResultsSettings.ListResultsProp.MyList()[3];

            // The global location is set only here. UpdateSettings in this class does not change
            // it, unlike IDANodeDeformationPrint, which switches it to node.
            ResultsSettings.ResultsSettingsGlobal.Location = GALVENO.StructModel.Loading.Results2DLocation.tmin;
        }


        /// <summary>
        /// Only ActResultsProp can change, and only when the second dot-separated part of obj's
        /// text names a property. If nothing matches, the active property stays as it was.
        /// </summary>
        public void UpdateSettings(GALVENO.StructModel.IStructuralModel structModel, ResultsSettings idaResultsSetings, object obj)
        {

            // Calling ToString on a null obj throws a NullReferenceException before the loop runs.
            string ss = obj.ToString();

            foreach (ResultsProperty iDAResultsProp in idaResultsSetings.ListResultsProp.MyList())
            {

                // The split gives the same result on every pass. For example, "Forces.vxz.Max"
                // gives three parts, and part 1, "vxz", is then mapped to "vx". Text without a dot
                // gives one part, so no property is selected.
                String[] expl = ss.Split('.');

                if (expl.Length > 1)
                {
                    string identString = expl[1];
                    // The incoming names vxz and vyz have no property of their own, so they are
                    // mapped onto the vx and vy entries added in InitService. Any other name must
                    // equal an IdentString exactly, with case-sensitive matching.
                    if (identString.Equals("vxz")) { identString = "vx"; }
                    if (identString.Equals("vyz")) { identString = "vy"; }

                    if (identString.Equals(iDAResultsProp.IdentString))
                    {
                        idaResultsSetings.ActResultsProp = iDAResultsProp;
                        // Returning on the first match makes the earliest property in list order
                        // win if two share an IdentString.
                        return;
                    }
                }


            }
        }


        public TypeResultsClass GetTypeClass(IResultClassProvider resClasspr)
        {
            // The provider is not read, so every call returns MacroElement.
            return TypeResultsClass.MacroElement;
        }

        #region PD


        public void PreparePrintObjectForDocument(ExtremeSelectionList extremeSelectionList, IServiceInputParam serviceInputParam, StringBuilder document, ProtocolModel model, IResultClass resultClassSA)
        {

        }
        public void PreparePrintObjectForDocument(ExtremeSelectionList extremeSelectionList, IServiceInputParam serviceInputParam, BlockCollection document, IResultClass resultClassSA)
        {
            // Passes this service's own ResultsSettings, not a value from the caller, together
            // with the extreme items in ListExt. The formatting of the block document is done in
            // Member2DInternalForcesPrint.
            Member2DInternalForcesPrint.PreparePrintObjectForDocumentPD(extremeSelectionList.ListExt, serviceInputParam, document, ResultsSettings, resultClassSA);
        }

        void GetInxInxN(int i, ref int inx, ref int inxN)
        {
        }

        #endregion



        public void FillDangerousCombiSetup3D(IResultsProperty resultsProperty, IDangerousCombiSetup setup)
        {


        }
        /// <summary>
        /// The item set depends only on the global TypeForces: All adds 14 items, Extreme 10 and
        /// Dimension 9. Any other value adds nothing, leaving setup as it was.
        /// </summary>
        public void FillDangerousCombiSetupReport(IResultsSettings resultsSettings, IDangerousCombiSetup setup)
        {

            switch (resultsSettings.ResultsSettingsGlobal.TypeForces)
            {
                // Max and min are asked for each membrane force and each moment, but only the max
                // of the shear forces Vx and Vy.
                case GALVENO.StructModel.Loading.TypeForces.All:
                    {
                        setup.Add(DangerousItem.MaxNx);
                        setup.Add(DangerousItem.MinNx);
                        setup.Add(DangerousItem.MaxNy);
                        setup.Add(DangerousItem.MinNy);
                        setup.Add(DangerousItem.MaxNxy);
                        setup.Add(DangerousItem.MinNxy);
                        setup.Add(DangerousItem.MaxMx);
                        setup.Add(DangerousItem.MinMx);
                        setup.Add(DangerousItem.MaxMy);
                        setup.Add(DangerousItem.MinMy);
                        setup.Add(DangerousItem.MaxMxy);
                        setup.Add(DangerousItem.MinMxy);
                        setup.Add(DangerousItem.MaxVx);
                        setup.Add(DangerousItem.MaxVy);
                    }
                    break;

                // This set has only maxima for Vx, Vy, Mt and Qua.
                case GALVENO.StructModel.Loading.TypeForces.Extreme:
                    {
                        setup.Add(DangerousItem.MaxMc);
                        setup.Add(DangerousItem.MinMc);
                        setup.Add(DangerousItem.MaxMy);
                        setup.Add(DangerousItem.MinMy);
                        setup.Add(DangerousItem.MaxMxy);
                        setup.Add(DangerousItem.MinMxy);
                        setup.Add(DangerousItem.MaxVx);
                        setup.Add(DangerousItem.MaxVy);
                        setup.Add(DangerousItem.MaxMt);
                        setup.Add(DangerousItem.MaxQua);
                    }
                    break;

                // Matches the D properties added in InitService: max and min for the three D
                // moments, max only for the three D forces.
                case GALVENO.StructModel.Loading.TypeForces.Dimension:
                    {
                        setup.Add(DangerousItem.MaxMxD);
                        setup.Add(DangerousItem.MinMxD);
                        setup.Add(DangerousItem.MaxMyD);
                        setup.Add(DangerousItem.MinMyD);
                        setup.Add(DangerousItem.MaxMcD);
                        setup.Add(DangerousItem.MinMcD);
                        setup.Add(DangerousItem.MaxNxD);
                        setup.Add(DangerousItem.MaxNyD);
                        setup.Add(DangerousItem.MaxNcD);
                    }
                    break;
            }

        }


        #region REPORT

        public void GetHeaderTableHtml(StringBuilder sb, IServiceInputParam serviceInputParam, System.Globalization.CultureInfo cultureInfo, IResultsSettings resultsSettings, IResultClass resultClassSA, ExtremeSelectionList extremeSelectionList)
        {

        }

        public IEnumerable<GALVENO.UI.Common.HtmlProtocol.TableColumnDefinition> GetBriefColumnDefinition(System.Globalization.CultureInfo cultureInfo, bool p)
        {
            return null;
        }

        #endregion

        #region IResultsPresentationService Members

        /// <summary>
        /// The explicitly implemented members below add no logic: each one forwards to the
        /// IDABaseService member of the same name, so the base class decides their results.
        /// </summary>
        IResultsSettings IResultsPresentationService.ResultsSettings
        {
            get
            {
                return base.ResultsSettings;
            }
            set
            {
                base.ResultsSettings = value;
            }
        }

        bool IResultsPresentationService.GetValFor3DPresenter(IResultsProperty iDAResultsProp, object sectionresult, ref float val, ref float dx)
        {

            return base.GetValFor3DPresenter(iDAResultsProp, sectionresult, ref val, ref dx);

        }

        bool IResultsPresentationService.IsChecked(IStructuralModel structModel, ResultsSettings resultsSettings, string commandAction)
        {
            return base.IsChecked(structModel, resultsSettings, commandAction);
        }

        void IResultsPresentationService.SetChecked(IStructuralModel structModel, ResultsSettings resultsSettings, string commandAction)
        {
            base.SetChecked(structModel, resultsSettings, commandAction);
        }

        void IResultsPresentationService.SetMultiple(IStructuralModel structModel, ResultsSettings resultsSettings, string commandAction, double multiple)
        {
            base.SetMultiple(structModel, resultsSettings, commandAction, multiple);
        }

        #endregion

        #region IResultsComparer Members

        /// <summary>
        /// Extreme-value comparison for this service is taken unchanged from IDABaseService.
        /// </summary>
        bool IResultsComparer.IsBigger(IExtremeItem item1, object value1, IExtremeItem item2, object value2)
        {

            return base.IsBigger(item1, value1, item2, value2);

        }

        bool IResultsComparer.IsSmaller(IExtremeItem item1, object value1, IExtremeItem item2, object value2)
        {

            return base.IsSmaller(item1, value1, item2, value2);

        }

        #endregion
    }

}
