/*
 * Holds one row of the distributed unbalanced load table: begin and end positions along the
 * tendon, the y and z load values at both ends, and the load type. The main constructor reads
 * these from an ILoadOnLine and names only row 1. Merge combines two rows into one, taking the
 * load values from whichever input carries the matching load type.
 */
using CI.ControlLibraryWpf;
using GALVENO.UI.Common;
using CI.DataModel;
using CI.Geometry3D;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using System.ComponentModel.Composition;
using PrideZa.Support.GenericProgressWindow;
using GALVENO.UI.Common.Logging;
using CI.DataModelResults;
using PrideZa.PresentationResources;

namespace GALVENO.UI.Services.Prestress
{
    internal class LoadBalancingDistributedDocumentLine
    {
        /// <summary>
        /// Used by Merge, which then sets the properties itself; PointNumber stays 0.
        /// </summary>
        public LoadBalancingDistributedDocumentLine()
        {
            
        }
        public LoadBalancingDistributedDocumentLine(int index, ITendon tendon, ILoadOnLine loadOnLine, double addLength)
        {
            // Rows with other indexes leave Name null; a null tendon gives the AllTendons
            // resource.
            if (index == 1)
            {
                //first line set name
                if (tendon != null)
                {
                    Name = tendon.Name;
                }
                else
                {
                    Name = Properties.Resources.AllTendons;
                }
            }

            var length = GeomOperation.GetLength(loadOnLine.GeometryPolyLine);
            
            PointNumber = index;
            BimpZ = loadOnLine.Bimp.Z;
            EimpZ = loadOnLine.Eimp.Z;
            BimpY = loadOnLine.Bimp.Y;
            EimpY = loadOnLine.Eimp.Y;
            // Relative positions scale by the line's length and shift by addLength: length 10.0,
            // relative 0.2 and 0.6, and addLength 5.0 give 7.0 and 11.0.
            BeginPosition = length * loadOnLine.RelativeBeginPosition + addLength;
            EndPosition = length * loadOnLine.RelativeEndPosition + addLength;
            LoadType = loadOnLine.Type;
        }

        public string Name
        {
            get;
            private set;
        }

        public int PointNumber
        {
            get;
            set;
        }

        public double BeginPosition
        {
            get;
            private set;
        }

        public double EndPosition
        {
            get;
            private set;
        }

        public double BimpY
        {
            get;
            private set;
        }

        public double EimpY
        {
            get;
            private set;
        }

        public double BimpZ
        {
            get;
            private set;
        }

        public double EimpZ
        {
            get;
            private set;
        }

        public LoadType LoadType
        {
            get; 
            private set;
        }

        /// <summary>
        /// Name and positions come from eDL1. Load values are copied from eDL1 only if it is a
        /// UnitLoad, then overwritten from eDL2 if it is UnitPrestressing. So eDL2 wins when both
        /// match, and all four values stay 0 when neither does. PointNumber and LoadType are not
        /// copied and keep their defaults. Neither argument may be null.
        /// </summary>
        public static LoadBalancingDistributedDocumentLine Merge(LoadBalancingDistributedDocumentLine eDL1, LoadBalancingDistributedDocumentLine eDL2)
        {
            var loadBalancingDistributedDocumentLine = new LoadBalancingDistributedDocumentLine();

            loadBalancingDistributedDocumentLine.Name = eDL1.Name;
            loadBalancingDistributedDocumentLine.BeginPosition = eDL1.BeginPosition;
            loadBalancingDistributedDocumentLine.EndPosition = eDL1.EndPosition;

            if (eDL1.LoadType == LoadType.UnitLoad)
            {
                loadBalancingDistributedDocumentLine.BimpY = eDL1.BimpY;
                loadBalancingDistributedDocumentLine.EimpY = eDL1.EimpY;
                loadBalancingDistributedDocumentLine.BimpZ = eDL1.BimpZ;
                loadBalancingDistributedDocumentLine.EimpZ = eDL1.EimpZ;
            }
            if (eDL2.LoadType == LoadType.UnitPrestressing)
            {
                loadBalancingDistributedDocumentLine.BimpY = eDL2.BimpY;
                loadBalancingDistributedDocumentLine.EimpY = eDL2.EimpY;
                loadBalancingDistributedDocumentLine.BimpZ = eDL2.BimpZ;
                loadBalancingDistributedDocumentLine.EimpZ = eDL2.EimpZ;
            }
            return loadBalancingDistributedDocumentLine;
        }
    }
}
