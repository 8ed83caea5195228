/*
 * Exposes one tendon bar point of a check result as flat read-only properties for display, reading
 * each value from the wrapped component's Bar on every access. Most properties pass values
 * straight through. Additional strain and stress prefer entries in the bar's AdditionalValues map.
 * A limit strain of 0.5 is shown as infinity, and total concrete strain adds two parts. A missing
 * decompression distance reads as 0.
 */
using System;
using GALVENO.Concrete.Results;
using GALVENO.Results;
using GALVENO.Results.Checks;
using System.Diagnostics.CodeAnalysis;
using System.Runtime;

namespace GALVENO.ConcServicePresentation.Presenters
{
    public class TendonResultCheckPointVM
    {
        /// <summary>
        /// Every getter dereferences this field and its Bar, so the component passed in must not be
        /// null.
        /// </summary>
        IResultTendonComponent resultTendonComponent = null;

        public TendonResultCheckPointVM(IResultTendonComponent resultTendonComponent)
        {
            this.resultTendonComponent = resultTendonComponent;
        }

    public int Index
            {
            get { return this.resultTendonComponent.Bar.PointIndex; }
            }


    /// <summary>
    /// Yi takes the point's X coordinate and Zi its Y coordinate.
    /// </summary>
    public double Yi
            {
            get { return resultTendonComponent.Bar.Point2D.X; }
            }

    public double Zi
            {
            get { return resultTendonComponent.Bar.Point2D.Y; }
            }

    public double IniStrain
            {
            get { return resultTendonComponent.Bar.IniStrain; }
            }

    public double IncrementStrain
            {
            get { return resultTendonComponent.Bar.IncrementStrain; }
            }


    public double Strain
            {
            get { return resultTendonComponent.Bar.Strain; }
            }


    public double AddStrain
            {
            get {
            // An "AddStrain" entry in AdditionalValues takes precedence; with a null map or no
            // such key, the bar's own AddStrain is returned.
            if (resultTendonComponent.Bar.AdditionalValues != null && resultTendonComponent.Bar.AdditionalValues.TryGetValue("AddStrain", out double addStrain))
                {
                return addStrain;
                }
            return resultTendonComponent.Bar.AddStrain;
            }
            }


    public double IniStressConcrete
            {
            get { return resultTendonComponent.Bar.IniStressConcrete; }
            }

    public double IniStress
            {
            get { return resultTendonComponent.Bar.IniStress; }
            }

    public double DeltaSigma
            {
            get { return resultTendonComponent.Bar.DeltaSigma; }
            }

    public double Stress
            {
            get { return resultTendonComponent.Bar.Stress; }
            }

    public double AddStress
            {
            get
            {
            // Same precedence as AddStrain: the "AddStress" map entry, if present, overrides the
            // bar's AddStress.
            if (resultTendonComponent.Bar.AdditionalValues != null && resultTendonComponent.Bar.AdditionalValues.TryGetValue("AddStress", out double addStress))
                {
                return addStress;
                }
            return resultTendonComponent.Bar.AddStress;
            }
            }

    public double LimStrain
            {
            get {
            // A limit strain equal to 0.5 within a tolerance of 1e-10 is reported as positive
            // infinity; e.g. a stored 0.5 displays as infinity, while 0.0035 is returned as
            // 0.0035.
            if (Extension.IsEqual(resultTendonComponent.Bar.LimStrain, 0.5, 0.0000000001))
            {
            return double.PositiveInfinity;
            }

            return resultTendonComponent.Bar.LimStrain;
            }
            }

    public double LimStress
            {
            get { return resultTendonComponent.Bar.LimStress; }
            }

    public double CheckValue
            {
            get { return resultTendonComponent.Bar.CheckValue; }
            }

    public CheckResult Result
            {
            get { return resultTendonComponent.Bar.Result; }
            }

    public double Cover
        {
        get { return resultTendonComponent.Cover; }
        }
    public MarkBarComponent Mark
        {
        get { return resultTendonComponent.SpecialMark; }
        }

    /// <summary>
    /// EpscAdd reads Epsc and EpscIni reads Epsci, the two parts summed by EpscTot.
    /// </summary>
    public double EpscAdd
        {
        get { return resultTendonComponent.Bar.Epsc; }
        }

    public double EpscIni
        {
        get { return resultTendonComponent.Bar.Epsci; }
        }


    public double EpscTot
        {
        // Summed on each read; e.g. Epsc -0.0002 and Epsci -0.0001 give -0.0003.
        get { return resultTendonComponent.Bar.Epsc + resultTendonComponent.Bar.Epsci; }
        }

    public double Dist
        {
            get {
            // A missing decompression distance reads as 0, so a shown 0 can mean either no value
            // or a true zero.
            if (!resultTendonComponent.Bar.DistDecomp.HasValue)
                {
                return 0;
                }

            return resultTendonComponent.Bar.DistDecomp.Value;
            }
        }
    }
}
