/*
 * Persists license seat options. LoadOptions reads a seat configuration from XML storage and turns
 * its string-keyed feature flags into a typed ConfigurationOptions, falling back to defaults when
 * nothing usable loads. SaveConfigurationAsync loads the current options and hands a copy to the
 * caller's callback. Only when that copy then differs by value does it write the options back as a
 * SeatConfigurationV2 and notify other processes. The nested ConfigurationOptions supplies the
 * defaults, the copying and the value equality that this change detection depends on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using PrideZa.Diagnostics;
using PrideZa.License.Seat;
using PrideZa.License.Tools;

namespace Licensing
{
    class LicenseConfigurationStorage : IConfigurationStorage
    {
        private ICrossProcessCommunication _crossProcessCommunication;
        private readonly ISeatConfigurationXmlStorage _seatConfigurationXmlStorage;
        private readonly IRequestedFeaturesConfigurationJsonStorage _requestedFeaturesConfigurationJsonStorage;

        public LicenseConfigurationStorage(ICrossProcessCommunication crossProcessCommunication, ISeatConfigurationXmlStorage seatConfigurationXmlStorage, IRequestedFeaturesConfigurationJsonStorage requestedFeaturesConfigurationJsonStorage)
        {
            _crossProcessCommunication = crossProcessCommunication;
            _seatConfigurationXmlStorage = seatConfigurationXmlStorage;
            _requestedFeaturesConfigurationJsonStorage = requestedFeaturesConfigurationJsonStorage;
        }

        private static IIdeaLogger _logger = LoggerFactory.Create(LoggerName.LicenseProtocol);

        public IConfigurationOptionsV2 LoadConfigurationOptions()
        {
            return LoadOptions();
        }

        /// <summary>
        /// The clone goes to the callback and the freshly loaded options stay untouched, so the two
        /// can be compared once the callback's task completes.
        /// </summary>
        public async Task SaveConfigurationAsync(Func<IConfigurationOptionsV2, Task> optionsActionAsync)
        {
            var options = LoadOptions();
            var optionsBase = options.Clone();
            await optionsActionAsync(optionsBase);

            // Both operands are typed ConfigurationOptions, so the overloaded operator compares by
            // value. A callback that changes nothing, or sets a flag back to its loaded value,
            // causes no save and no notification.
            if (optionsBase != options)
            {
                _logger.Info($"{nameof(LicenseConfigurationStorage)}.{nameof(SaveConfigurationAsync)}, saving {optionsBase}");
                // create new SeatConfigurationV2
                var seatConfigurationV2 = new SeatConfigurationV2();
                seatConfigurationV2.KeepSeatReserved = optionsBase.KeepSeatReserved;
                // Keys are written as the FeatureId's ToString text, which LoadOptions maps back
                // to FeatureId values through FeatureIdFromString.
                seatConfigurationV2.ActiveFeatures = optionsBase.ActiveFeatures.ToDictionary(
                    item => item.Key.ToString(),
                    item => item.Value);
                // The save comes before the cross-process notification, so a process that reloads
                // when notified can find the new configuration.
                _seatConfigurationXmlStorage.Save(seatConfigurationV2);

                _logger.Info($"{nameof(LicenseConfigurationStorage)}.{nameof(SaveConfigurationAsync)} saved.");

                // notify other processes
                _crossProcessCommunication.NotifyLicenseConfigurationChange();
            }
            else
            {
                _logger.Info($"{nameof(LicenseConfigurationStorage)}.{nameof(SaveConfigurationAsync)}, no change detected {optionsBase}");
            }
        }

        private ConfigurationOptions LoadOptions()
        {
            _logger.Info($"{nameof(LicenseConfigurationStorage)}.{nameof(LoadConfigurationOptions)}");

            // Any failure while loading or converting is logged as a warning and the defaults are
            // returned instead. This includes ToDictionary throwing on a duplicate FeatureId when
            // two stored keys map to the same feature.
            try
            {
                var seatConfigurationV2 = _seatConfigurationXmlStorage.Load();
                if (seatConfigurationV2 is not null)
                {
                    // Entries whose key CreateFromString maps to null are dropped, so keys that
                    // don't map to a FeatureId are ignored without error.
                    var customerConfigurationOptionsBase = new ConfigurationOptions
                    {
                        KeepSeatReserved = seatConfigurationV2.KeepSeatReserved,
                        ActiveFeatures = seatConfigurationV2.ActiveFeatures
                            .Select(item => new KeyValuePair<FeatureId?, bool>(FeatureIdFromString.CreateFromString(item.Key), item.Value))
                            .Where(item => item.Key is not null)
                            .ToDictionary(item => (FeatureId)item.Key, item => item.Value)
                    };

                    _logger.Info($"{nameof(LicenseConfigurationStorage)}.{nameof(LoadConfigurationOptions)}=&gt;{customerConfigurationOptionsBase}");

                    return customerConfigurationOptionsBase;
                }
            }
            catch (Exception e)
            {
                _logger.Warn($"{nameof(LicenseConfigurationStorage)}.{nameof(LoadConfigurationOptions)}=X", e);
            }

            // Reached when storage returns null or when loading threw.
            var config = new ConfigurationOptions();

            _logger.Info($"{nameof(LicenseConfigurationStorage)}.{nameof(LoadConfigurationOptions)}=&gt;default {config}");
            return config;
        }

        /// <summary>
        /// Mutable options with value semantics. Equality covers the seat flag and the exact set of
        /// feature entries.
        /// </summary>
        private class ConfigurationOptions : IConfigurationOptionsV2, IEquatable<ConfigurationOptions>
        {
            private bool _keepSeatReserved;
            private Dictionary<FeatureId, bool> _activeFeatures;

            public ConfigurationOptions()
            {
                _keepSeatReserved = false;
                _activeFeatures = new Dictionary<FeatureId, bool>();
                // Only default-active features get an entry, set to true. The others are absent
                // rather than false, and Equals treats absent and false as different.
                foreach (var featureId in Enum.GetValues(typeof(FeatureId)).Cast<FeatureId>())
                {
                    if (new Feature(featureId).IsActiveByDefault)
                    {
                        _activeFeatures[featureId] = true;
                    }
                }
            }

            public ConfigurationOptions(ConfigurationOptions other)
            {
                _keepSeatReserved = other._keepSeatReserved;
                // Copies the dictionary so that flag edits made through a clone don't reach the
                // original, which the change check in SaveConfigurationAsync relies on.
                _activeFeatures = new Dictionary<FeatureId, bool>(other._activeFeatures);
            }

            public bool KeepSeatReserved
            {
                get => _keepSeatReserved;
                set => _keepSeatReserved = value;
            }

            public Dictionary<FeatureId, bool> ActiveFeatures
            {
                get => _activeFeatures;
                set => _activeFeatures = value;
            }

            public override string ToString()
            {
                return $"KeepSeatReserved={KeepSeatReserved}, ActiveFeatures=[{string.Join(", ", _activeFeatures.Select(item => $"{item.Key.ToString()}:{item.Value}"))}]";
            }

            public ConfigurationOptions Clone()
            {
                return new ConfigurationOptions(this);
            }

            public static bool operator ==(ConfigurationOptions left, ConfigurationOptions right)
            {
                // Also handles two null operands, which count as equal.
                if (ReferenceEquals(left, right))
                {
                    return true;
                }
                if (left is null)
                {
                    return false;
                }
                if (right is null)
                {
                    return false;
                }
                return left.Equals(right);
            }

            public static bool operator !=(ConfigurationOptions left, ConfigurationOptions right)
            {
                return !(left == right);
            }

            public bool Equals(ConfigurationOptions other)
            {
                if (other is null)
                {
                    return false;
                }
                if (ReferenceEquals(this, other))
                {
                    return true;
                }
                // Equal counts plus every key of this found in other with the same value means the
                // maps match exactly. For example, {A:true} and {A:true, B:false} differ by count
                // and so are not equal.
                return _keepSeatReserved == other._keepSeatReserved
                    && _activeFeatures.Count == other._activeFeatures.Count
                    && _activeFeatures.All(item => other._activeFeatures.TryGetValue(item.Key, out var value) && value == item.Value);
            }

            public override bool Equals(object obj)
            {
                return Equals(obj as ConfigurationOptions);
            }

            public override int GetHashCode()
            {
                // Uses only the flag and the entry count, which equal objects always share. For
                // example, true with two features gives 1*397 ^ 2 = 399, and false with two
                // features gives 2.
                return (_keepSeatReserved.GetHashCode() * 397) ^ _activeFeatures.Count;
            }
        }
    }
}
