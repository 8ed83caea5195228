/*
 * Adds a matching predicate to the partial static ReportHelper class, for picking the stiffness
 * result that belongs to a given member, combination and internal index.
 */
using CI.ConcCalculations;
using CI.ConcreteResults;
using CI.DataModel;
using CI.Geometry2D;
using CI.Presentation2D;
using CI.Reinforcement;
using CI.ReinforcementEC2.Entities;
using CI.ReinforcementEC2.Entities.Effects;
using CI.ReinforcementSIA.Entities;
using GALVENO.Results.Checks;
using GALVENO.Services.Common;
using GALVENO.Services.MemberSection.Aci318;
using GALVENO.Services.MemberSection.Aci318.Results;
using GALVENO.Services.MemberSection.BS5400;
using GALVENO.Services.MemberSection.Common.Results;
using GALVENO.Services.MemberSection.Core;
using GALVENO.Services.MemberSection.DirectModel;
using GALVENO.Services.MemberSection.EC2;
using GALVENO.Services.MemberSection.GB;
using GALVENO.Services.MemberSection.SIA262;
using GALVENO.Services.NonConformity;
using GALVENO.StructModel;
using CI.StructuralElements;
using SyneLin.Common.PlugIn;
using SyneLin.DataProvider.General.Templates;
using SyneLin.DataProvider.Results;
using SyneLin.ModelApi;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Annotation;
using SyneLin.OpenModel.Geometry.B2;
using SyneLin.OpenModel.Geometry.B2.Curve;
using SyneLin.OpenModel.Loading;
using SyneLin.OpenModel.Model;
using SyneLin.OpenModel.Result;
using SyneLin.Services.Model.MemberSection;
using SyneLin.Services.Model.Results;
using SyneLin.StructModel.Loading.SyneLin;
using SyneLin.Wizard;
using SyneLin.Wizard.Setting;
using System.Windows.Controls;

namespace SyneLin.Services.DataProvider.Results.Report
{
    internal static partial class ReportHelper
    {
        /// <summary>
        /// Returns true only when MemberId, CombiId and InternalIndex all equal the given values.
        /// The &amp;&amp; operator stops at the first mismatch, so with beamId 5, combiId 2 and inx
        /// 0 against a result with MemberId 5 and CombiId 3 it returns false without reading
        /// InternalIndex. The result r must not be null, because its properties are read directly.
        /// The method fits inside a lambda passed to Find or Where over a stiffness result list.
        /// </summary>
        internal static bool CheckStiffnessData(int beamId, int combiId, int inx, DMStiffnessResults r)
        {
            return r.MemberId == beamId &&
                                r.CombiId == combiId &&
                                r.InternalIndex == inx;
        }
    }
}
