using System.Globalization;
using System.Text.RegularExpressions;

namespace SyneLin.Connections
{
    /// <summary>
    /// Reads the paths by which a template's operations name the parts they work on:
    /// "BeamByOperationId(n)", "PartByOperationId(n)", "BeamByOperationId(n).GetPlate(p)" (or
    /// ".GetIndexPlate(i)", a plate by its place among the member's plates, as 143's
    /// GetPlateOfBeamByInxPath writes it), "WorkPlaneByOperationId(n)" and "ConcreteBlockByOperationId(n)". A part's, plane's or
    /// block's n is its identifier: the operation id in the low 16 bits and the id of the part
    /// within the operation above them.
    /// </summary>
    public static class ConnectionTemplatesTools
    {
        /// <summary>The start of a path to a member by the operation that made it.</summary>
        public const string BeamByOperation = "BeamByOperationId";

        private const string PartByOperation = "PartByOperationId";
        private const string WorkPlaneByOperation = "WorkPlaneByOperationId";
        private const string ConcreteBlockByOperation = "ConcreteBlockByOperationId";

        private static readonly Regex plateOfBeam = new Regex(@"^\s*BeamByOperationId\(\s*(-?\d+)\s*\)\.Get(?:Index)?Plate\(\s*(-?\d+)\s*\)\s*$");

        /// <summary>
        /// Gives the template's operations their new ids, as <see cref="ConDesignItemTools.ReplaceOperationsId"/> does.
        /// </summary>
        public static System.Text.StringBuilder ReplaceOperationsId(string sequenceInXml, System.Collections.Generic.Dictionary<int, int> conversionTable, int actualOperationId = 0)
        {
            return ConDesignItemTools.ReplaceOperationsId(sequenceInXml, conversionTable, actualOperationId);
        }

        /// <summary>True when the path names a member itself ("BeamByOperationId(n)").</summary>
        public static bool IsBeamByOperationArg(string path)
        {
            return TryParseId(path, BeamByOperation, out _);
        }

        /// <summary>The member's operation id in a member's path; 0 when the path names no member.</summary>
        public static int ParseBeamOperationId(this string path)
        {
            return TryParseId(path, BeamByOperation, out long id) ? (int)id : 0;
        }

        /// <summary>The operation id and the part's id within it from a part's path; false (and zeros) when the path names no part.</summary>
        public static bool ParsePartOperationId(this string path, out uint operationId, out uint partId)
        {
            return Split(path, PartByOperation, out operationId, out partId);
        }

        /// <summary>The member's operation id and the plate's id (its index for a ".GetIndexPlate(i)" path) from a path to a plate of a member; false (and -1) when the path is none.</summary>
        public static bool ParsePlateOfBeam(this string path, out int beamOperationId, out int plateId)
        {
            Match match = path == null ? Match.Empty : plateOfBeam.Match(path);
            if (!match.Success)
            {
                beamOperationId = -1;
                plateId = -1;
                return false;
            }
            beamOperationId = int.Parse(match.Groups[1].Value, CultureInfo.InvariantCulture);
            plateId = int.Parse(match.Groups[2].Value, CultureInfo.InvariantCulture);
            return true;
        }

        public static bool IsWorkPlaneByOperationArg(string path)
        {
            return TryParseId(path, WorkPlaneByOperation, out _);
        }

        /// <summary>The operation id and the plane's id within it from a work plane's path; false, with both left as they were, when the path is none.</summary>
        public static bool ParseWorkPlaneOperationId(string path, ref uint operationId, ref uint planeId)
        {
            if (!Split(path, WorkPlaneByOperation, out uint op, out uint sub))
            {
                return false;
            }
            operationId = op;
            planeId = sub;
            return true;
        }

        /// <summary>The operation id and the block's id within it from a concrete block's path; false, with both left as they were, when the path is none.</summary>
        public static bool ParseConcreteBlockOperationId(string path, ref uint operationId, ref uint blockId)
        {
            if (!Split(path, ConcreteBlockByOperation, out uint op, out uint sub))
            {
                return false;
            }
            operationId = op;
            blockId = sub;
            return true;
        }

        private static bool Split(string path, string function, out uint operationId, out uint subId)
        {
            if (!TryParseId(path, function, out long id))
            {
                operationId = 0;
                subId = 0;
                return false;
            }
            uint identifier = unchecked((uint)id);
            operationId = identifier & 0xFFFF;
            subId = identifier >> 16;
            return true;
        }

        /// <summary>The number n of a path "function(n)".</summary>
        private static bool TryParseId(string path, string function, out long id)
        {
            id = 0;
            if (string.IsNullOrEmpty(path))
            {
                return false;
            }
            string text = path.Trim();
            if (!text.StartsWith(function + "(") || !text.EndsWith(")"))
            {
                return false;
            }
            string inside = text.Substring(function.Length + 1, text.Length - function.Length - 2);
            return long.TryParse(inside.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out id);
        }
    }
}
