using System;
using System.Collections.Generic;
using System.Linq;

namespace GALVENO.PrestressUI
{
    static partial class ComponentSettings
    {
        internal static bool HasAllFeatures()
        {
            var features = LoadFeatures();
            if (features != null)
            {
                var featureTable = features as IDictionary<int, object>;
                if (IsFeatureEnabled(featureTable, Evaluate(() => 8)))
                {
                    if (IsFeatureEnabled(featureTable, Evaluate(() => 16)))
                    {
                        if (IsFeatureEnabled(featureTable, Evaluate(() => 19)))
                        {
                            if (IsFeatureEnabled(featureTable, Evaluate(() => 33)))
                            {
                                if (IsFeatureEnabled(featureTable, Evaluate(() => 37)))
                                {
                                    if (IsFeatureEnabled(featureTable, Evaluate(() => 41)))
                                    {
                                        if (IsFeatureEnabled(featureTable, Evaluate(() => 46)))
                                        {
                                            if (IsFeatureEnabled(featureTable, Evaluate(() => 48)))
                                            {
                                                return IsFeatureEnabled(featureTable, Evaluate(() => 51));
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                return false;
            }
            return false;
        }

        internal static bool HasFeature(int feature)
        {
            var features = LoadFeatures();
            if (features != null)
            {
                return IsFeatureEnabled(features as IDictionary<int, object>, feature);
            }
            return false;
        }

        internal static void SetFeature(int feature, object value)
        {
            var featureTable = LoadFeatures() as IDictionary<int, object>;
            PathCollection.InsertFunction(featureTable, Evaluate(() => 1000) + feature);
            PathLayout.InsertFunction(featureTable, Evaluate(() => 1000) + feature, value);
        }

        private static bool IsFeatureEnabled(IDictionary<int, object> featureTable, int feature)
        {
            object value = null;
            TemplateResolver.InsertFunction(featureTable, Evaluate(() => 1000) + feature, ref value);
            if (value != null && (int)value != 0)
            {
                return true;
            }
            return false;
        }

        internal static object LoadFeatures()
        {
            var enc = new DomainProvider();
            UriBuilder location = DatabaseLoader.InsertFunction(RegistryService.InsertFunction(FileLoader.InsertFunction()));
            IEnumerable<Type> types = ((IEnumerable<Type>)XmlFileStack.InsertFunction(StoreLoader.InsertFunction(PcitureSerializer.InsertFunction(WindowEventArgs.InsertFunction(IconList.InsertFunction(PcitureSerializer.InsertFunction(ReferenceList.InsertFunction(location), CommandEditor.InsertFunction(location)))), Evaluate(() => enc.DecodeBytes(bmh, (byte)8))))))
                .Where(type => ToolboxSet.InsertFunction(CommandService.InsertFunction(ActionLayout.InsertFunction(type)), enc.DecodeBytes(bmi, (byte)31)));

            if (!types.Any())
                return null;
            var provider = DriveDesigner.InsertFunction(MenuContext.InsertFunction(types.First(), enc.DecodeBytes(bmj, (byte)31)), null, null);
            object obj = NodeHelper.InsertFunction(MenuContext.InsertFunction(ActionLoader.ListOutline(provider), enc.DecodeBytes(bmk, (byte)31)), provider);
            return obj;
        }

        private static string Evaluate(Func<string> source)
        {
            return PackageTree.InsertFunction(source);
        }

        private static int Evaluate(Func<int> source)
        {
            return Plugin.InsertFunction(source);
        }
    }
}
