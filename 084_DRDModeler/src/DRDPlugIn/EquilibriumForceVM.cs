/*
 * Holds one display row of the internal forces N, Vz and My for a member at an absolute position,
 * with the position kind turned into localized label text. The constructor maps PosI to the Max
 * text, the centre position to the Center text and PosJ to the Min text. It throws
 * NotImplementedException for any other value, so every row that is built has a label.
 */
using SyneLin.DRDesign;
using System;

namespace DRDModeler.DRDPlugIn
{
    public class EquilibriumForceVM
    {
        public EquilibriumForceVM(string memberName, InternalForcesPosType positionType, double absPosition, double N, double Vz, double My)
        {
            this.MemberName = memberName;

            switch (positionType)
            {
                case InternalForcesPosType.PosI:
                    this.PositionTypeStr = SyneLin.OpenModel.LocalizedMessages.String_Max;
                    break;
                case InternalForcesPosType.PosС:
                    this.PositionTypeStr = SyneLin.OpenModel.LocalizedMessages.String_Center;
                    break;
                case InternalForcesPosType.PosJ:
                    this.PositionTypeStr = SyneLin.OpenModel.LocalizedMessages.String_Min;
                    break;
                default:
                    // Fails at construction so an unmapped position never produces a row without a
                    // position label.
                    throw new NotImplementedException("Unknown internal force type");
            }

            this.AbsPosition = absPosition;
            this.N = N;
            this.Vz = Vz;
            this.My = My;
        }

        public string MemberName { get; set; }

        public string PositionTypeStr { get; set; }

        public double AbsPosition { get; set; }

        public double N
        {
            get;
            set;
        }

        public double Vz
        {
            get;
            set;
        }
        public double My
        {
            get;
            set;
        }
    }
}
