/*
 * Adds to the partial ConProjectFactory a private static helper that checks a material name
 * against a fixed chain of localized string resources fetched by numeric id and returns the
 * result; nothing else in this part holds state or calls it.
 */
using Ci.Wpf;
using FemDesign.Connections.ConDataProvider;
using SyneLin.Connections.ModelItems.FemInterface;
using SyneLin.ConversionSupportTypes;
using SyneLin.OpenModel;
using SyneLin.OpenModel.BaseTypes;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Parts;
using SyneLin.OpenModel.Structure;
using PrideZa.ConnectionChecks;
using PrideZa.ConnectionPlugin;
using System.Text;
using System.Windows;
using Tekla.Structures.Model;
using TS=Tekla.Structures.Model;
using SyneLin.OpenModel;
using TK = Tekla.Structures.Model;
using TSD = Tekla.Structures.Datatype;
using TKOP = Tekla.Structures.Model.Operations;
using TSMUI = Tekla.Structures.Model.UI;
using TSCE = Tekla.Structures.Catalogs;
using Tekla.Structures;
using Tekla.Structures.Model;
using Tekla.Structures.Plugins;
using Tekla.Structures.Model.UI;
using Tekla.Structures.Geometry3d;
using Vector = Tekla.Structures.Geometry3d.Vector;
using SyneLin.OpenModel.Loading;
using SyneLin.ConversionSupportUI;
using System.Security.Cryptography;
using SyneLin.ConversionSupportTypes;
using SyneLin.OpenModel;
using Singletons;

namespace SyneLin.TeklaLink
{
    public partial class ConProjectFactory
    {
        
        /// <summary>
        /// Compares by string value, so a match returns the resource's own string, which holds the
        /// same text as the argument.
        /// </summary>
        private static string CanonicalizeKnownValue(string Material)
        {
            // Tests run top to bottom and the first match wins: if Material equals
            // GetString(4960), the first test fails, the second matches, Material takes
            // GetString(4960) and the rest are skipped. A non-matching name costs eleven lookups,
            // and each matched resource is fetched twice.
            if (Material == StringResources.GetString(4953)) Material = StringResources.GetString(4953);
            else if (Material == StringResources.GetString(4960)) Material = StringResources.GetString(4960);
            else if (Material == StringResources.GetString(4967)) Material = StringResources.GetString(4967);
            else if (Material == StringResources.GetString(4974)) Material = StringResources.GetString(4974);
            else if (Material == StringResources.GetString(4981)) Material = StringResources.GetString(4981);
            else if (Material == StringResources.GetString(4988)) Material = StringResources.GetString(4988);
            else if (Material == StringResources.GetString(4997)) Material = StringResources.GetString(4997);
            else if (Material == StringResources.GetString(5006)) Material = StringResources.GetString(5006);
            else if (Material == StringResources.GetString(5017)) Material = StringResources.GetString(5017);
            else if (Material == StringResources.GetString(5026)) Material = StringResources.GetString(5026);
            else if (Material == StringResources.GetString(5037)) Material = StringResources.GetString(5037);
            // Returns either the matched resource string or, when no test matched, the argument
            // exactly as passed.
            return Material;
        }

    }
}
