using GALVENO.Services.NonConformity;
using System;
using System.Runtime.InteropServices;

namespace GALVENO.Services.SteelSetup.NonConformityECSteel
{
    /// <summary>
    /// Example of nonconformity. Is not used.
    /// </summary>
    [Guid("07D76019-28E4-4065-BEC1-895D2C2958F9")]
    public class NonConformityIssueSteelExample : NonConformityIssue
    {
        /// <summary>
        /// Constructor. Nonconformity severity is set to None.
        /// </summary>
        public NonConformityIssueSteelExample()
        {
            // Severity None marks this issue as informational only; the checks themselves are not
            // stopped by it.
            Severity = NonConformitySeverity.None;
        }

        /// <summary>
        /// Get the isssue description. (_Lng.I[421] Exmaple of nonconformity for steel check).
        /// </summary>
        public override string Description => "Exmaple of nonconformity for steel check";

        /// <summary>
        /// For seralisation.
        /// </summary>
        /// <returns>most derived type guid</returns>
        protected override System.Guid GetMyGuid()
        {
            // Serialisation identifies this issue by the Guid attribute on the class, so changing
            // that attribute value stops previously stored issues of this type from being matched
            // on load.
            return typeof(NonConformityIssueSteelExample).GUID;
        }
    }

    /// <summary>
    /// Nonconformity for cross sections especially for steel check.
    /// Serious problems when using class 4 for forces and moments as are all set to 0!
    /// </summary>
    [Guid("3fe100c1-0239-4052-80a8-f308f47e5479")]
    public class NonConformityIssueSteelClass4 : NonConformityIssue
    {
        /// <summary>
        /// Constructor. Nonconformity severity is set to Severe.
        /// </summary>
        public NonConformityIssueSteelClass4()
        {
            // Severity Severe is used because the check continues with all forces and moments of a
            // class 4 section set to zero, so its results cannot be relied on.
            Severity = NonConformitySeverity.Severe;
        }

        /// <summary>
        /// Get the isssue description. (A cross section with class 4 is not supported and all forces and moments are set to zero).
        /// </summary>
        public override string Description => Properties.Resources.Class4NotSupported;

        /// <summary>
        /// For seralisation.
        /// </summary>
        /// <returns>most derived type guid</returns>
        protected override System.Guid GetMyGuid()
        {
            // Serialisation identifies this issue by the Guid attribute on the class; keep that
            // attribute value stable once issues have been stored.
            return typeof(NonConformityIssueSteelClass4).GUID;
        }
    }

    /// <summary>
    /// Nonconformity for cross sections especially for steel check.
    /// Serious problems when using class 4 for shear buckling check as strength is set to 0!
    /// </summary>
    [Guid("1cb09354-3c29-4d03-ad35-a30e49a6338f")]
    public class NonConformityIssueSteelShearBuckling : NonConformityIssue
    {
        /// <summary>
        /// Constructor. Nonconformity severity is set to Severe.
        /// </summary>
        public NonConformityIssueSteelShearBuckling()
        {
            // Severity Severe is used because the shear buckling strength of a class 4 member is
            // set to zero and the check goes on with that value.
            Severity = NonConformitySeverity.Severe;
        }

        /// <summary>
        /// Get the isssue description. (Shear buckling of member of cross section with class 4 is not supported and the shear strength for buckling is set to zero).
        /// </summary>
        public override string Description => Properties.Resources.ShearBucklingNotSupported;

        /// <summary>
        /// For seralisation.
        /// </summary>
        /// <returns>most derived type guid</returns>
        protected override System.Guid GetMyGuid()
        {
            return typeof(NonConformityIssueSteelShearBuckling).GUID;
        }
    }
    /// <summary>
    /// Nonconformity for cross sections especially for steel check.
    /// Strength is greater 1.0.
    /// </summary>
    [Guid("d76c0a5b-335e-4099-bd4d-2641eaca5f5e")]
    public class NonConformityLTB : NonConformityIssue
    {
        /// <summary>
        /// Constructor. Nonconformity severity is set to None.
        /// </summary>
        public NonConformityLTB()
        {
            // Informational only; the description is a format string with a {0} placeholder that
            // the caller must fill with the element.
            Severity = NonConformitySeverity.None;
        }

        /// <summary>
        /// Get the isssue description. (Lateral torsional buckling across the element exists. Please check the results of the element =({0}).).
        /// </summary>
        public override string Description => Properties.Resources.CheckLTBNC;


        /// <summary>
        /// For seralisation.
        /// </summary>
        /// <returns>most derived type guid</returns>
        protected override System.Guid GetMyGuid()
        {
            return typeof(NonConformityLTB).GUID;
        }
    }

    /// <summary>
    /// Nonconformity for cross sections especially for steel check.
    /// Wrong result is possible. The user is responsible to check the results.
    /// </summary>
    [Guid("d52b0055-79ac-4d34-ad33-c6199dccb1d0")]
    public class NonConformityMcrSetByUser : NonConformityIssue
    {
        /// <summary>
        /// Constructor. Nonconformity severity is set to None.
        /// </summary>
        public NonConformityMcrSetByUser()
        {
            // Informational only: the results can still be produced, but the user has to check
            // them because Mcr did not come from the normal calculation.
            Severity = NonConformitySeverity.None;
        }

        /// <summary>
        /// Get the isssue description. (Wrong results are possible. The moment Mcr was manually changed by the user or calculated in the wrong way).
        /// </summary>
        public override string Description => Properties.Resources.McrSetByUserNC;

        /// <summary>
        /// For seralisation.
        /// </summary>
        /// <returns>most derived type guid</returns>
        protected override System.Guid GetMyGuid()
        {
            return typeof(NonConformityMcrSetByUser).GUID;
        }
    }

    /// <summary>
    /// Nonconformity for cross sections especially for steel check.
    /// </summary>
    [Guid("18a34858-e0ed-4e7f-9901-d68fdc024eff")]
    public class NonConformityMVN : NonConformityIssue
    {
        /// <summary>
        /// Constructor. Nonconformity severity is set to None.
        /// </summary>
        public NonConformityMVN()
        {
            // Informational only; it points the user to the temperature-dependent material
            // parameters that were assumed.
            Severity = NonConformitySeverity.None;
        }

        /// <summary>
        /// Get the isssue description. (Temperature dependent material parameters were used. Please check if in reality the material represents the assumptions made here).
        /// </summary>
        public override string Description => Properties.Resources.CheckMNVNC;

        /// <summary>
        /// For seralisation.
        /// </summary>
        /// <returns>most derived type guid</returns>
        protected override System.Guid GetMyGuid()
        {
            return typeof(NonConformityMVN).GUID;
        }
    }

    /// <summary>
    /// Nonconformity for tension force.
    /// </summary>
    [Guid("f6710dca-09e7-467d-b312-4d53e164e42c")]
    public class NonConformityMx : NonConformityIssue
    {
        /// <summary>
        /// Constructor. Nonconformity severity is set to None.
        /// </summary>
        public NonConformityMx()
        {
            // The resource text has a {0} placeholder, so the caller must format it with the
            // section before showing it.
            Severity = NonConformitySeverity.None;
        }

        /// <summary>
        /// Get the isssue description. (Waring: Com. Mx is not zero in section {0}).
        /// </summary>
        public override string Description => Properties.Resources.CheckMxNC;


        /// <summary>
        /// For seralisation.
        /// </summary>
        /// <returns>most derived type guid</returns>
        protected override System.Guid GetMyGuid()
        {
            return typeof(NonConformityMx).GUID;
        }
    }

    /// <summary>
    /// Nonconformity for fire design steel check.
    /// </summary>
    [Guid("fd8aeca6-82f2-4f92-ae02-f859bdb99ceb")]
    public class NonConformityMy : NonConformityIssue
    {
        /// <summary>
        /// Constructor. Nonconformity severity is set to None.
        /// </summary>
        public NonConformityMy()
        {
            // The resource text has a {0} placeholder for the section, like the Mx and Mz issues.
            Severity = NonConformitySeverity.None;
        }

        /// <summary>
        /// Get the isssue description. (Waring: Com. My is not zero in section {0}).
        /// </summary>
        public override string Description => Properties.Resources.CheckMyNC;

        /// <summary>
        /// For seralisation.
        /// </summary>
        /// <returns>most derived type guid</returns>
        protected override System.Guid GetMyGuid()
        {
            return typeof(NonConformityMy).GUID;
        }
    }

    /// <summary>
    /// Nonconformity for fire design steel check.
    /// </summary>
    [Guid("cd14625f-73d4-45b0-a7ce-a4bb61b9a487")]
    public class NonConformityMz : NonConformityIssue
    {
        /// <summary>
        /// Constructor. Nonconformity severity is set to None.
        /// </summary>
        public NonConformityMz()
        {
            // The resource text has a {0} placeholder for the section, like the Mx and My issues.
            Severity = NonConformitySeverity.None;
        }

        /// <summary>
        /// Get the isssue description. (Waring: Com. Mz is not zero in section {0}).
        /// </summary>
        public override string Description => Properties.Resources.CheckMzNC;

        /// <summary>
        /// For seralisation.
        /// </summary>
        /// <returns>most derived type guid</returns>
        protected override System.Guid GetMyGuid()
        {
            return typeof(NonConformityMz).GUID;
        }
    }

    /// <summary>
    /// Nonconformity for cross sections especially for steel check.
    /// </summary>
    [Guid("d878f84a-34b3-4439-a32e-7829929441c9")]
    public class NonConformityTension : NonConformityIssue
    {
        /// <summary>
        /// Constructor. Nonconformity severity is set to None.
        /// </summary>
        public NonConformityTension()
        {
            // Informational only, although the tension check itself was skipped for this section.
            Severity = NonConformitySeverity.None;
        }

        /// <summary>
        /// Get the isssue description. (Waring: Tension check is not made due to that shear and bending moments act in the section or cross section has irregular shape and the stress parts are not known).
        /// </summary>
        public override string Description => Properties.Resources.CheckTensionNC;

        /// <summary>
        /// For seralisation.
        /// </summary>
        /// <returns>most derived type guid</returns>
        protected override System.Guid GetMyGuid()
        {
            return typeof(NonConformityTension).GUID;
        }
    }

    /// <summary>
    /// Nonconformity for cross sections especially for steel check.
    /// </summary>
    [Guid("7af2e47c-f02d-4ff4-9b54-dc86787eeb35")]
    public class NonConformityVz : NonConformityIssue
    {
        /// <summary>
        /// Constructor. Nonconformity severity is set to None.
        /// </summary>
        public NonConformityVz()
        {
            // Informational only, although the shear check in z was skipped for this section.
            Severity = NonConformitySeverity.None;
        }

        /// <summary>
        /// Get the isssue description. (Waring: Shear check is not made due to that shear and bending moments act in the section or cross section has irregular shape and the stress parts are not known).
        /// </summary>
        public override string Description => Properties.Resources.CheckVzNC;

        /// <summary>
        /// For seralisation.
        /// </summary>
        /// <returns>most derived type guid</returns>
        protected override System.Guid GetMyGuid()
        {
            return typeof(NonConformityVz).GUID;
        }
    }

    /// <summary>
    /// Nonconformity for cross sections especially for steel check.
    /// </summary>
    [Guid("ff642bf6-5a87-477f-b7dd-da8a52703a89")]
    public class NonConformityVy : NonConformityIssue
    {
        /// <summary>
        /// Constructor. Nonconformity severity is set to None.
        /// </summary>
        public NonConformityVy()
        {
            // Informational only, although the shear check in y was skipped for this section.
            Severity = NonConformitySeverity.None;
        }

        /// <summary>
        /// Get the isssue description. (Waring: Shear check is not made due to that shear and bending moments act in the section or cross section has irregular shape and the stress parts are not known).
        /// </summary>
        public override string Description => Properties.Resources.CheckVyNC;

        /// <summary>
        /// For seralisation.
        /// </summary>
        /// <returns>most derived type guid</returns>
        protected override System.Guid GetMyGuid()
        {
            return typeof(NonConformityVy).GUID;
        }
    }

    /// <summary>
    /// Nonconformity for steel nation annex.
    /// </summary>
    [Guid("bcf3eac1-71f3-4b16-9c58-e5308b6994e2")]
    internal class NonConformityUseAlwaysEq62 : NonConformityIssue
    {
        /// <summary>
        /// Constructor. Nonconformity severity is set to None.
        /// </summary>
        public NonConformityUseAlwaysEq62()
        {
            // Informational only; it reports that Eq 6.2 was applied and that alloys with high
            // elongation or low hardening may have a lower resistance.
            Severity = NonConformitySeverity.None;
        }

        /// <summary>
        /// Get the isssue description. (Waring: Eq 6.2 has been used. Computer models may give a lower resistance for alloys with either a particular high ultimate elongation (epsilon u > 0,15), or a very low hardening (fu/fy > 1,2)).
        /// </summary>
        public override string Description => Properties.Resources.UseAlways62NC;

        /// <summary>
        /// For seralisation.
        /// </summary>
        /// <returns>most derived type guid</returns>
        protected override System.Guid GetMyGuid()
        {
            // Serialisation identifies this issue by the Guid attribute on the class; keep that
            // attribute value stable once issues have been stored.
            return typeof(NonConformityUseAlwaysEq62).GUID;
        }
    }
}
