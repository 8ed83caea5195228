/*
 * Defines two small data holders: one pairs a start and end value with a description text, and the
 * other pairs a table header with a list of ResultClassVM items.
 */
using CI.Reinforcement;
using CI.ReinforcementEC2.Entities;
using GALVENO.Results.Checks;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.Services.MemberSection.Common.Results;
using GALVENO.Services.MemberSection.DirectModel;
using SyneLin.StructModel;
using SyneLin.StructModel.Loading.SyneLin;
using System;
using System.Collections.Generic;

namespace SyneLin.Services.DataProvider.Results.Report
{
    /// <summary>
    /// Internal, like all its members, so only code in this assembly can create or read it.
    /// </summary>
    internal class NonconfZoneVM
    {
        internal double Dx { get; set; } = 0.0;

        internal double DxEnd { get; set; } = 0.0;

        internal string Description { get; set; }
    }
    public class ResultClassRcsVM
    {
        public String TableHeader { get; set; }
        /// <summary>
        /// Combi is not initialised, so it stays null until assigned and must be set before it is
        /// enumerated.
        /// </summary>
        public List<ResultClassVM> Combi { get; set; }
    }
}
