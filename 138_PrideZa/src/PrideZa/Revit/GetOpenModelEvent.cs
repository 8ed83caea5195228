/*
 * Runs on Revit's thread through the event wrapper and turns one connection selection into an open
 * model, either extending the model passed in or creating a new one. It sets up a RevitToIOM
 * converter with the country code and id tables from the arguments, then seeds that converter's
 * cross-section and material tables from the project and the existing model. With the converter
 * set up, it adds the connection, load cases, combinations and results. The merged tables are
 * returned with the model container, so the caller can feed them into the next call.
 */
using Autodesk.Revit.UI;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Document;
using SyneLin.OpenModel.Geometry2D;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Loading;
using SyneLin.OpenModel.Material;
using SyneLin.OpenModel.Member;
using SyneLin.OpenModel.Message;
using SyneLin.OpenModel.Result;
using System;
using System.Collections.Generic;
using System.Linq;
using PrideZa.CADCommon;
using PrideZa.LinkTools;
using PrideZa.Plugin;
using PrideZa.Plugin.ConversionTables;
using PersistentConversion = PrideZa.Services.PersistentConversion;
using PrideZa.RevitPlugin;

namespace PrideZa.Revit
{
    /// <summary>
    /// External event wrapper for creating open model of selection
    /// </summary>
    public class GetOpenModelEvent : RevitEventWrapper<Tuple<CountryCode, ConversionIdTable, Tuple<ConversionIdTable, ConversionIdTable>, SelectionDescriptorRevit,
        Tuple<List<ProjectItem>, List<ProjectItem>, ConversionDictionaryString, ConversionDictionaryString>, List<PersistentConversion>, OpenModelContainer>, Tuple<OpenModelContainer, ConversionDictionaryString, ConversionDictionaryString>>
    {
        /// <summary>
        /// Execute the opration
        /// </summary>
        /// <param name="app"></param>
        /// <param name="args"></param>
        /// <returns></returns>
        public override Tuple<OpenModelContainer, ConversionDictionaryString, ConversionDictionaryString> Execute(UIApplication app, Tuple<CountryCode, ConversionIdTable,
            Tuple<ConversionIdTable, ConversionIdTable>, SelectionDescriptorRevit, Tuple<List<ProjectItem>, List<ProjectItem>, ConversionDictionaryString, ConversionDictionaryString>, List<PersistentConversion>, OpenModelContainer> args)
        {
            // Tuple layout: Item1 country code, Item2 selection id table, Item3 point and member
            // id tables, Item4 the selection, Item5 project cross sections and materials plus
            // earlier tables, Item6 persistent material conversions, Item7 the model container to
            // extend.
            RevitToIOM revitToOM = new RevitToIOM(args.Item1)
            {
                Revit = app,
                ConversionPointIdTable = args.Item3.Item1,
                ConversionSelectionIdTable = args.Item2,
                ConversionMemberIdTable = args.Item3.Item2
            };

            // Tables from an earlier call replace the converter's own only when they are supplied;
            // otherwise the converter keeps its default tables.
            if (args.Item5.Item3 != null)
            {
                revitToOM.TableCrossSection = args.Item5.Item3;
            }

            if (args.Item5.Item4 != null)
            {
                revitToOM.TableMaterials = args.Item5.Item4;
            }

            // The project's own cross sections and materials are merged first, before the items
            // already in the model.
            revitToOM.TableCrossSection.InitMerge(args.Item5.Item1);
            revitToOM.TableMaterials.InitMerge(args.Item5.Item2);

            // Item7 may be null, or it may hold a null model; in both cases a fresh model is
            // created below.
            SyneLin.OpenModel.OpenModel openModel = args.Item7?.OpenModel;
            OpenModelResult openModelResult = args.Item7?.OpenModelResult;

            if (openModel == null)
            {
                openModel = revitToOM.CreateIDEAOpenModel(args.Item1);
            }
            // A persistent conversion is kept only when its New name is already in the material
            // table; it is then recorded under the id mapped for New, with the Original name.
            List<ProjectItem> persistMaterials = new List<ProjectItem>();
            foreach (PersistentConversion conversion in args.Item6)
            {
                if (revitToOM.TableMaterials.ContainsKey(conversion.New))
                {
                    persistMaterials.Add(new ProjectItem
                    {
                        Identifier = revitToOM.TableMaterials.MapId(conversion.New),
                        Name = conversion.Original
                    });
                }
            }
            if (openModel != null)
            {
                // Every cross section and every steel, concrete and reinforcement material already
                // in the model is merged by id and name, so the tables agree with what the model
                // holds.
                revitToOM.TableCrossSection.Merge(openModel.CrossSection.Select(css => { return new ProjectItem { Identifier = css.Id, Name = css.Name }; }).ToList());
                revitToOM.TableMaterials.Merge(openModel.MatSteel.Select(mat => { return new ProjectItem { Identifier = mat.Id, Name = mat.Name }; }).ToList());
                revitToOM.TableMaterials.Merge(openModel.MatConcrete.Select(mat => { return new ProjectItem { Identifier = mat.Id, Name = mat.Name }; }).ToList());
                revitToOM.TableMaterials.Merge(openModel.MatReinforcement.Select(mat => { return new ProjectItem { Identifier = mat.Id, Name = mat.Name }; }).ToList());
            }

            // The persisted mappings are merged last, after the materials taken from the model.
            revitToOM.TableMaterials.InitMerge(persistMaterials);
            // import connection
            revitToOM.AddConnectionToOpenModel(openModel, args.Item4, args.Item4.SelectedRevitBeams);

            // import loadcases and opad combinations
            revitToOM.AddLoadCases(openModel);
            revitToOM.AddCombinations(openModel);

            // convert results
            openModelResult = revitToOM.CreateIDEAOpenModelResults(openModel, args.Item4, openModelResult);

            // The weld option comes from the selection, while the equilibrium check is switched on
            // for every model built here.
            openModel.OriginSettings.ImportRecommendedWelds = args.Item4.ImportRecommendedWelds;
            openModel.OriginSettings.CheckEquilibrium = true;

            // The returned tables are the converter's current objects, which already hold every
            // merge made above.
            return new Tuple<OpenModelContainer, ConversionDictionaryString, ConversionDictionaryString>(new OpenModelContainer { OpenModel = openModel, OpenModelResult = openModelResult }, revitToOM.TableCrossSection, revitToOM.TableMaterials);
        }

        /// <summary>
        /// get name
        /// </summary>
        /// <returns></returns>
        public string GetName()
        {
            // This method hides the base GetName without overriding it, so a call through the base
            // type still returns the type name.
            return "Get selection event";
        }
    }
}
