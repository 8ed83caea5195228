namespace SyneLin.DRDesign.Param
{
    /// <summary>
    /// Elemenat - nastavnjak
    /// </summary>
    public class DiaphragmParam : DRDesignParamBase, IDiaphragmParam
    {
        #region DiaphragmParameters
            private int operationId;
        public int OperationId
        {
            get { return operationId; }
            set { operationId = value; }
        }

            private string name;
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

            private double thickness;
        /// <summary>
        /// D - Debljina diskretizacije plocaste povrsine ekv. plocom
        /// </summary>
        public double Thickness
        {
            get { return thickness; }
            set { thickness = value; }
        }

            /// <summary>
            /// The setter keeps any int without a range check. The field starts at 0, which is none
            /// of the codes 1 to 12 listed on the property, so an unset diaphragm carries no valid
            /// shape code.
            /// </summary>
            private int shapeCode;
        /// <summary>
        /// Sifra tipa oblika pregrade
        /// 
        /// 1 - Pun pravougaoni presek;
        /// 2 - Pravougaoni presek sa jednim otvorom;
        /// 3 - Kruzni presek nepopunjen;
        /// 4 - Pun kruzni presek;
        /// 5 - Pravougaoni presek sa 2 otvora;
        /// 6 - Sektorijalni presek;
        /// 7 - I presek;
        /// 8 - Rasloj;
        /// 9 - Prikljucna grana - tipa nastavak;
        /// 10 - Razdvojen u dva dela koji u svakom posebno mogu imati najvise jedan otvor;
        /// 11 - Kupasti presek nepopunjen;
        /// 12 - U presek.
        /// </summary>
        public int ShapeCode
        {
            get { return shapeCode; }
            set { shapeCode = value; }
        }
            /// <summary>
            /// This is the polygon form of the outline. GeneralShape keeps a polyline form in a
            /// separate field, and assigning one leaves the other unchanged.
            /// </summary>
            private CI.Geometry2D.IPolygon2D geometryPoints;
        /// <summary>
        /// Zavirujuce tacke element, nastavnjak opsti oblik
        /// </summary>
        public CI.Geometry2D.IPolygon2D GeometryPoints
        {
            get { return geometryPoints; }
            set { geometryPoints = value; }
        }
            /// <summary>
            /// Width, Height and the Bu, Bf, Bl, Bw, H, Hf and Tf dimensions below are stored
            /// exactly as given, with no sign or range check, and stay 0.0 until set.
            /// </summary>
            private double width;
        public double Width
        {
            get { return width; }
            set { width = value; }
        }

            private double height;
        public double Height
        {
            get { return height; }
            set { height = value; }
        }

              private double bu;
        /// <summary>
        /// Sirina fianso povrsine
        /// </summary>
        public double Bu
        {
            get { return bu; }
            set { bu = value; }
        }

              private double bu1;
        /// <summary>
        /// Sirina fianso povrsine, gornji
        /// </summary>
        public double Bu1
        {
            get { return bu1; }
            set { bu1 = value; }
        }

              private double bu2;
        /// <summary>
        /// Sirina fianso povrsine, donji
        /// </summary>
        public double Bu2
        {
            get { return bu2; }
            set { bu2 = value; }
        }

              private double bu3;
        public double Bu3
        {
            get { return bu3; }
            set { bu3 = value; }
        }

              private double bf;
        /// <summary>
        /// Sirina flanse
        /// </summary>
        public double Bf
        {
            get { return bf; }
            set { bf = value; }
        }

              private double bl;
        /// <summary>
        /// Polu sirina srece
        /// </summary>
        public double Bl
        {
            get { return bl; }
            set { bl = value; }
        }

              private double bw;
        /// <summary>
        /// Sirina rebra pregrade
        /// </summary>
        public double Bw
        {
            get { return bw; }
            set { bw = value; }
        }

              private double bw1;
        /// <summary>
        /// Sirina rebra na delu(70,130)
        /// </summary>
        public double Bw1
        {
            get { return bw1; }
            set { bw1 = value; }
        }

              private double bw2;
        public double Bw2
        {
            get { return bw2; }
            set { bw2 = value; }
        }

              private double h1;
        /// <summary>
        /// Visina preseka
        /// </summary>
        public double H1
        {
            get { return h1; }
            set { h1 = value; }
        }

              private double h2;
        public double H2
        {
            get { return h2; }
            set { h2 = value; }
        }

              private double hf1;
        /// <summary>
        /// Debljina gornje flanse
        /// </summary>
        public double Hf1
        {
            get { return hf1; }
            set { hf1 = value; }
        }

              private double hf2;
        /// <summary>
        /// Debljina gornje flanse
        /// </summary>
        public double Hf2
        {
            get { return hf2; }
            set { hf2 = value; }
        }

              private double hf3;
        /// <summary>
        /// Debljina donje flanse
        /// </summary>
        public double Hf3
        {
            get { return hf3; }
            set { hf3 = value; }
        }

              private double hf4;
        /// <summary>
        /// Debljina donje flanse
        /// </summary>
        public double Hf4
        {
            get { return hf4; }
            set { hf4 = value; }
        }

              private double tf1;
        public double Tf1
        {
            get { return tf1; }
            set { tf1 = value; }
        }

              private double tf2;
        public double Tf2
        {
            get { return tf2; }
            set { tf2 = value; }
        }

              private SyneLin.GeometricItems.Polyline generalShape;
        /// <summary>
        /// Linijska grupa pregrade - opsti poligon
        /// </summary>
        public SyneLin.GeometricItems.Polyline GeneralShape
        {
            get { return generalShape; }
            set { generalShape = value; }
        }

              private MemberPart2D masterComponent;
        /// <summary>
        /// Za glavni lokalni sistem nastavlja se vezuje glavna komponenta
        /// </summary>
        public MemberPart2D MasterComponent
        {
            get { return masterComponent; }
            set { masterComponent = value; }
        }

              /// <summary>
              /// MasterPoint and InsertPoint are plain ints starting at 0. Nothing in this class
              /// ties them to a point count, so range checks fall to the code that reads them.
              /// </summary>
              private int masterPoint;
        /// <summary>
        /// Glavna tačka nastavnjaka - LCS
        /// </summary>
        public int MasterPoint
        {
            get { return masterPoint; }
            set { masterPoint = value; }
        }

              private int insertPoint;
        /// <summary>
        /// Tačka umetanja pregrade na operaciji opštih ažuriranja
        /// </summary>
        public int InsertPoint
        {
            get { return insertPoint; }
            set { insertPoint = value; }
        }

              /// <summary>
              /// With both offsets left at their default of 0, the diaphragm sits on the master
              /// point itself.
              /// </summary>
              private double offsetX;
        /// <summary>
        /// Offset nastavnjaka po X-osi od MasterPont
        /// </summary>
        public double OffsetX
        {
            get { return offsetX; }
            set { offsetX = value; }
        }

              private double offsetY;
        /// <summary>
        /// Offset nastavnjaka po Y-osi od MasterPont
        /// </summary>
        public double OffsetY
        {
            get { return offsetY; }
            set { offsetY = value; }
        }

              private IOpeningParam opening;
        public IOpeningParam Opening
        {
            get { return opening; }
            set { opening = value; }
        }

              /// <summary>
              /// MaterialName and Material are independent fields. Setting the name neither looks
              /// up nor fills Material, and setting Material does not change the name.
              /// </summary>
              private string materialName;
        /// <summary>
        /// Materijal pregrade nastavnjaka
        /// </summary>
        public string MaterialName
        {
            get { return materialName; }
            set { materialName = value; }
        }

              /// <summary>
              /// The setter keeps the given reference, not a copy. If a deferred query is passed
              /// in, each enumeration runs it again and sees the source's current contents.
              /// </summary>
              private System.Collections.Generic.IEnumerable<GALVENO.StructModel.Libraries.Material.IMaterial> material;
        /// <summary>
        /// Materjal preseka elementa
        /// </summary>
        public System.Collections.Generic.IEnumerable<GALVENO.StructModel.Libraries.Material.IMaterial> Material
        {
            get { return material; }
            set { material = value; }
        }
        #endregion
        
        /// <summary>
        /// Opening is the only member the constructor fills. It always starts as a new
        /// OpeningParam, so readers can use it without a null check unless null is assigned later.
        /// The string, interface and enumerable members start null, and every number starts at
        /// zero.
        /// </summary>
        public DiaphragmParam()
        {
            Opening = new OpeningParam();
        }
    }
}
