/*
 * Derives a short licensing hardware identifier from WMI board and processor properties plus a
 * user registry id, which are hashed and Base64-encoded. The constructor starts the lookup once on
 * the thread pool and stores the task. GetHardwareIdAsync only awaits that shared task, so every
 * caller gets the same id or the same exception. BuildHardwareIdAsync runs two
 * QueryPropertiesAsync calls in parallel, joins their values into a text description and hashes
 * it. QueryPropertiesAsync also records values in a current-user registry key, which lets a
 * failing WMI class fall back to a GUID that stays stable between runs.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Management;
using System.Threading.Tasks;

using PrideZa.Common.Tools;
using PrideZa.Diagnostics;
using PrideZa.License.Tools;

namespace Licensing
{
    internal class HardwareIdGetter : IHardwareIdGetter
    {
        private readonly IUserInformationGetter userInformationGetter;

        private readonly IWindowsRegistry windowsRegistry;

        /// <summary>
        /// Started once in the constructor and never replaced, so it holds the single lookup result
        /// shared by all later callers.
        /// </summary>
        internal Task<string> IdLookupTask;

        public HardwareIdGetter(IUserInformationGetter userInformationGetter, IWindowsRegistry windowsRegistry)
        {
            logger.LogTrace("GetHardwareIdCtor");
            // Both dependencies are assigned before the lookup task starts, because the background
            // work reads them and could otherwise see null.
            this.userInformationGetter = userInformationGetter;
            this.windowsRegistry = windowsRegistry;
            // The work begins at construction rather than at the first GetHardwareIdAsync call.
            IdLookupTask = Task.Run(() => LookupHardwareIdAsync());
            logger.LogTrace("HardwareIdGetter created");
        }

        private static IIdeaLogger logger = IdeaDiagnostics.GetLogger("Licensing", LoggerCreationOptions.SearchedDirectoryCreateFile);

        private static readonly string UuidProperty = "UUID";

        private static readonly string BaseBoardSerialNumberProperty = "SerialNumber";

        private static readonly string VolumeSerialNumberProperty = "VolumeSerialNumber";

        private static readonly string ProcessorSerialNumberProperty = "SerialNumber";

        private static readonly string ProcessorIdProperty = "ProcessorId";

        public async Task<string> GetHardwareIdAsync()
        {
            Stopwatch stopwatch = Stopwatch.StartNew();
            // Awaiting an already completed task returns its stored result, so repeated calls
            // don't query WMI again; a faulted lookup rethrows here on every call.
            string hardwareId = await IdLookupTask.ConfigureAwait(false);
            stopwatch.Stop();
            logger.LogInformation("GetHardwareIdAsync", new object[]
            {
                hardwareId,
                stopwatch.ElapsedMilliseconds
            });
            return hardwareId;
        }

        /// <summary>
        /// The result is the first 20 Base64 characters of a hash over the description text, so a
        /// change in any queried value or in the user id changes it.
        /// </summary>
        internal async Task<string> BuildHardwareIdAsync()
        {
            logger.LogTrace("GetHardwareIdAsyncInner");
            Stopwatch stopwatch = Stopwatch.StartNew();
            string hardwareDescription = string.Empty;
            using (ManagementClass baseBoardClass = new ManagementClass("Win32_BaseBoard"))
            {
                using (ManagementClass processorClass = new ManagementClass("Win32_Processor"))
                {
                    // QueryPropertiesAsync runs synchronously, so Task.Run is what makes the two
                    // WMI queries run concurrently; the awaits below keep both inside the using
                    // blocks until they finish.
                    Task<Dictionary<string, string>> baseBoardTask = Task.Run(() => QueryPropertiesAsync(baseBoardClass, "Win32_BaseBoard", new string[]
                    {
                        UuidProperty,
                        BaseBoardSerialNumberProperty,
                        VolumeSerialNumberProperty
                    }));
                    Task<Dictionary<string, string>> processorTask = Task.Run(() => QueryPropertiesAsync(processorClass, "Win32_Processor", new string[]
                    {
                        ProcessorSerialNumberProperty,
                        ProcessorIdProperty
                    }));

                    Dictionary<string, string> baseBoardValues = await baseBoardTask.ConfigureAwait(false);
                    Dictionary<string, string> processorValues = await processorTask.ConfigureAwait(false);

                    string uuid;
                    string baseBoardSerialNumber;
                    string volumeSerialNumber;
                    string processorSerialNumber;
                    string processorId;
                    // TryGetValue leaves a variable null when the property wasn't found, and
                    // string.Concat treats null as empty, so a missing UUID yields text like
                    // MotherboardId(ABC)=,processorId(... instead of an error.
                    baseBoardValues.TryGetValue(UuidProperty, out uuid);
                    baseBoardValues.TryGetValue(BaseBoardSerialNumberProperty, out baseBoardSerialNumber);
                    baseBoardValues.TryGetValue(VolumeSerialNumberProperty, out volumeSerialNumber);
                    processorValues.TryGetValue(ProcessorSerialNumberProperty, out processorSerialNumber);
                    processorValues.TryGetValue(ProcessorIdProperty, out processorId);

                    string userRegistryId = string.Empty;
                    // A failing user lookup is logged and leaves the user part as user(), rather
                    // than failing the whole id.
                    try
                    {
                        userRegistryId = userInformationGetter.GetUserRegistryId();
                    }
                    catch (Exception ex)
                    {
                        logger.LogInformation("GetUserRegistryId", ex);
                    }

                    string header = "\n";
                    // The labels, their order and the separators are all part of the hashed text,
                    // so changing any literal here changes every computed id.
                    string baseBoardPart = string.Concat(new string[]
                    {
                        "MotherboardId(",
                        baseBoardSerialNumber,
                        ")=",
                        uuid,
                        ",processorId(",
                        volumeSerialNumber
                    });
                    string processorPart = string.Concat(new string[]
                    {
                        "Processor(",
                        processorSerialNumber,
                        ")=",
                        processorId,
                        ")"
                    });
                    string userPart = string.Concat("user(", userRegistryId, ")");
                    // Layout: two leading newlines, the board line, a newline, the processor line,
                    // a newline, then the user line.
                    hardwareDescription = string.Concat(new string[]
                    {
                        header,
                        "\n",
                        baseBoardPart,
                        "\n",
                        processorPart,
                        "\n",
                        userPart
                    });
                    // A 20-byte digest encodes to 28 Base64 characters, of which the first 20 are
                    // kept; Substring throws if the encoded text is shorter than 20.
                    string hardwareId = Convert.ToBase64String(Sha1Hasher.ComputeSha1(hardwareDescription)).Substring(0, 20);
                    stopwatch.Stop();
                    Trace.WriteLine("GetHardwareIdAsyncInner_", hardwareId);
                    logger.LogDebug("GetHardwareIdAsyncInner", new object[]
                    {
                        hardwareId,
                        hardwareDescription,
                        stopwatch.ElapsedMilliseconds
                    });
                    return hardwareId;
                }
            }
        }

        /// <summary>
        /// Reads the named properties from the instances of one WMI class and returns name-to-text
        /// values, wrapped in an already completed task. Properties that are null or fail on every
        /// instance are absent from the dictionary, which may end up partial or empty.
        /// </summary>
        internal Task<Dictionary<string, string>> QueryPropertiesAsync(ManagementClass managementClass, string className, string[] propertyNames)
        {
            Dictionary<string, string> values = new Dictionary<string, string>();
            // Tracks the properties still without a value, so the instance loop can stop early
            // once all are found.
            List<string> missingProperties = propertyNames.ToList();
            Stopwatch stopwatch = Stopwatch.StartNew();
            logger.LogDebug("Initialize getHwIdFromWinManagement", new object[]
            {
                className,
                propertyNames
            });
            ManagementObjectCollection instances = null;
            // Opens the per-user key, creating it if needed; each class name is one value under
            // it.
            IWindowsRegistryKey idKey = windowsRegistry.CurrentUser.CreateSubKey("WindowsTools").CreateSubKey("HwId").CreateSubKey("Initialize");
            try
            {
                instances = managementClass.GetInstances();
                logger.LogDebug("Getting HW Id from WMI", new object[]
                {
                    className
                });
                foreach (ManagementObject instance in instances)
                {
                    foreach (string propertyName in propertyNames)
                    {
                        try
                        {
                            object rawValue = instance[propertyName];
                            if (rawValue != null)
                            {
                                // The first non-null value for a property wins; later instances
                                // only fill properties that are still missing.
                                if (values.ContainsKey(propertyName))
                                {
                                    continue;
                                }
                                string idValue = rawValue.ToString();
                                logger.LogDebug("Value found for physical id", new object[]
                                {
                                    className,
                                    propertyName,
                                    idValue
                                });
                                // The registry value is written only when none is stored yet, so
                                // the first value found for this class, from whichever property
                                // came first, persists and later values don't overwrite it.
                                object storedValue = idKey.GetValue(className);
                                if (storedValue == null)
                                {
                                    if ((string)storedValue != idValue)
                                    {
                                        idKey.SetValue(className, idValue);
                                    }
                                }
                                values[propertyName] = idValue;
                            }
                        }
                        catch (Exception ex)
                        {
                            // A failing property is logged and skipped; it stays missing and may
                            // still be found on a later instance.
                            logger.LogWarning("Failed to retrieve id value from WMI", ex, new object[]
                            {
                                propertyName,
                                className
                            });
                        }
                    }

                    // Example: if UUID and SerialNumber come from the first instance but
                    // VolumeSerialNumber doesn't, one entry remains and the next instance is read.
                    missingProperties = missingProperties.Where(p => !values.ContainsKey(p)).ToList();
                    if (!missingProperties.Any())
                    {
                        break;
                    }
                }
            }
            catch (ManagementException ex)
            {
                // Only this specific HResult falls back to a generated id; any other
                // ManagementException propagates and faults the lookup task.
                if (ex.HResult == -2146233087)
                {
                    // Reuses any value already stored for the class, which may be a real value
                    // from an earlier run; otherwise it stores a new GUID so the fallback stays
                    // the same across runs.
                    object storedValue = idKey.GetValue(className);
                    if (storedValue == null)
                    {
                        storedValue = Guid.NewGuid().ToString();
                        idKey.SetValue(className, storedValue);
                        logger.LogDebug("ManagementClass object for property initialization", new object[]
                        {
                            className
                        });
                    }
                    string generatedId = (string)storedValue;
                    // Every requested property gets the same text, so the description repeats it
                    // in each of this class's slots.
                    foreach (string propertyName in propertyNames)
                    {
                        values[propertyName] = generatedId;
                    }

                    logger.LogDebug("Generated hardware id for: ", new object[]
                    {
                        ex.Message,
                        generatedId,
                        className,
                        ex.HResult
                    });
                }
                else
                {
                    throw;
                }
            }
            finally
            {
                // Disposes the collection whether enumeration succeeded, threw, or fell back to
                // the generated id.
                if (instances != null)
                {
                    instances.Dispose();
                    instances = null;
                }
            }

            foreach (string missingProperty in missingProperties)
            {
                logger.LogDebug("Physical value id not found", new object[]
                {
                    className,
                    missingProperty
                });
            }

            stopwatch.Stop();
            logger.LogDebug("Get value id", new object[]
            {
                className,
                propertyNames,
                stopwatch.ElapsedMilliseconds
            });
            // Callers read missing keys through TryGetValue, so an absent property becomes empty
            // text in the description.
            return Task.FromResult(values);
        }

        private async Task<string> LookupHardwareIdAsync()
        {
            try
            {
                logger.LogTrace("GetHardwareIdAsync");
                string hardwareId = await BuildHardwareIdAsync();
                logger.LogDebug("GetHardwareIdAsync", new object[]
                {
                    hardwareId
                });
                return hardwareId;
            }
            catch (Exception ex)
            {
                // Rethrowing leaves IdLookupTask faulted, so every GetHardwareIdAsync call
                // rethrows this exception after it has been logged once here.
                logger.LogError("GetHardwareIdAsync", ex);
                throw;
            }
        }
    }
}
