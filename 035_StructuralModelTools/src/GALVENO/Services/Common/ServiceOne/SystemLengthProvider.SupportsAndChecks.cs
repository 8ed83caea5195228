namespace GALVENO.Services.Common.ServiceOne
{
    using CI.DataModel;
    using CI.ProjectData;
    using StructModel.Structure;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public partial class SystemLengthProvider : ISystemLengthProvider
    {
        protected bool GetPrevNextIndex(SystemLength1D SL, double LIBPos, BucklingDirection _Direction, double Position, ref int begPartInx, ref IMember1D BegID, ref double BegPos, ref IMember1D EndID, ref double EndPos, ref double dSysLength, ref double beginDistOnSysLength, ref double endDistOnSysLength, ref double kk, ref double kk2, ref ConsoleDefinition consoleDefinition)
        {
            bool IsBegin = false;

            bool IsEnd = false;

            int Libpos = (int)LIBPos;

            if (Libpos == SL.MemberPartsList.Count)
            {
                LIBPos--;
                Libpos = (int)LIBPos;
            }

            double beginDist = 0;
            double endDist = 0;
            int memberIndex = CommonServices.GetMemberIndex(SL.MemberPartsList[Libpos].Member);
            double memberStart = 0;

            /* hledam prvni podpora-restrain od zacatku nalehe se zadanou position*/
            for (int i2 = Libpos; i2 >= 0; i2 -= 1)
            {
                if (this.Check(SL.MemberPartsList[i2].BeginNode.NodalRestraining, _Direction))
                {
                    BegID = SL.MemberPartsList[i2].Member;
                    BegPos = SL.MemberPartsList[i2].BeginDistanceOnSystemLength;
                    beginDist = SL.MemberPartsList[i2].BeginNode.DistanceToGlobalStart;
                    begPartInx = i2;
                    IsBegin = true;
                    break;
                }
            }

            // end of the nearest preceding part which belongs to another member
            for (int i2 = Libpos; i2 >= 0; i2 -= 1)
            {
                if (memberIndex != CommonServices.GetMemberIndex(SL.MemberPartsList[i2].Member))
                {
                    memberStart = SL.MemberPartsList[i2].EndNode.DistanceToGlobalStart;
                    break;
                }
            }

            if (!IsBegin)
            {
                consoleDefinition = ConsoleDefinition.Cantilever;
                BegID = null;
            }

            /* hledam prvni podpora-restrain od pos nalehe na konec*/
            int startInd = (int)LIBPos;
            long endInd = SL.MemberPartsList.Count;
            for (int i = startInd; i < endInd; i += 1)
            {
                if (this.Check(SL.MemberPartsList[i].EndNode.NodalRestraining, _Direction))
                {
                    EndID = SL.MemberPartsList[i].Member;
                    EndPos = SL.MemberPartsList[i].EndDistanceOnSystemLength;
                    endDist = SL.MemberPartsList[i].EndNode.DistanceToGlobalStart;
                    IsEnd = true;
                    break;
                }
            }

            if (!IsEnd)
            {
                consoleDefinition = ConsoleDefinition.Console;
                EndID = null;
            }

            if (BegID == null && EndID == null)
            {
                consoleDefinition = ConsoleDefinition.Cantilever;
            }

            // If BegID is null then set beginning to begining of system length
            if (BegID == null)
            {
                BegID = SL.MembersList[0];
                BegPos = 0;
                beginDist = 0;
            }
            // if the EndID is null then take the last member as EndId
            if (EndID == null)
            {
                MemberInSystemLength _sl = SL.MemberSectionPartsList[SL.MemberSectionPartsList.Count - 1];
                EndID = _sl.Member;
                EndPos = _sl.MemberPartsList[_sl.MemberPartsList.Count - 1].EndDistanceOnSystemLength;
                endDist = _sl.MemberPartsList[_sl.MemberPartsList.Count - 1].EndNode.DistanceToGlobalStart;
            }
            beginDistOnSysLength = memberStart + Position - beginDist;
            endDistOnSysLength = endDist - (memberStart + Position);

            if (IsEnd == false && IsBegin == false)
                return false;

            dSysLength = endDist - beginDist;

            return true;
        }

        private bool Check(INodalRestraining nodalRestraining, BucklingDirection DirectionAct)
        {
            switch (DirectionAct)
            {
                case BucklingDirection.Z: 
                    return nodalRestraining.SwayZ;
                case BucklingDirection.XZ: 
                    return nodalRestraining.SwayY;
                case BucklingDirection.YZ: 
                    return nodalRestraining.SwayX;
                case BucklingDirection.XY: 
                    return nodalRestraining.StartWarping;
                
                case BucklingDirection.XY_Lateral: 
                    return nodalRestraining.TorsionalZ;

                case BucklingDirection.XZ_Lateral:
                    return nodalRestraining.RotZ;

                case BucklingDirection.X:
                    return nodalRestraining.RotX;
                case BucklingDirection.Y:
                    return nodalRestraining.RotY;
                    
                case BucklingDirection.CornerFlange:
                    return nodalRestraining.SwayXY;


                default: return true;
            }
        }

        private bool CheckLTBRestrainsInsideBucklingLength(BucklingDirection dir, IMember1D BegID, double BegPos, IMember1D EndID, double EndPos, double dSysLength)
        {
            if (dir == BucklingDirection.XY_Lateral || dir == BucklingDirection.XZ_Lateral)
            {
                // loop each beam from first (beg) to the last one
                IContainer<IMember1D> memberList = serviceInputParam.Project.MainContainer.GetContainer<IMember1D>();

                for (int memInx = CommonServices.GetMemberIndex(BegID); memInx <= CommonServices.GetMemberIndex(EndID); memInx++)
                {
                    IMember1D member;
                    memberList.TryGetItem(memInx, out member);
                    member.Get1D_SimpleSupports(serviceInputParam.Project.MainContainer,0, out var xSupports, out var ySupports, out var xMonoSupports, out var yMonoSupports);

                    if (dir == BucklingDirection.XY_Lateral)
                    {
                        // if there is a restrain in inner beams inside buckling length then do not use this length
                        foreach (var pos in ySupports)
                        {
                            if (pos > BegPos && pos < BegPos + dSysLength)
                            {
                                return true;
                            }
                        }
                        foreach (var supp in yMonoSupports)
                        {
                            if (
                                (CommonServices.AreEqual(supp.Item1, BegPos, 0.0001) && CommonServices.IsEqual(supp.Item1, BegPos + dSysLength, 0.0001))
                                ||
                                (CommonServices.AreEqual(supp.Item2, BegPos, 0.0001) && CommonServices.IsEqual(supp.Item2, BegPos + dSysLength, 0.0001))
                                ||
                                (CommonServices.AreEqual(supp.Item1, BegPos, 0.0001) && CommonServices.IsEqual(supp.Item2, BegPos + dSysLength, 0.0001))
                                ||
                                (CommonServices.IsEqual(supp.Item1, BegPos, 0.0001) && CommonServices.AreEqual(supp.Item2, BegPos + dSysLength, 0.0001))
                                )
                            {
                                return true;
                            }
                        }
                    }
                    else if (dir == BucklingDirection.XZ_Lateral)
                    {
                        foreach (var pos in xSupports)
                        {
                            if (pos > BegPos && pos < BegPos + dSysLength)
                            {
                                return true;
                            }
                        }
                        foreach (var supp in xMonoSupports)
                        {
                            if (
                                (CommonServices.AreEqual(supp.Item1, BegPos, 0.0001) && CommonServices.IsEqual(supp.Item1, BegPos + dSysLength, 0.0001))
                                ||
                                (CommonServices.AreEqual(supp.Item2, BegPos, 0.0001) && CommonServices.IsEqual(supp.Item2, BegPos + dSysLength, 0.0001))
                                ||
                                (CommonServices.AreEqual(supp.Item1, BegPos, 0.0001) && CommonServices.IsEqual(supp.Item2, BegPos + dSysLength, 0.0001))
                                ||
                                (CommonServices.IsEqual(supp.Item1, BegPos, 0.0001) && CommonServices.AreEqual(supp.Item2, BegPos + dSysLength, 0.0001))
                                )
                            {
                                return true;
                            }
                        }
                    }
                }

            }
            return false;
        }

        /// <summary>
        /// If begEndCoef = 1 is the beam-column completely rigid.
        /// If begEndCoef = 0 is the beam-column completely hinged.
        /// </summary>
        private BeamConnectionSupportType GetBeamConnectionSupportType(double coeffMy, double coeffMz)
        {
            bool isSteel2d = false;
            if (serviceInputParam != null)
            {
                var prjData = serviceInputParam.Project.MainContainer.GetContainer<IProjectData>().FirstOrDefault();
                if (prjData != null)
                {
                    isSteel2d = prjData.StructureType == StructureType.k2D;
                }
            }

            if (isSteel2d)
            {
                if (CommonServices.AreEqual(coeffMy, 1, 0.001) || CommonServices.AreEqual(coeffMz, 1, 0.001))
                {

                    return BeamConnectionSupportType.FullFixed;
                }
                else
                {
                    return BeamConnectionSupportType.Joint;
                }
            }
            else
            {
                if (!CommonServices.AreEqual(coeffMy, 1, 0.001))
                {
                    return BeamConnectionSupportType.Joint;
                }

                return BeamConnectionSupportType.FullFixed;
            }
        }

        private IList<IPointSupportNode> GetSupportsForSystemLength(IContainer<IPointSupportNode> pointSupportList)
        {
            bool isRestrain;

            if (serviceInputParam.Project.IsRestrainStage(out isRestrain))
            {
                var lastStage = serviceInputParam.Project.GetConstructionStages().ToList().LastOrDefault(stage => stage.Name.Contains("Final"));
                if (lastStage != null)
                {
                    return serviceInputParam.Project.GetStageItems(lastStage).OfType<IPointSupportNode>().ToList();
                }
            }

            return pointSupportList.ToList();
        }

        public ISystemLength1D CreateSystemLengthForCompoundCheckMember1D(IEnumerable<IMember1D> connectedMem)
        {
            if (connectedMem.Any())
            {
                return this.CreateSystemLength(connectedMem);
            }
            return null;
        }

        public void GetSystemLength(BucklingDirection direction, double position, IMember1D beam, ISystemLength1D sysL, CI.Common.CheckMember.IDesignMember dm, bool updateGeometryForCompoundCheckMember1D, out ISystemLengthResult result)
        {
            var systemLengthResult = new SystemLengthResult();

            if (updateGeometryForCompoundCheckMember1D)
            {
                this.UpdateSystemLengthForCompoundCheckMember1D(sysL, dm.ConnectedMembers.OfType<IMember1D>());
            }

            double position_1 = 0;
            IMember1D begin = null;
            double position_2 = 0;
            IMember1D end = null;
            List<CTurnedMember1D> turnBeam = null;
            double distance = 0;
            double LeftLength = 0;
            TypeOfInputBuckling TypeOfInput = TypeOfInputBuckling.SeparateCriticalBuckling;
            double d9999 = 0;
            double d9999_2 = 0;
            double d88881 = 0;
            double d88882 = 0;
            ConsoleDefinition consoleDefinition = ConsoleDefinition.Normal;
            TypeOfInputBuckling KindOfInPut_2 = TypeOfInputBuckling.SeparateCriticalBuckling;
            int InLIBIndex = 0;
            bool isSystemLengthUsed = false;
            this.GetInitData(dm, sysL as SystemLength1D, direction, position, beam, ref InLIBIndex, ref position_1, ref begin, ref position_2, ref end, ref turnBeam, ref distance, ref LeftLength, ref TypeOfInput, ref d9999, ref d9999_2, ref d88881, ref d88882, ref consoleDefinition);
            this.CalculateSystemLengthProperties(sysL, InLIBIndex, beam, position, direction, begin, position_1, end, position_2, ref TypeOfInput, ref d9999, ref d9999_2, ref d88881, ref d88882, ref isSystemLengthUsed, ref KindOfInPut_2);

            systemLengthResult.Position = position_1;
            systemLengthResult.BeginMember = begin;
            systemLengthResult.Position2 = position_2;
            systemLengthResult.EndMember = end;
            systemLengthResult.TurnBeams = turnBeam;
            systemLengthResult.BeginDistanceOnSystemLength = distance;
            systemLengthResult.EndDistanceOnSystemLength = LeftLength;
            systemLengthResult.TypeOfInputBuckling = TypeOfInput;
            systemLengthResult.Kcr = d9999;
            systemLengthResult.Kcr_y = d9999_2;
            systemLengthResult.Kcr_z = d88881;
            systemLengthResult.Kcr_w = d88882;
            systemLengthResult.IsExplicitBucklingUsed = isSystemLengthUsed;
            systemLengthResult.ConnectNodeType = consoleDefinition;
            systemLengthResult.KindOfInPut2 = KindOfInPut_2;

            result = systemLengthResult;
        }
    }
}
