/*
 * Runs a single fire-design check routine on its own, picked by a string identifier, against a
 * given cross-section and set of internal forces. The caller passes a positional object list: slot
 * 0 holds the result object, slot 1 the non-conformity sink, slot 2 the section index, and slot 3
 * either a boolean flag for the check or, in one branch, an output slot. Every branch repeats the
 * same setup: initialise the check, load section properties, then call the routine. Shared
 * instance state set here (cross-section, section properties) is what the routines read, so that
 * setup must happen first.
 */
using System;
using System.Collections.Generic;
using GALVENO;
using CI.Common;
using CI.Common.Utils;
using CI.CrossSection;
using CI.DataModel;
using CI.Geometry2D;
using GALVENO.Services.Common.ServiceOne;
using GALVENO.Services.NonConformity;
using GALVENO.Services.String;
using GALVENO.StructModel.Libraries.CrossSection;
using SyneLin.DataModel;
using SyneLin.DataModel.CrossSection;
using SyneLin.Service.Steel.Calculations.EN1993_1_1.Sections.Steel.SectionProperties;
using SyneLin.Service.Steel.Commons;
using SyneLin.Service.Steel.Commons.Shapes;
using SyneLin.Service.Steel.Commons.Steel;
using SyneLin.Service.Steel.DataModel;
using SyneLin.Service.Steel.DataModel.EN1993;
using SyneLin.Service.Steel.NonConformity.EN1993;
using SyneLin.Service.Steel.Results;
using SyneLin.Service.Steel.Results.EN1993;

namespace SyneLin.Service.Steel.Calculations.EN1993_1_1
{
    public partial class SteelEN199312FireDesignCheck : ISteelCheck, IServicePointCalculator
    {
        /// <summary>
        /// The identifier is compared with == against fixed literals, which is an exact,
        /// case-sensitive ordinal match, so any variation in spelling or braces falls through to
        /// the exception at the end.
        /// </summary>
        public void TestCheckMethod(string methodName, IList<object> parameters, InternalForce iforces, ICrossSection css)
        {
            // Runs before the identifier is examined, so the cross-section is stored on the
            // instance even when the name is unknown and an exception follows.
            this.SetCrossSection(css);
            if (methodName == "{3bef2c8a-b1f6-45e6-8a37-8de0b245057b}")
            {
                // A direct cast, so a wrong object type in slot 0 throws InvalidCastException; the
                // same holds for every cast in the branches below.
                var result = (FireDesignEN1993CheckResult)parameters[0];
                this.InitializeCheck(css);
                // Section properties are computed from css and stored only after InitializeCheck,
                // so the initialisation step cannot discard or overwrite them.
                this.SetSectionProperties(GetSectionProperties(css));
                // This branch needs only slot 0; the section cache it fetches is passed into the
                // property calculation rather than rebuilt per call.
                var cache = SteelSectionMethods.GetSectionCache();
                this.CalculateSectionProperties(css, result, cache);
            }
            else if (methodName == "{25f20ba4-de0a-4966-85d9-59db3d0c82a3}")
            {
                var result = (FireDesignEN1993CheckResult)parameters[0];
                var nonConformity = (INonConformityInSection)parameters[1];
                // Unboxing with (int) succeeds only if slot 2 holds a boxed int; a boxed long or
                // double, or null, throws.
                var sectionIndex = (int)parameters[2];
                this.InitializeCheck(css);
                this.SetSectionProperties(GetSectionProperties(css));
                // The calculated check values are written back into slot 3, so the list must
                // already have at least four elements and be writable, and the caller reads the
                // output from that slot after the call.
                parameters[3] = this.CalculateCheckValues(iforces, css, sectionIndex, result);
            }
            else if (methodName == "{960342bc-ee01-47cd-ae45-5b61ba0598a2}")
            {
                var result = (FireDesignEN1993CheckResult)parameters[0];
                var nonConformity = (INonConformityInSection)parameters[1];
                var sectionIndex = (int)parameters[2];
                this.InitializeCheck(css);
                this.SetSectionProperties(GetSectionProperties(css));
                // Unboxing slot 3 to bool throws NullReferenceException if the slot is null and
                // InvalidCastException if it holds another type, so callers must supply a real
                // boolean here.
                this.CheckTension(result, nonConformity, iforces, (bool)parameters[3]);
            }
            else if (methodName == "{a9b3dc58-9ceb-4913-8e4e-983b99f7f80b}")
            {
                var result = (FireDesignEN1993CheckResult)parameters[0];
                var nonConformity = (INonConformityInSection)parameters[1];
                var sectionIndex = (int)parameters[2];
                this.InitializeCheck(css);
                this.SetSectionProperties(GetSectionProperties(css));
                // Compression also takes the section index, unlike tension, so slots 2 and 3 must
                // both be valid for this branch.
                this.CheckCompression(result, nonConformity, iforces, sectionIndex, (bool)parameters[3]);
            }
            else if (methodName == "{fa5f761a-ef23-4ef5-a814-5ef6d62bd533}")
            {
                var result = (FireDesignEN1993CheckResult)parameters[0];
                var nonConformity = (INonConformityInSection)parameters[1];
                var sectionIndex = (int)parameters[2];
                this.InitializeCheck(css);
                this.SetSectionProperties(GetSectionProperties(css));
                // Shear reads no boolean, so for this branch slot 3 is never touched and a list of
                // three elements is enough.
                this.CheckShear(result, nonConformity, iforces, sectionIndex);
            }
            else if (methodName == "{0c6b7f14-925b-48c8-837e-33bf7ff82dd0}")
            {
                var result = (FireDesignEN1993CheckResult)parameters[0];
                var nonConformity = (INonConformityInSection)parameters[1];
                var sectionIndex = (int)parameters[2];
                this.InitializeCheck(css);
                this.SetSectionProperties(GetSectionProperties(css));
                this.CheckBending(result, nonConformity, iforces, (bool)parameters[3]);
            }
            else if (methodName == "{b6beef6c-71ea-40a9-a9e5-c2810e74b662}")
            {
                var result = (FireDesignEN1993CheckResult)parameters[0];
                var nonConformity = (INonConformityInSection)parameters[1];
                var sectionIndex = (int)parameters[2];
                this.InitializeCheck(css);
                this.SetSectionProperties(GetSectionProperties(css));
                // Bending with shear takes both the section index and the boolean from slot 3, in
                // that order after the forces.
                this.CheckBendingAndShear(result, nonConformity, iforces, sectionIndex, (bool)parameters[3]);
            }
            else if (methodName == "{ec311ced-f4c3-4c1a-9c3e-0824c092570a}")
            {
                var result = (FireDesignEN1993CheckResult)parameters[0];
                var nonConformity = (INonConformityInSection)parameters[1];
                var sectionIndex = (int)parameters[2];
                this.InitializeCheck(css);
                this.SetSectionProperties(GetSectionProperties(css));
                this.CheckBendingAndAxialForce(result, nonConformity, iforces, sectionIndex, (bool)parameters[3]);
            }
            else if (methodName == "{8a9cbf06-3c0b-43e3-b47d-fcdc02c0c03b}")
            {
                var result = (FireDesignEN1993CheckResult)parameters[0];
                var nonConformity = (INonConformityInSection)parameters[1];
                var sectionIndex = (int)parameters[2];
                this.InitializeCheck(css);
                this.SetSectionProperties(GetSectionProperties(css));
                // The combined check gets the same argument set as the bending-and-axial branch
                // above: forces, section index and the slot 3 boolean.
                this.CheckCombined(result, nonConformity, iforces, sectionIndex, (bool)parameters[3]);
            }
            else if (methodName == "{f741cfa8-0b00-458d-a284-d8c2a5a8c325}")
            {
                var result = (FireDesignEN1993CheckResult)parameters[0];
                var nonConformity = (INonConformityInSection)parameters[1];
                var sectionIndex = (int)parameters[2];
                this.InitializeCheck(css);
                this.SetSectionProperties(GetSectionProperties(css));
                // The buckling branches (this one and the three that follow) and the interaction
                // branch below pass only forces and section index, so slot 3 is ignored for them
                // as well.
                this.CheckFlexuralBuckling(result, nonConformity, iforces, sectionIndex);
            }
            else if (methodName == "{92392a83-2841-4dc9-b2f0-124668aecbae}")
            {
                var result = (FireDesignEN1993CheckResult)parameters[0];
                var nonConformity = (INonConformityInSection)parameters[1];
                var sectionIndex = (int)parameters[2];
                this.InitializeCheck(css);
                this.SetSectionProperties(GetSectionProperties(css));
                this.CheckFireBuckling(result, nonConformity, iforces, sectionIndex);
            }
            else if (methodName == "{1c5f02bc-fba2-47a0-92b8-8c99db255331}")
            {
                var result = (FireDesignEN1993CheckResult)parameters[0];
                var nonConformity = (INonConformityInSection)parameters[1];
                var sectionIndex = (int)parameters[2];
                this.InitializeCheck(css);
                this.SetSectionProperties(GetSectionProperties(css));
                this.CheckTorsionalBuckling(result, nonConformity, iforces, sectionIndex);
            }
            else if (methodName == "{c6f2aff5-03cb-411e-b428-6d701c67aa8d}")
            {
                var result = (FireDesignEN1993CheckResult)parameters[0];
                var nonConformity = (INonConformityInSection)parameters[1];
                var sectionIndex = (int)parameters[2];
                this.InitializeCheck(css);
                this.SetSectionProperties(GetSectionProperties(css));
                this.CheckLateralTorsionalBuckling(result, nonConformity, iforces, sectionIndex);
            }
            else if (methodName == "{990a643d-1ed4-4551-b8ef-7689a2c3bc57}")
            {
                var result = (FireDesignEN1993CheckResult)parameters[0];
                var nonConformity = (INonConformityInSection)parameters[1];
                var sectionIndex = (int)parameters[2];
                this.InitializeCheck(css);
                this.SetSectionProperties(GetSectionProperties(css));
                // Like the other routines, the interaction check receives the result and
                // non-conformity objects and fills them itself; nothing is returned through the
                // list.
                this.CheckInteraction(result, nonConformity, iforces, sectionIndex);
            }
            else
            {
                // Reached for any identifier not matched above, including null; the message echoes
                // the name given so the caller can see which one was rejected.
                throw new ArgumentException(string.Format("Unknown check method '{0}'", methodName));
            }
        }
    }
}
