using System;
using System.Collections.Generic;
using SyneLin.Controls;

namespace FrameModeler.Wizard.Beam
{
    /// <summary>
    /// The beam wizard, as the column wizard (WizardColumnController) goes: the first page, the
    /// page of the beam's geometry that the first page chose (Settings.TypeGeom), the material,
    /// then the combinations. Each page is made once and kept with what was entered.
    /// </summary>
    public class WizardController : IWizardController
    {
        private readonly Dictionary<string, IWizardPage> myPages = new Dictionary<string, IWizardPage>();
        private readonly DataWizardVM myData;

        public WizardController(DataWizardVM data)
        {
            myData = data;
        }

        public IWizardPage ActPage { get; set; }

        public string Title => Properties.Resources.BeamWizardDialogTitle;

        public void NextPage(string actualId, Action<IWizardPage> callback)
        {
            switch (actualId)
            {
                case "":
                    callback(GetPage("First"));
                    break;
                case "First":
                    callback(GetPage(GeometryPageId()));
                    break;
                case "Single":
                case "Cantilevers":
                case "Continuous":
                    callback(GetPage("Material"));
                    break;
                case "Material":
                    callback(GetPage("Combi"));
                    break;
                default:
                    callback(null);
                    break;
            }
        }

        public void BackPage(string actualId, Action<IWizardPage> callback)
        {
            switch (actualId)
            {
                case "Combi":
                    callback(GetPage("Material"));
                    break;
                case "Material":
                    callback(GetPage(GeometryPageId()));
                    break;
                default:
                    callback(GetPage("First"));
                    break;
            }
        }

        public bool Finish()
        {
            return true;
        }

        private string GeometryPageId()
        {
            switch (myData.Settings.TypeGeom)
            {
                case TypeGeom.Cantilevers:
                    return "Cantilevers";
                case TypeGeom.Continuous:
                    return "Continuous";
                default:
                    return "Single";
            }
        }

        private IWizardPage GetPage(string id)
        {
            IWizardPage page;
            if (!myPages.TryGetValue(id, out page))
            {
                switch (id)
                {
                    case "First": page = new FirstPage(myData); break;
                    case "Single": page = new SingleBeamPage(myData); break;
                    case "Cantilevers": page = new CantileversBeamPage(myData); break;
                    case "Continuous": page = new ContinuousBeamPage(myData); break;
                    case "Material": page = new MaterialPage(myData); break;
                    default: page = new CombiBeamPage(myData); break;
                }
                myPages.Add(id, page);
            }
            ActPage = page;
            return page;
        }
    }
}
