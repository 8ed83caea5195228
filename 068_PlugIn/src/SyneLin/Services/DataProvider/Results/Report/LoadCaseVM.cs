/*
 * Holds the descriptive fields of one load case as plain settable properties, with no behaviour of
 * its own.
 */
using CI.ConcreteResults;
using CI.Geometry2D;
using CI.Reinforcement;
using CI.ReinforcementEC2.Entities;
using CI.ReinforcementEC2.Entities.Effects;
using GALVENO.Results.Checks;
using GALVENO.Services.Common;
using GALVENO.Services.MemberSection.Aci318;
using GALVENO.Services.MemberSection.Aci318.Results;
using GALVENO.Services.MemberSection.Common.Results;
using GALVENO.Services.MemberSection.Core;
using GALVENO.Services.MemberSection.DirectModel;
using GALVENO.Services.MemberSection.EC2;
using GALVENO.Services.NonConformity;
using GALVENO.StructModel;
using SyneLin.DataProvider.Results;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Geometry.B2;
using SyneLin.Services.Model.MemberSection;
using System;
using System.Windows.Controls;

namespace SyneLin.Services.DataProvider.Results.Report
{
    public class LoadCaseVM
    {
        public string Name { get; set; }
        public string Type { get; set; }
        public string SubType { get; set; }
        /// <summary>
        /// Psi2 is nullable and starts as null, so a load case that never gets the factor assigned
        /// keeps no value instead of showing zero.
        /// </summary>
        public Double? Psi2 { get; set; } = null;
    }
}
