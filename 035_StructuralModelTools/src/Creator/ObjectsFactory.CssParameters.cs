/*
 * Reads typed values by name from a cross-section parameter set, resolves cross-section names
 * against the shared profile library, and builds cross-section factories. Each lookup helper scans
 * the parameter list in order and returns the first entry whose name matches. The Get helpers log
 * a warning, add a data-not-found message to the caller's message list and return a fallback value
 * when the name is missing; the Has helpers only report whether the name is there.
 * ConvertToIdeaCSSName picks which library tables to leave out from the model's conversion option,
 * then tries a lookup by profile GUID before falling back to a search by name.
 */
using GALVENO.StructModel.Structure.IDEA;
using System;
using System.Collections.Generic;
using StructuralModel = GALVENO.StructModel.StructuralModel;
using GALVENO.StructModel.Libraries.Material;
using static System.Collections.Specialized.BitVector32;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Connection;
using PrideZa.Diagnostics;
using PrideZa.Common;
using IdeaLoggerFactory = PrideZa.Common.IdeaLoggerFactory;

namespace StructuralModelTools.Creator
{
    /// <summary>
    /// Factory for create primitve objects of structural model
    /// </summary>
    public partial class ObjectsFactory
    {
        /// <summary>
        /// logger
        /// </summary>
        static IIdeaLogger ideaLogger = IdeaLoggerFactory.CreateLogger("3000");


        /// <summary>
        /// Runs once before the class is first used, so the UseFromSMClass set is filled before any
        /// static member can read it.
        /// </summary>
        static ObjectsFactory()
        {
            UseFromSMClass = new HashSet<Type>()
            {
                typeof(CI.Common.CheckMember.IDesignMember),
                typeof(GALVENO.StructModel.Structure.IConnectionPoint)
            };
        }

        /// <summary>
        /// Creates a new MprlManager and passes the same instance both to RegisterCSSStorage and to
        /// GetFactory, so the storage that is registered and the factory share one manager. When no
        /// argument is given, containerStorage is null and is passed on as null.
        /// </summary>
        public static GALVENO.StructModel.Libraries.CrossSection.CssFactory GetCssFactory(CI.DataModel.IContainerStorage containerStorage = null)
        {
            SyneLin.MprlManager.MprlManager mprlManager = new SyneLin.MprlManager.MprlManager();
            return GALVENO.StructModel.Libraries.CrossSection.CssFactory.GetFactory(GALVENO.StructModel.Libraries.CrossSection.CssFactory.RegisterCSSStorage(containerStorage, mprlManager), containerStorage, mprlManager);
        }
        /// <summary>
        /// Uses the model's CrossSectionStorage and DesignCrossSectionStorage with a new
        /// MprlManager. A null model does not throw here; it falls back to GetFactory(null) and
        /// creates no manager.
        /// </summary>
        public static GALVENO.StructModel.Libraries.CrossSection.CssFactory GetCssFactory(GALVENO.StructModel.IStructuralModel structuralModel)
        {
            if (structuralModel != null)
            {
                SyneLin.MprlManager.MprlManager mprlManager = new SyneLin.MprlManager.MprlManager();
                return GALVENO.StructModel.Libraries.CrossSection.CssFactory.GetFactory(structuralModel.CrossSectionStorage, structuralModel.DesignCrossSectionStorage, mprlManager);
            }
            return GALVENO.StructModel.Libraries.CrossSection.CssFactory.GetFactory(null);
        }

        /// <summary>
        /// Compares names with the string == operator, which is case-sensitive and ordinal. When no
        /// name matches, the missing name is logged and reported under ObjectDataNotFoundC0073 with
        /// cssSimple as the source, and "A" is returned.
        /// </summary>
        private static string GetStringCSS(string name, SyneLin.OpenModel.CrossSection.CrossSectionParameter cssSimple, SyneLin.OpenModel.Message.OpenMessages messages)
        {
            for(var su =0; su < cssSimple.Parameters.Count; su++)
            {
                if(name == cssSimple.Parameters[su].ParameterName)
                {
                    return (cssSimple.Parameters[su] as SyneLin.OpenModel.CrossSection.ParameterString).Value;
                }
            }
            ideaLogger.Warn($"GetStringCSS[{name}]: {cssSimple.CrossSectionId}", null);
            messages.Add(new SyneLin.OpenModel.Message.Message(SyneLin.OpenModel.Message.MessageNumber.ObjectDataNotFoundC0073, cssSimple, name, string.Empty));
            return "A";
        }
        /// <summary>
        /// Neither logs nor adds a message. When the name is absent, val keeps whatever the caller
        /// passed in; for example, ConvertToIdeaCSSName's guid stays string.Empty and the method
        /// returns false.
        /// </summary>
        private static bool HasStringCSS(string name, SyneLin.OpenModel.CrossSection.CrossSectionParameter cssSimple, ref string val)
        {
            for (var su = 0; su < cssSimple.Parameters.Count; su++)
            {
                if (name == cssSimple.Parameters[su].ParameterName)
                {
                    val = (cssSimple.Parameters[su] as SyneLin.OpenModel.CrossSection.ParameterString).Value;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Checks only that the name is present and never looks at the parameter's type or value.
        /// </summary>
        private static bool HasValueCSS(string name, SyneLin.OpenModel.CrossSection.CrossSectionParameter cssSimple)
        {
            for (var su = 0; su < cssSimple.Parameters.Count; su++)
            {
                if (name == cssSimple.Parameters[su].ParameterName)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// When the name is missing, this returns 0.0 after reporting it. A caller can therefore
        /// tell a stored zero from a missing parameter only through the messages.
        /// </summary>
        internal static double GetDoubleCSS(string name, SyneLin.OpenModel.CrossSection.CrossSectionParameter cssSimple, SyneLin.OpenModel.Message.OpenMessages messages)
        {
            for (var su = 0; su < cssSimple.Parameters.Count; su++)
            {
                if (string.Equals(name, cssSimple.Parameters[su].ParameterName, StringComparison.Ordinal))
                {
                    return (cssSimple.Parameters[su] as SyneLin.OpenModel.CrossSection.ParameterDouble).Value;
                }
            }
            ideaLogger.Warn($"GetDouleCSS[{name}]: {cssSimple.CrossSectionId}", null);
            messages.Add(new SyneLin.OpenModel.Message.Message(SyneLin.OpenModel.Message.MessageNumber.ObjectDataNotFoundC0073, cssSimple, name, string.Empty));
            return 0.0;
        }

        /// <summary>
        /// Matches names the same way as GetDoubleCSS and returns false when the name is not found,
        /// after logging and reporting it.
        /// </summary>
        internal static bool GetBoolCSS(string name, SyneLin.OpenModel.CrossSection.CrossSectionParameter cssSimple, SyneLin.OpenModel.Message.OpenMessages messages)
        {
            for (var su = 0; su < cssSimple.Parameters.Count; su++)
            {
                if (string.Equals(name, cssSimple.Parameters[su].ParameterName, StringComparison.Ordinal))
                {
                    return (cssSimple.Parameters[su] as SyneLin.OpenModel.CrossSection.ParameterBool).Value;
                }
            }
            ideaLogger.Warn($"GetDouleCSS[{name}]: {cssSimple.CrossSectionId}", null);
            messages.Add(new SyneLin.OpenModel.Message.Message(SyneLin.OpenModel.Message.MessageNumber.ObjectDataNotFoundC0073, cssSimple, name, string.Empty));
            return false;
        }

        /// <summary>
        /// Returns null when the name is not found, so callers must handle a null reference
        /// element.
        /// </summary>
        private static SyneLin.OpenModel.ReferenceElement GetReferenceElementParam(string name, SyneLin.OpenModel.CrossSection.CrossSectionParameter cssSimple, SyneLin.OpenModel.Message.OpenMessages messages)
        {
            for (var su = 0; su < cssSimple.Parameters.Count; su++)
            {
                if (name == cssSimple.Parameters[su].ParameterName)
                {
                    return (cssSimple.Parameters[su] as SyneLin.OpenModel.CrossSection.ParameterReferenceElement).Value;
                }
            }
            ideaLogger.Warn($"GetReferenceElementParam[{name}]: {cssSimple.CrossSectionId}", null);
            messages.Add(new SyneLin.OpenModel.Message.Message(SyneLin.OpenModel.Message.MessageNumber.ObjectDataNotFoundC0073, cssSimple, name, string.Empty));
            return null;
        }

        /// <summary>
        /// Returns the result of GetIdeaCssOrName for the library entry that matches css, or null
        /// when neither the GUID lookup nor the name lookup finds an entry.
        /// </summary>
        public static string ConvertToIdeaCSSName(SyneLin.OpenModel.OpenModel openModel, SyneLin.OpenModel.CrossSection.CrossSectionParameter openObj1, string css)
        {
            // Stays null when OptionConversion is null or the method is None. DirectOnly excludes
            // the EN1995 types, StandardOnly excludes the standard EN1993 types, and
            // StandardAndDirect excludes both.
            string[] cssExclude = null;
            if (openModel.OptionConversion != null)
            {
                switch (openModel.OptionConversion.CrossSectionConversionMethod)
                {
                    case SyneLin.OpenModel.CrossSectionConversionTable.None:
                        break;
                    case SyneLin.OpenModel.CrossSectionConversionTable.DirectOnly:
                        cssExclude = new string[] { SyneLin.MprlModel.MprlCssHeader.CII_EN1995Types };
                        break;
                    case SyneLin.OpenModel.CrossSectionConversionTable.StandardOnly:
                        cssExclude = new string[] { SyneLin.MprlModel.MprlCssHeader.CII_Standard_EN1993Types };
                        break;
                    case SyneLin.OpenModel.CrossSectionConversionTable.StandardAndDirect:
                        cssExclude = new string[] { SyneLin.MprlModel.MprlCssHeader.CII_Standard_EN1993Types, SyneLin.MprlModel.MprlCssHeader.CII_EN1995Types };
                        break;
                }
            }

            string guid = string.Empty;
            SyneLin.MprlModel.IMprlElementHeader mprlCss = null;
            // The GUID lookup is only tried when the parameter set has a ProfileGuid entry. Guid's
            // string constructor throws FormatException if the stored text is not a valid GUID.
            if (HasStringCSS(SyneLin.OpenModel.CrossSection.CrossSectionParameter.ProfileGuid, openObj1, ref guid))
            {
                mprlCss = SyneLin.MprlManager.MprlManager.GetInstance().Storage.GetCss(css, new Guid(guid), cssExclude);
            }
            
            // Searching by name alone is the fallback. It runs when there is no ProfileGuid entry
            // or when the GUID lookup returned nothing.
            if (mprlCss == null)
            {
                SyneLin.MprlModel.IStorage storage = SyneLin.MprlManager.MprlManager.GetInstance().Storage;
                SyneLin.MprlModel.MprlFilter filter = new SyneLin.MprlModel.MprlFilter();
                // Limits the search to tables of type Css, so entries with the same name in other
                // table types are not returned.
                filter.SetOneTableTypes(SyneLin.MprlModel.TableContainerType.Css);
                mprlCss = storage.GetCss(filter, css, cssExclude);
            }
            if (mprlCss == null) return null;
            return mprlCss.GetIdeaCssOrName();
        }
    }
}
