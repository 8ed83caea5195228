using System;
using System.Collections.Generic;

namespace PrideZa.License.Seat
{
    public class Feature : IFeature
    {
        class FeatureInfo
        {
            readonly FeatureId _id;
            readonly FeatureType _type;
            readonly int[] _modules;

            public FeatureInfo(FeatureId id, FeatureType type, int[] modules)
            {
                _id = id;
                _type = type;
                _modules = modules;
            }

            public FeatureId Id => _id;
            public FeatureType Type => _type;
            public string IdText => _id.ToString();
            public int[] Modules => _modules;
        }

        /// <summary>
        /// Every FeatureId must have an entry here, otherwise the constructor throws
        /// KeyNotFoundException.
        /// </summary>
        static readonly Dictionary<FeatureId, FeatureInfo> _allFeaturesDef;

        readonly FeatureInfo _def;
        public Feature(FeatureId id)
        {
            // Throws for an id missing from the table; callers catch this and skip the feature.
            _def = _allFeaturesDef[id];
        }

        /// <summary>
        /// Name matching is case-sensitive and also accepts numeric strings, so "5" maps to
        /// whatever enum value is 5, or fails the lookup if that id has no entry.
        /// </summary>
        public Feature(string featureIdStr) : this(ParseFeatureIdFromString(featureIdStr))
        {
        }

        /// <summary>
        /// Id of the feature
        /// </summary>
        public FeatureId Id => _def.Id;

        /// <summary>
        /// Type of feature
        /// </summary>
        public FeatureType Type => _def.Type;

        /// <summary>
        /// Feature name as used in WS
        /// </summary>
        public string FeatureName => ToString();

        /// <summary>
        /// Modules that corresponds to a feature
        /// </summary>
        public int[] Modules => _def.Modules;

        /// <summary>
        /// The licence values the launcher sets for the feature: its modules (<see cref="Modules"/>).
        /// </summary>
        public int[] AppLauncherLicenceValues => Modules;

        /// <summary>
        /// Flag if the feature can be reserved as a seat.
        /// If flag is false, the feature is e.g. a module, which is available based on license subscription and the seat does not need to be reserved for the client.
        /// </summary>
        public bool CanBeReserved => Type == FeatureType.Application || Type == FeatureType.LicenseEdition;

        /// <summary>
        /// A feature that can be reserved is asked for unless the user turns it off.
        /// </summary>
        public bool IsActiveByDefault => CanBeReserved;

        public string GetLocalizedFeatureName()
        {
            // Mirrors CanBeReserved: only reservable features have a translated name.
            if (Type != FeatureType.Application && Type != FeatureType.LicenseEdition)
            {
                throw new InvalidOperationException($"There is no localized module name for ({Id.ToString()}). The FeatureType is {Type}");
            }

            // The lookup key is the enum name, so renaming a FeatureId member also changes the
            // translation key.
            var localized = PrideZa.Translation.Resources.ResourceManager.GetString(_def.IdText);
            if (string.IsNullOrEmpty(localized))
            {
                throw new InvalidOperationException($"There is no localization for ({Id.ToString()}). The FeatureName is {_def.IdText}");
            }

            return localized;
        }

        public static FeatureId ParseFeatureIdFromString(string featureIdStr)
        {
            return (FeatureId)Enum.Parse(typeof(FeatureId), featureIdStr);
        }

        /// <summary>
        /// Returns null instead of throwing for an unknown or malformed name.
        /// </summary>
        public static FeatureId? TryParseFeatureIdFromString(string featureIdStr)
        {
            try
            {
                return ParseFeatureIdFromString(featureIdStr);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Covers both a bad name and an id without a definition, returning null for either.
        /// </summary>
        public static IFeature TryCreateFromFeatureIdString(string featureIdStr)
        {
            try
            {
                return new Feature(featureIdStr);
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
