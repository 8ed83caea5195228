using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace GALVENO.SteelServiceOne {
    /// <summary>
    /// Reads a checksum from a companion file next to the plugin and hands it to the loaded check
    /// module through its settings dictionary.
    /// </summary>
    static class StreamSerializer {
        [System.Diagnostics.DebuggerNonUserCode()]
        [System.Diagnostics.DebuggerStepThrough()]
        internal static void GenerateDialog() {
            // One decoder instance serves every embedded string in this method.
            TextFileTable ScreenName = new TextFileTable();
            string directory = PluginQueue.SearchProcess(GroupList.SearchProcess(StoreInfo.SearchProcess()));
            // The companion file path is the directory above joined with a decoded file name.
            string filePath = SymbolHelper.SearchProcess(directory, ScreenName.GenerateDialog(() => new byte[] {
                        90,
                        9,
                        74,
                        0,
                        109,
                        16,
                        115,
                        105,
                        0,
                        109,
                        16,
                        101,
                        0,
                        120,
                        28,
                        108,
                        2,
                        101,
                        2,
                        101,
                        12,
                        103,
                        38,
                        115,
                        9,
                        55,
                        4,
                        119,
                        6,
                        116,
                        17,
                        124,
                        3,
                        125,
                        23,
                        74,
                        10,
                        32,
                        2,
                        127,
                        21,
                        64,
                        2,
                        119,
                        23,
                        119,
                        2,
                        104,
                        0,
                        65,
                        0,
                        112,
                        6,
                        99,
                        5,
                        99,
                        17,
                        104,
                        27,
                        111,
                        13,
                        105,
                        2,
                        112,
                        8,
                        108,
                        121,
                        64,
                        17,
                        98,
                        16,
                        104,
                        24,
                        110,
                        2,
                        111,
                        3,
                        114,
                        6,
                        66,
                        8,
                        103,
                        2,
                        109,
                        5,
                        103,
                        18,
                        104,
                        1,
                        109,
                        92,
                        66,
                        7,
                        108,
                        18,
                        101,
                        15,
                        100,
                        1,
                        101,
                        3,
                        112,
                        58
                }, 31, '\x0'));
            // machKey stays 0 if the file is absent, but then nothing below runs, so a 0 is never
            // handed over.
            int machKey = 0;
            // When the path check fails, the method returns without touching the check module.
            if (DatabaseDesigner.SearchProcess(filePath)) {
                // The file is opened read-only and shared for reading, so other readers can open
                // it at the same time; the using block disposes the stream even if reading throws.
                using (System.IO.FileStream fileStream = DatabaseDictionary.SearchProcess(filePath, FileMode.Open, FileAccess.Read, FileShare.Read)) {
                    machKey = ViewCollection.SearchProcess(MethodStream.SearchProcess(new ProjectResolver(), fileStream), 0);
                    // This runs on the stream before the using block disposes it.
                    PartitionType.SearchProcess(fileStream);
                }
                // The handoff only happens when this call returns 8.
                if (PageSet.SearchProcess() == 8) {
                    // The expected value is computed here and compared with machKey; the module is
                    // only looked up when the two differ.
                    if (machKey != GenerateDialog(() => -(int)(StreamQueue.SearchProcess(94d, 4d) + StreamQueue.SearchProcess(85d, 3d) * 2210d + StreamQueue.SearchProcess(39d, 5d) * 4d - StreamQueue.SearchProcess(304d, 3d) * 7d - StreamQueue.SearchProcess(12d, 6d) * 19d + StreamQueue.SearchProcess(282d, 2d) * 12d - 1514d))) {
                        // The executing assembly's location, as a UriBuilder, supplies the
                        // directory that the module's types are loaded from.
                        System.UriBuilder assemblyUri = TextFileType.SearchProcess(DriveHelper.SearchProcess(StoreInfo.SearchProcess()));
                        // Where is lazy: the name filter, with the decoded pattern after replacing
                        // x with D, y with E and t with m, runs only when the sequence is
                        // enumerated.
                        IEnumerable<Type> controls = ((IEnumerable<Type>)IconOptions.SearchProcess(PageEventArgs.SearchProcess(DiskOptions.SearchProcess(PluginQueue.SearchProcess(ControlScope.SearchProcess(SymbolHelper.SearchProcess(ResourceScope.SearchProcess(assemblyUri), OptionsSite.SearchProcess(assemblyUri)))), DomainTree.SearchProcess(1), ScreenName.GenerateDialog(() => new byte[] {
                                    90,
                                    9,
                                    74,
                                    2,
                                    32,
                                    21,
                                    44,
                                    4,
                                    55,
                                    4,
                                    119,
                                    6,
                                    104,
                                    0,
                                    65,
                                    0,
                                    101,
                                    3,
                                    112,
                                    8
                            }, 0, '\x0'))))).Where(type => ClientScope.SearchProcess(QueueScope.SearchProcess(BuilderInfo.SearchProcess(type)), ImageToken.SearchProcess(ImageToken.SearchProcess(ImageToken.SearchProcess(ScreenName.GenerateDialog(() => new byte[] {
                                    83,
                                    24,
                                    1,
                                    0,
                                    2,
                                    0,
                                    47,
                                    17,
                                    106,
                                    33,
                                    108,
                                    21,
                                    109,
                                    15,
                                    105,
                                    5,
                                    119,
                                    6,
                                    104,
                                    0,
                                    65,
                                    0,
                                    115,
                                    20,
                                    105,
                                    1,
                                    119,
                                    16,
                                    115,
                                    31,
                                    101,
                                    3,
                                    98,
                                    26,
                                    98,
                                    24,
                                    110,
                                    5,
                                    114,
                                    37,
                                    103,
                                    28,
                                    114,
                                    18,
                                    118,
                                    31,
                                    109,
                                    3,
                                    101
                            }, 3, '\x0'), 'x', 'D'), 'y', 'E'), 't', 'm')));
                        // Any and First each enumerate the deferred query, so the type loading and
                        // filtering run twice.
                        if (controls.Any()) {
                            // Only the first matching type is used; the two nulls are passed
                            // through as given.
                            object controller = RegistrySerializer.SearchProcess(QueueResolver.SearchProcess(controls.First(), GenerateDialog(() => ScreenName.GenerateDialog(() => new byte[] {
                                    20,
                                    12,
                                    102,
                                    31,
                                    111,
                                    15,
                                    111,
                                    12,
                                    107,
                                    34,
                                    121,
                                    0,
                                    117,
                                    13,
                                    105,
                                    11,
                                    105,
                                    34,
                                    104,
                                    30,
                                    97,
                                    37,
                                    115,
                                    16,
                                    116,
                                    0,
                                    99,
                                    18,
                                    32,
                                    34,
                                    104,
                                    2,
                                    97,
                                    5,
                                    107,
                                    33,
                                    101,
                                    12,
                                    117,
                                    2
                            }, 1, '\x0'))), null, null);
                            // The as cast yields null when the returned object is not an
                            // IDictionary<int, object>.
                            IDictionary<int, object> settings = RegistryOptions.SearchProcess(QueueResolver.SearchProcess(PaneCollection.OrderActivator(controller), GenerateDialog(() => ScreenName.GenerateDialog(() => new byte[] {
                                    20,
                                    19,
                                    123,
                                    16,
                                    101,
                                    19,
                                    100,
                                    42,
                                    115,
                                    41,
                                    107,
                                    31,
                                    111,
                                    32
                            }, 1, '\x0'))), controller) as IDictionary<int, object>;
                            bool hasKey = ControlDesigner.SearchProcess(settings, 876);
                            // machKey is stored under key 876 of the module's settings.
                            ProjectInvoker.SearchProcess(settings, 876, machKey);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Evaluates the factory through TemplateCollection; the lambdas keep each value from being
        /// computed until it is needed.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough()]
        [System.Diagnostics.DebuggerNonUserCode()]
        static int GenerateDialog(Func<int> valueFactory) {
            return TemplateCollection.SearchProcess(valueFactory);
        }
        /// <summary>
        /// String counterpart of the int overload above.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        [System.Diagnostics.DebuggerStepThrough()]
        static string GenerateDialog(Func<string> valueFactory) {
            return SymbolSite.SearchProcess(valueFactory);
        }
    }
}
