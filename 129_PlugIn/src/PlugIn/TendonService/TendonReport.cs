/*
 * Maps recorder type identifiers to the data classes they record. It also builds transaction IDs
 * that join a task identifier and a name with a bar, and splits them back apart.
 */
using CI.BasicTypes.Enums;
using CI.DataModel.Common;
using CI.DataModel.Common.Interfaces;
using CI.DataModel.Generated;
using CI.DataModel.Generated.Design.StructModel;
using CI.ServicesCommon;
using CI.StructuralElements.Geometry;
using SyneLin.Common;
using PlugIn.TendonService.Design.DataContract;
using PlugIn.TendonService.Design.DataModel;
using PlugIn.TendonService.Lib;
using PlugIn.TendonService.Main.DataContract;
using PlugIn.TendonService.Main.Service;
using System;
using System.Xml.Schema;
using Unity;




using CI.Core;
using CI.Core.TopologyValidation;

namespace PlugIn.TendonService
{
    public class TypeTable : WsDataRecorderTypeTable
    {
        /// <summary>
        /// Runs once before the type is first used. Both LTB restraint identifiers map to
        /// LTBRestraintData.
        /// </summary>
        static TypeTable()
        {
            RegisterType(TypeIdent.tLTBPointRestraints.ToString(), typeof(LTBRestraintData));
            RegisterType(TypeIdent.tLTBLineRestraints.ToString(), typeof(LTBRestraintData));
            RegisterType(TypeIdent.TendonMembers1D.ToString(), typeof(Member1DData));
            RegisterType(TypeIdent.TendonMemberDataList.ToString(), typeof(TendonMemberData));
        }
    }

    public class TaskTable
    {
        public static string TransactionID(TaskIdent task, string name)
        {
            // For example, a task whose ToString is T and the name n give "T|n".
            return task.ToString() + "|" + name;
        }

        public static Tuple<TaskIdent, string> TransactionDecode(string transID)
        {
            // Only the first two pieces are read, so a name that contains a bar comes back cut off
            // at that bar. An ID with no bar has no tmp[1], so the call throws.
            var tmp = transID.Split('|');
            return new Tuple<TaskIdent, string>((TaskIdent)ConvertUtils.toEnum(typeof(TaskIdent), tmp[0], false), tmp[1]);
        }
    }



}
