/*
 * Describes one weld: its id and weld data, and for each of the two joined objects its kind,
 * string id and operation id. It also carries a flag for welds made by a multi-contour notch and
 * declares a three-value beam end enum.
 */
using System;
using SyneLin.OpenModel.Connection;

namespace PrideZa.OpenModelLink
{
    /// <summary>
    /// Because of Flags, Plate and Beam can be combined into 3, and None as 0 means no type is set.
    /// </summary>
    [Flags]
    internal enum AsObjectType
    {
        None = 0,
        Plate = 1,
        Beam = 2
    }

    internal class WeldDescriptor
    {
        internal long AsWeldId { get; set; }
        internal WeldData Weld { get; set; }
        internal AsObjectType FirstObjType { get; set; }
        internal string FirstObjAsId { get; set; }
        internal int FirstObjOperationId { get; set; }
        internal AsObjectType SecondObjType { get; set; }
        internal string SecondObjAsId { get; set; }
        internal int SecondObjOperationId { get; set; }

        internal bool WeldByMultiContourNotch { get; set; }

        internal WeldDescriptor()
        {
            WeldByMultiContourNotch = false;
        }
    }
    public enum BeamEnd
    {
        eEnd,
        eMid,
        eStart
    }
}
