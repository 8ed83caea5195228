using GALVENO;
using SyneLin.OpenModel;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Message;
using SyneLin.OpenModel.Model;
using System;
using System.Linq;

namespace WelleNex
{
    public partial class StaadProToIOM
    {
        /// <summary>
        /// callback function is called from PrideZa to get a bar defined by a users
        /// </summary>
        protected Member1D AddOneBeam(OpenModel openStructModel, OpenMessages openMessages, int beam)
        {
            // A beam already converted is returned, so each Member1D, Element1D and segment id is
            // created only once per beam.
            var structMember1D = openStructModel.Member1D.FirstOrDefault(c => c.Id == beam);
            if (structMember1D != null)
            {
                return structMember1D;
            }

            //getting data from Staad
            int nodeA = 0;
            int nodeB = 0;
            staadPro.Geometry.GetMemberIncidence(beam, ref nodeA, ref nodeB);
            Point3D pointNodeA = AddNodeToOpenModel(nodeA, openStructModel);
            Point3D pointNodeB = AddNodeToOpenModel(nodeB, openStructModel);

            string casname = staadPro.Property.GetBeamSectionName(beam);

            //list of sections in openModel
            var countryTableNo = staadPro.Property.GetCountryTableNo(beam);
            CrossSectionParameter openCrossSection;
            // openCrossSection is an out value that is always assigned and used below as the
            // section at both ends of the element.
            StaadProToIOM_CSS(ref openStructModel, openMessages, beam, casname, countryTableNo, out openCrossSection);



            // The polyline, line segment, element and member all take the beam number as their id,
            // so the beam number ties all four together.
            var segment = new PolyLine3D() { Id = beam };
            LineSegment3D lineSegment1 = new LineSegment3D()
            {
                Id = beam,
                StartPoint = new ReferenceElement(pointNodeA),
                EndPoint = new ReferenceElement(pointNodeB),
            };
            segment.Segments.Add(new ReferenceElement(lineSegment1));

            openStructModel.PolyLine3D.Add(segment);
            openStructModel.LineSegment3D.Add(lineSegment1);

            var _element1D = new Element1D()
            {
                Id = beam,
                Name = "E" + beam.ToString()
            };

            // The beta angle is read in degrees and stored in radians, so 90 becomes about 1.5708.
            _element1D.RotationRx = staadPro.Property.GetBetaAngle(beam) * Math.PI / 180;

            // Sections listed in dictCssAlpha get their extra angle added on top of the beta
            // angle.
            if (dictCssAlpha.ContainsKey(casname) == true) //dictionary of cross section without own definition of BetaAngle == alpha angle
            {
                _element1D.RotationRx += dictCssAlpha[casname];
            }
            // Vertical members: when both ends agree in X and Y within 0.001, B's X and Y are set
            // exactly equal to A's so the member is truly vertical. Point3D objects are shared
            // through myPoint3D, so this also moves node B for every other member using it.
            if (pointNodeA.X.IsEqual(pointNodeB.X, 0.001) && pointNodeA.Y.IsEqual(pointNodeB.Y, 0.001))
            {
                pointNodeB.X = pointNodeA.X;
                pointNodeB.Y = pointNodeA.Y;
                double z = pointNodeB.Z;
                double z1 = pointNodeA.Z;
            }
            _element1D.Segment = new ReferenceElement(lineSegment1);
            _element1D.CrossSectionBegin = new ReferenceElement(openCrossSection);
            _element1D.CrossSectionEnd = new ReferenceElement(openCrossSection);
            string idea_casname = openCrossSection.Name;


            openStructModel.Element1D.Add(_element1D);
            //adding a new member

            var thisMember1D = new Member1D() { Id = beam };

            string memberName = "M" + beam.ToString();
            thisMember1D.Name = memberName;
            thisMember1D.Elements1D.Add(new ReferenceElement(_element1D));
            openStructModel.Member1D.Add(thisMember1D);
            return thisMember1D;
        }




        /// <summary>
        /// Get node coordinates from Staad and adding to OpenModel
        /// </summary>
        Point3D AddNodeToOpenModel(int idNode, OpenModel openStructModel)
        {
            Point3D pt;
            myPoint3D.TryGetValue(idNode, out pt);
            // pt is null when the node is not cached yet, so the node is read and added; a node
            // already in the model is returned as is and never added twice.
            if (openStructModel.Point3D.Contains(pt) == false)
            {
                double x = 99;
                double y = 99;
                double z = 99;
                staadPro.Geometry.GetNodeCoordinates(idNode, ref x, ref y, ref z);

                // Otherwise the Y-up input is turned into Z-up: output Y = -input Z, output Z =
                // input Y. For example, (1, 5, 2) in metres gives (1, -2, 5).
                if (SET_Z_UP == true)
                {
                    //Z is vertical
                    pt = new Point3D()
                    {
                        X = x * UC(eUC.length),
                        Y = y * UC(eUC.length),
                        Z = z * UC(eUC.length)
                    };
                }
                else
                {
                    //Y is vertical; Y = -Z; Z = Y
                    pt = new Point3D()
                    {
                        X = x * UC(eUC.length),
                        Y = -z * UC(eUC.length), // We have to multiply z_side with -1 (because if the room
                        //is looking from a standpoint in negative part of the y_side, we see a right side of a room
                        Z = y * UC(eUC.length)
                    };
                }
                pt.Name = idNode.ToString();
                pt.Id = idNode;
                openStructModel.Point3D.Add(pt);
                // Adding the node to the cache and to the model together keeps the two in step;
                // Dictionary.Add throws if idNode is already a key.
                myPoint3D.Add(idNode, pt);
            }
            return pt;
        }

        /// <summary>
        /// Gives the factor that turns the program's input units into model units. baseUnits 1
        /// selects the imperial factors, and any other value falls to the default branch.
        /// </summary>
        double UC(eUC type)
        {
            switch (type)
            {
                case eUC.hustota:
                    switch (baseUnits)
                    {
                        default: return 101.971620505457293449426203798510;
                    }

                case eUC.moment:
                    switch (baseUnits)
                    {
                        //LbfIn
                        case 1: return 112.9820611; //1000Lbf*in
                        //KN
                        default: return 1000; //kNm to Nm
                    }
                case eUC.force:
                    switch (baseUnits)
                    {
                        //Lbf
                        case 1: return 4448.22204384893;
                        //kN
                        default: return 1000; // KN to N
                    }

                // Cross-section coordinates go to millimetres in both the metric and the inch
                // case.
                case eUC.lengthCSS: //when cross-section is defined directly as x,y coordinates
                    switch (baseUnits)
                    {
                        //inch
                        case 1: return 0.0254000500832543 * 1000; //Inch to mm
                        //m
                        default: return 1000; //to mm
                    }
                // Metric lengths are already in metres, so the factor is 1.
                case eUC.length: //when cross-section is defined as Iyy, Izz in matrix
                    switch (baseUnits)
                    {
                        //inch
                        case 1: return 0.0254000500832543; //Inch to m
                        //m
                        default: return 1;
                    }
                default: return 1;
            }

        }






    }
}
