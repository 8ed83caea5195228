/*
 * Decides whether a material or cross-section from an imported open model differs from the
 * matching library item. For library-loaded materials and for cross-sections, a differing name
 * counts only when the item is not already in the caller's list of changed items. Model-defined
 * materials are compared property by property within fixed tolerances. For six steel families they
 * are then compared against the matching library steel type, and a wrong library type alone counts
 * as different. The methods share only the private tolerance constants, and only the material
 * check uses them.
 */
using CI.GraphicModel.CrossSection.Trees;
using GALVENO.StructModel.CrossSection;
using GALVENO.StructModel.Libraries;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.Material.American;
using GALVENO.StructModel.Libraries.Material.CHN;
using GALVENO.StructModel.Libraries.Material.IND;
using GALVENO.StructModel.Libraries.Material.ECEN;
using GALVENO.StructModel.Libraries.Material.AUS;
using GALVENO.StructModel.Libraries.Material.HKG;
using GALVENO.StructModel.Libraries.Material.KOR;
using System.Collections.Generic;
using System.Linq;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Material;
using SyneLin.OpenModel.Model;
using PrideZa.Checkbot.Services;
using PrideZa.SAF2IOM;
using PrideZa.Store;
using Unity;
using PrideZa.ConnectionChecks.SupportedTests;
using System;
using TL = PrideZa.ConnectionChecks.Localization;
using System.Resources;
using PrideZa.Translation;
using PrideZa.Store.Presentation;
using PrideZa.Plugin.Api;
using System.Linq.Expressions;
using System.ComponentModel;
using GALVENO.UI;
using GALVENO.UI.UserControls;
using PrideZa.ConnectionChecks.Contracts;
using ConModeler.ConnectionPlugIn;
using PrideZa.Plugin;
using ConModeler.Interfaces;

using PrideZa.ConnectionChecks.ChecksTable.Content;
using PrideZa.ConnectionChecks.UserControls;
using ConModeler.Controls.SafTreeView;
using CI.Common.TypeValidation;
using Material = SyneLin.OpenModel.Material.Material;

namespace PrideZa.Helpers
{
    public static class ValidatorTools
    {
        /// <summary>
        /// Each constant is passed as the second argument of NearlyEqual. ModuleTolerance covers
        /// the elastic and shear moduli of every material. StrengthTolerance covers most
        /// steel-specific moduli. Tolerance covers the remaining general scalars and some steel
        /// values.
        /// </summary>
        private const double ModuleTolerance = 100000.0;
        private const double StrengthTolerance = 100000.0;
        private const double Tolerance = 0.00001;

        /// <summary>
        /// Compare properties of Material objects
        /// </summary>
        public static bool IsMaterialsDifferent(List<Material> changedMaterials, Material mat, IMaterial foundMat)
        {
            // A library-loaded material differs only when the library item has another name and
            // the material is not already in changedMaterials. Its properties are never compared,
            // so a matching name returns false even when values differ.
            if (mat.LoadFromLibrary)
            {
                if (foundMat.Name != mat.Name && !changedMaterials.Contains(mat))
                {
                    return true;
                }
            }
            else
            {
                // A model-defined material differs as soon as its exact, case-sensitive name, its
                // FyOrFd setting or any general scalar outside tolerance differs.
                if (foundMat.Name != mat.Name
                 || !mat.ElasticityModulus.NearlyEqual(foundMat.ElasticityModulus, ModuleTolerance)
                 || !mat.ShearModulus.NearlyEqual(foundMat.ShearModulus, ModuleTolerance)
                 || !mat.PoissonRatio.NearlyEqual(foundMat.PoissonRatio, Tolerance)
                 || !mat.ReinforcementRatio.NearlyEqual(foundMat.ReinforcementRatio, Tolerance)
                 || !mat.DesignStrength.NearlyEqual(foundMat.DesignStrength, Tolerance)
                 || !mat.CoeffOfThermalExp.NearlyEqual(foundMat.CoeffOfThermalExp, Tolerance)
                 || !mat.PartialFactor.NearlyEqual(foundMat.PartialFactor, Tolerance)
                 || mat.FyOrFd != foundMat.FyOrFd)
                {
                    return true;
                }

                // The steel family of mat chooses which library type foundMat must be; if it is
                // not that type, the result is true without comparing values. Only the first
                // matching family is checked, and any other material type ends with false after
                // the general checks.
                if (mat is MatSteelEc2 steel)
                {
                    if (!(foundMat is IMatSteelECEN steelCZE))
                    {
                        return true;
                    }
                    // EC steel maps its own names onto the library's: ElasticityAtYieldStrain to
                    // ModulusOfPlasticity and UltimateStrain to EpsilonUd, all four within
                    // StrengthTolerance.
                    if (!steel.ElasticityAtYieldStrain.NearlyEqual(steelCZE.ModulusOfPlasticity, StrengthTolerance)
                     || !steel.UltimateStrain.NearlyEqual(steelCZE.EpsilonUd, StrengthTolerance)
                     || !steel.ElasticityModulus.NearlyEqual(steelCZE.ModulusOfElasticity, StrengthTolerance)
                     || !steel.ForCalculation.NearlyEqual(steelCZE.ForCalculation, StrengthTolerance))
                    {
                        return true;
                    }
                }
                else if (mat is MatSteelAISC steelAisc)
                {
                    if (!(foundMat is IMatSteelASTM steelCZE))
                    {
                        return true;
                    }
                    // AISC steel is compared with IMatSteelASTM under matching property names, all
                    // within StrengthTolerance.
                    if (!steelAisc.ModulusOfPlasticity.NearlyEqual(steelCZE.ModulusOfPlasticity, StrengthTolerance)
                     || !steelAisc.UltimateTensileStrain.NearlyEqual(steelCZE.UltimateTensileStrain, StrengthTolerance)
                     || !steelAisc.ModulusOfElasticity.NearlyEqual(steelCZE.ModulusOfElasticity, StrengthTolerance)
                     || !steelAisc.UltimateTensileStrength.NearlyEqual(steelCZE.UltimateTensileStrength, StrengthTolerance))
                    {
                        return true;
                    }
                }
                else if (mat is SyneLin.OpenModel.Material.MatSteelAUS steelAus)
                {
                    if (!(foundMat is GALVENO.StructModel.Libraries.Material.AUS.MatSteelAUS steelCZE))
                    {
                        return true;
                    }
                    // For the AUS, CHN, IND and HKG families, the plasticity and elasticity moduli
                    // use StrengthTolerance. The stress, strain and ratio values use the smaller
                    // Tolerance.
                    if (!steelAus.ModulusOfPlasticity.NearlyEqual(steelCZE.ModulusOfPlasticity, StrengthTolerance)
                     || !steelAus.UltimateStress.NearlyEqual(steelCZE.UltimateStress, Tolerance)
                     || !steelAus.ModulusOfElasticity.NearlyEqual(steelCZE.ModulusOfElasticity, StrengthTolerance)
                     || !steelAus.UltimateStrain.NearlyEqual(steelCZE.UltimateStrain, Tolerance))
                    {
                        return true;
                    }
                }
                else if (mat is SyneLin.OpenModel.Material.MatSteelCHN steelChn)
                {
                    if (!(foundMat is GALVENO.StructModel.Libraries.Material.CHN.MatSteelCHN steelCZE))
                    {
                        return true;
                    }
                    // ModulusOfElasticityInB is compared with Tolerance, not with
                    // StrengthTolerance like the other two moduli.
                    if (!steelChn.ModulusOfPlasticity.NearlyEqual(steelCZE.ModulusOfPlasticity, StrengthTolerance)
                     || !steelChn.ModulusOfElasticityInB.NearlyEqual(steelCZE.ModulusOfElasticityInB, Tolerance)
                     || !steelChn.ModulusOfElasticity.NearlyEqual(steelCZE.ModulusOfElasticity, StrengthTolerance)
                     || !steelChn.PoissonsRatio.NearlyEqual(steelCZE.PoissonsRatio, Tolerance))
                    {
                        return true;
                    }
                }
                else if (mat is SyneLin.OpenModel.Material.MatSteelIND steelInd)
                {
                    if (!(foundMat is GALVENO.StructModel.Libraries.Material.IND.MatSteelIND steelCZE))
                    {
                        return true;
                    }
                    if (!steelInd.ModulusOfPlasticity.NearlyEqual(steelCZE.ModulusOfPlasticity, StrengthTolerance)
                     || !steelInd.UltimateTensileStrain.NearlyEqual(steelCZE.UltimateTensileStrain, Tolerance)
                     || !steelInd.ModulusOfElasticity.NearlyEqual(steelCZE.ModulusOfElasticity, StrengthTolerance)
                     || !steelInd.PoissonsRatio.NearlyEqual(steelCZE.PoissonsRatio, Tolerance))
                    {
                        return true;
                    }
                }
                else if (mat is SyneLin.OpenModel.Material.MatSteelHKG steelHkg)
                {
                    if (!(foundMat is GALVENO.StructModel.Libraries.Material.HKG.MatSteelHKG steelCZE))
                    {
                        return true;
                    }
                    if (!steelHkg.ModulusOfPlasticity.NearlyEqual(steelCZE.ModulusOfPlasticity, StrengthTolerance)
                     || !steelHkg.UltimateStrength.NearlyEqual(steelCZE.UltimateStrength, Tolerance)
                     || !steelHkg.ModulusOfElasticity.NearlyEqual(steelCZE.ModulusOfElasticity, StrengthTolerance)
                     || !steelHkg.PoissonsRatio.NearlyEqual(steelCZE.PoissonsRatio, Tolerance))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Returns false when the names match exactly or css is already in changedCrossSections; no
        /// other property is compared. Otherwise the item differs unless foundCss is the library
        /// CrossSection class and its name equals the text from the string.Format call below. Any
        /// other ICrossSection type with a different name always counts as different.
        /// </summary>
        public static bool IsCrossSectionsDifferent(List<SyneLin.OpenModel.CrossSection.CrossSection> changedCrossSections, SyneLin.OpenModel.CrossSection.CrossSection css, ICrossSection foundCss)
        {
            if (foundCss.Name == css.Name || changedCrossSections.Contains(css))
            {
                return false;
            }

            if (foundCss is GALVENO.StructModel.Libraries.CrossSection.CrossSection cssCz)
            {
                if (string.Format("WPACrossSection", css.Name, cssCz.Description) == foundCss.Name)
                {
                    return false;
                }
            }

            return true;
        }
    }
}
