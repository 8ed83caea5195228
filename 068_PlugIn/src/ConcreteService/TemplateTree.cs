using PrideZa.Diagnostics;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace PlugIn.ConcreteService
{
    internal static partial class TemplateTree
    {
        private static readonly IIdeaLogger Logger = DomainStream.SearchDevice(DialogAttribute.SearchDevice(95), default(LoggerCreationOptions));

        /// <summary>
        /// Returns true only when the licensing component answers and every listed feature number
        /// has a nonzero entry. One missing feature makes the whole check false.
        /// </summary>
        internal static bool SearchDevice()
        {
            var value = CloseMenu();
            var entries = value as IDictionary<int, object>;
            // HasEntry adds 1000 to each feature number, so feature 8 is read from key 1008 and
            // feature 55 from key 1055.
            return value != null && HasEntry(entries, GetNumber(() => 8)) && HasEntry(entries, GetNumber(() => 16)) && HasEntry(entries, GetNumber(() => 19)) && HasEntry(entries, GetNumber(() => 33)) && HasEntry(entries, GetNumber(() => 37)) && HasEntry(entries, GetNumber(() => 41)) && HasEntry(entries, GetNumber(() => 46)) && HasEntry(entries, GetNumber(() => 48)) && HasEntry(entries, GetNumber(() => 51)) && HasEntry(entries, GetNumber(() => 53)) && HasEntry(entries, GetNumber(() => 55));
        }

        /// <summary>
        /// Checks a single feature with the same 1000 offset, so feature 12 is read from key 1012.
        /// </summary>
        internal static bool RebuildRegistry(int logger)
        {
            var value = CloseMenu();
            return value != null && HasEntry(value as IDictionary<int, object>, logger);
        }

        /// <summary>
        /// Writes advanceLevel under key 1000 + logger, so logger 5 is written to key 1005. The
        /// result of the first call is discarded.
        /// </summary>
        internal static void ReduceMenuItem(int logger, object advanceLevel)
        {
            var traits = CloseMenu() as IDictionary<int, object>;
            _ = FileSettings.SearchDevice(traits, GetNumber(() => 1000) + logger);
            FileCollection.SearchDevice(traits, GetNumber(() => 1000) + logger, advanceLevel);
        }

        /// <summary>
        /// A missing key, a null value or a zero value all count as not licensed. Any other value
        /// must be a boxed int, or the cast throws.
        /// </summary>
        private static bool HasEntry(IDictionary<int, object> value, int advanceLevel)
        {
            object entry = null;
            TextFileDesigner.SearchDevice(value, GetNumber(() => 1000) + advanceLevel, ref entry);
            if (entry == null || (int)entry == 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Looks up the licensing component by reflection on every call, so each check reads its
        /// current state instead of a stored copy.
        /// </summary>
        internal static object CloseMenu()
        {
            var service = new XmlFileService();
            UriBuilder path = MemoryLayout.SearchDevice(Partition.SearchDevice(RegistryInfo.SearchDevice()));
            Assembly requestContext = SolutionScope.SearchDevice(NetworkProvider.SearchDevice(XmlFileFactory.SearchDevice(ImageConverter.SearchDevice(NetworkProvider.SearchDevice(PaneEditor.SearchDevice(path), FormConverter.SearchDevice(path)))), GetText(() => service.ExitQueue(ExtractConnection, 8, '\0'))));
            object instance = StoreStack.SearchDevice(ToolbarSettings.SearchDevice(DriveSettings.SearchDevice(requestContext, service.ExitQueue(LoadPlugin, 12, '\0'), true, true), service.ExitQueue(SelectOptions, 31, '\0')), null, null);
            return ToolboxCollection.SearchDevice(ToolbarSettings.SearchDevice(OptionsStack.SearchDevice(instance), service.ExitQueue(DisposeImage, 31, '\0')), instance);
        }

        private static string GetText(Func<string> valueFactory)
        {
            return BitmapCollection.SearchDevice(valueFactory);
        }

        private static int GetNumber(Func<int> valueFactory)
        {
            return DirectoryAttribute.SearchDevice(valueFactory);
        }
    }
}
