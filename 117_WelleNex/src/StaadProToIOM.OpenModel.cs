/*
 * Converts a STAAD.Pro model, reached through the object passed to the constructor, into an
 * OpenModel. The constructor reads the unit settings. CreateIDEAOpenModel then sets the origin
 * settings, clears the per-run point and cross-section caches, asks STAAD for its model file path
 * and passes that path to getDataFromSTDFile. Conversion tables are stored as
 * STAAD_ConversionTable.xml in a chosen folder, and GetIDAEStaticaDir derives that per-model
 * folder from the STAAD file path. The connection methods add each selected node, find the
 * selected beams that start or end at it, add those beams, and attach them to the node's
 * ConnectionPoint once each.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using System.Xml;
using System.Linq;
using System.ComponentModel;
using SyneLin.OpenModel.Geometry2D;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Model;
using SyneLin.OpenModel.Loading;
using CI.Common;
using SyneLin.OpenModel.Connection;
using PrideZa.Plugin;
using SyneLin.OpenModel.Material;
using SyneLin.MPRL;
using SyneLin.OpenModel.Message;

namespace WelleNex
{
    public partial class StaadProToIOM
    {
        /// <summary>
        /// Material properties kept per material as the values of dictMat, keyed by string.
        /// </summary>
        struct MaterStaadPRO
        {
            public string materialName;
            public int materialID;
            public int databaseIndex;
            public double density;
            public double youngModulus;
            public double poissonRatio;
            public double thermalCoeff;
            public double shearModulus;
        }


        /// <summary>
        /// Pairs a cross-section name with a database index, used as the values of dictCss.
        /// </summary>
        struct CssMembers
        {
            public string csName;
            public int databaseIndex;
        }

        #region Public Fields
        public BackgroundWorker Worker { get; set; }

        /// <summary>
        /// Maps an item key to the GUIDs recorded for it. When this is null, AddCssNonconformity
        /// records nothing.
        /// </summary>
        public IDictionary<string, IList<Guid>> NonConformity { get; set; }
        #endregion Public Fields


        #region Private Fields
        private Dictionary<string, double> dictCssAlpha = new Dictionary<string, double>();
        private Dictionary<string, CssMembers> dictCss = new Dictionary<string, CssMembers>();
        private Dictionary<string, MaterStaadPRO> dictMat = new Dictionary<string, MaterStaadPRO>();

        /// <summary>
        /// Points keyed by a long number. CreateIDEAOpenModel clears this at the start of each run,
        /// so a reused instance does not keep the previous run's points.
        /// </summary>
        public Dictionary<long, Point3D> myPoint3D = new Dictionary<long, Point3D>();
        public Dictionary<string, LoadCase> myLoadCases = new Dictionary<string, LoadCase>();
        public IDictionary<string, Material> dictMaterial = new Dictionary<string, Material>();
        public IDictionary<string, CrossSectionParameter> dictCrossSectionParameter = new Dictionary<string, CrossSectionParameter>();
        private IDictionary<long, string> dictNotRecognizedCSS = new Dictionary<long, string>();


        /// <summary>
        /// Starts empty and is replaced by the path STAAD reports in CreateIDEAOpenModel.
        /// </summary>
        private string fileName = string.Empty;

        /// <summary>
        /// Both openStructModel and the OpenModel state play no part here: the id comes only from
        /// MapId on the material table of myConversionTable.
        /// </summary>
        private int GetNewmatId(OpenModel openStructModel, string matName)
        {
            return myConversionTable.TableMaterials.MapId(matName);
        }

        /// <summary>
        /// Handles three cases: the key exists with a list, so the GUID is appended; the key exists
        /// with a null list, so a new list is stored under it first; or the key is absent, so a new
        /// one-element list is added. A GUID already in the list is appended again.
        /// </summary>
        private void AddCssNonconformity(Guid giudNonConf, string item)
        {
            if (this.NonConformity != null)
            {
                IList<Guid> crossSectionNonConf = null;
                if (this.NonConformity.TryGetValue(item, out crossSectionNonConf))
                {
                    if (crossSectionNonConf == null)
                    {
                        crossSectionNonConf = new List<Guid>();
                        this.NonConformity[item] = crossSectionNonConf;
                    }

                    crossSectionNonConf.Add(giudNonConf);
                    return;
                }

                crossSectionNonConf = new List<Guid>();
                crossSectionNonConf.Add(giudNonConf);
                this.NonConformity.Add(item, crossSectionNonConf);
            }
        }
        #endregion

        #region Construstors
        /// <summary>
        /// Create an instance of STAADPro to IOM
        /// </summary>
        /// <param name="staadPro"></param>
        public StaadProToIOM(object staadPro)
        {
            this.staadPro = staadPro;
            // Reads the units once per instance. The same empty-string argument object is passed
            // to both input-unit queries.
            this.baseUnits = (int)this.staadPro.GetBaseUnit();
            object unitForceArg = string.Empty;
            this.inputUnitForForce = (int)this.staadPro.GetInputUnitForForce(unitForceArg);
            this.inputUnitForLength = (int)this.staadPro.GetInputUnitForLength(unitForceArg);
        }

        /// <summary>
        /// FileMode.Create overwrites any existing table in staticaDir. The XML is written indented
        /// in UTF-16 (Encoding.Unicode).
        /// </summary>
        public static void SaveConversiontTables(string staticaDir, ConversionTable myConversionTable)
        {
            string XMLLocation = System.IO.Path.Combine(staticaDir, "STAAD_ConversionTable.xml");
            XmlSerializer ser = new XmlSerializer(typeof(ConversionTable));

            XmlTextWriter writer = new XmlTextWriter(new FileStream(XMLLocation, System.IO.FileMode.Create), Encoding.Unicode);
            writer.Formatting = Formatting.Indented;
            ser.Serialize(writer, myConversionTable);
            writer.Close();
        }

        /// <summary>
        /// Returns the table read from the folder's XML file when one exists. Exceptions from
        /// opening or deserializing are not caught here and reach the caller.
        /// </summary>
        public static ConversionTable GetConversionTable(string sourceProjectPathInp)
        {
            ConversionTable ct = null;
            string destinationFolderPath = sourceProjectPathInp;
            string XMLLocation = System.IO.Path.Combine(destinationFolderPath, "STAAD_ConversionTable.xml");
            if (File.Exists(XMLLocation))
            {
                XmlSerializer ser = new XmlSerializer(typeof(ConversionTable));
                using (FileStream fileStream = new FileStream(XMLLocation, System.IO.FileMode.Open))
                using (XmlReader reader = XmlReader.Create(fileStream))
                {
                    ct = ser.Deserialize(reader) as ConversionTable;
                    // The stream and reader are closed on leaving this block, also when deserialize
                    // throws.
                    fileStream.Close();
                }
            }

            // ct is still null when the file is missing or when the deserialized object is not a
            // ConversionTable, because the "as" cast gives null. A fresh initialized table is used
            // instead.
            if (ct == null)
            {
                ct = new ConversionTable();
                ct.Init();
            }
            return ct;
        }
        #endregion

        #region Public Methods

        public void CreateIDEAOpenModel(IIOMSettings structuralSettings, ref OpenModel openStructModel, ref OpenMessages openMessages)
        {
            // Kept in a field so that later conversion steps can read the same settings.
            this.structuralSettings = structuralSettings;

            // origin settings
            openStructModel.OriginSettings = new OriginSettings()
            {
                CountryCode = structuralSettings.CountryCode,
                CrossSectionConversionTable = CrossSectionConversionTable.IDEATechnical
            };

            this.myPoint3D.Clear();
            this.dictNotRecognizedCSS.Clear();

            // Created once, on the first run, and reused by later runs on the same instance.
            if (this.mprl == null)
            {
                this.mprl = new SyneLin.MprlManager.MprlManager();
            }

            // fileName is boxed as an object so that STAAD can write the path back through the ref
            // argument. If the returned value is not a string, the "as" cast leaves fileName null
            // before getDataFromSTDFile is called.
            object stdFileName = fileName;
            staadPro.GetSTAADFile(ref stdFileName, true);
            fileName = stdFileName as string;
            this.getDataFromSTDFile(this.fileName);

        }

        /// <summary>
        /// For "Frame 1..std", GetFileNameWithoutExtension gives "Frame 1.", and TrimEnd removes
        /// trailing commas, dots and spaces, leaving "Frame 1". That name is prefixed with
        /// PrideZaDir and combined with the file's directory.
        /// </summary>
        public static string GetIDAEStaticaDir(string fileName)
        {
            string directory = System.IO.Path.GetDirectoryName(fileName);
            char[] charsToTrim = { ',', '.', ' ' };
            string modelName = System.IO.Path.GetFileNameWithoutExtension(fileName).TrimEnd(charsToTrim);
            string idea = System.IO.Path.Combine(directory, DefaultFileNames.PrideZaDir + modelName);
            // !!! IF CHANGE STAADPRO MODEL we must change all these folders
            if (!System.IO.Directory.Exists(idea))
            {
                System.IO.Directory.CreateDirectory(idea);
                // The connection subfolder is created only together with a new model folder. If
                // the model folder already exists without the subfolder, it is left as it is.
                if (!System.IO.Directory.Exists(System.IO.Path.Combine(idea, DefaultFileNames.ConnectionDir)))
                {
                    System.IO.Directory.CreateDirectory(System.IO.Path.Combine(idea, DefaultFileNames.ConnectionDir));
                }
            }
            return idea;
        }



        public ConnectionPoint AddConnectionToOpenModel(OpenModel openStructModel, OpenMessages openMessages,
            System.Collections.Generic.List<int> selNodes, System.Collections.Generic.List<int> selBeams, List<BIMItemId> selitems)
        {
            // Holds the first connection created. It stays null when selNodes is empty.
            ConnectionPoint connRet = null;     // ONLY for opening form editor
            foreach (var nd in selNodes)
            {
                ConnectionPoint connection = new SyneLin.OpenModel.Connection.ConnectionPoint();

                Point3D ndPoint = this.AddNodeToOpenModel(nd, openStructModel);
                selitems?.Add(new BIMItemId() { Id = ndPoint.Id, Type = global::PrideZa.Plugin.BIMItemType.Node });

                connection.Node = new ReferenceElement(ndPoint);  // our Node object instead link
                // The connection id is the STAAD node number, and the connection name is built
                // from the added point's name.
                connection.Id = nd;
                connection.Name = "Con " + ndPoint.Name;

                List<int> conBeams = new List<int>();
                // A selected beam is collected when its start or end node equals nd. A beam with
                // both ends at nd is collected twice, so AddOneBeam runs twice for it, but
                // AddbeamToConnection keeps only one entry.
                for (int i = 0; i < selBeams.Count; i++)
                {
                    int iNodeStart = 0;
                    int iNodeEnd = 0;
                    this.staadPro.Geometry.GetMemberIncidence(selBeams[i], ref iNodeStart, ref iNodeEnd);
                    if (nd == iNodeStart)
                    {
                        conBeams.Add(selBeams[i]);
                    }
                    if (nd == iNodeEnd)
                    {
                        conBeams.Add(selBeams[i]);
                    }
                }

                // Add beams to connections
                for (int i = 0; i < conBeams.Count; i++)
                {
                    var b = AddOneBeam(openStructModel, openMessages, conBeams[i]);
                    this.AddbeamToConnection(openStructModel, openMessages, connection, b);
                }

                openStructModel.AddObject(connection);
                string conFileName = "conn-" + connection.Id.ToString()+ ".ideaCon";
                if(connRet == null)
                {
                    connRet = connection;
                }
            }
            return connRet;
        }
        /// <summary>
        /// Does nothing for a null connection. The member's own Id is used as the ConnectedMember
        /// id, and a member whose Id is already listed is skipped.
        /// </summary>
        protected void AddbeamToConnection(OpenModel openStructModel, OpenMessages openMessages, ConnectionPoint connection, Member1D mb)
        {
            if (connection != null)
            {
                ConnectedMember conMb = new ConnectedMember();
                conMb.MemberId = new ReferenceElement(mb);
                conMb.Id = mb.Id;
                if (connection.ConnectedMembers.Any(c => c.Id == conMb.Id))
                {
                    return;
                }

                connection.ConnectedMembers.Add(conMb);
            }
        }
        /// <summary>
        /// Passes each selected STAAD beam number to AddOneBeam in list order. The returned members
        /// are not kept.
        /// </summary>
        public void AddBeamsToOpenModel(SyneLin.OpenModel.OpenModel openStructModel, SyneLin.OpenModel.Message.OpenMessages openMessages, System.Collections.Generic.List<int> selBeams)
        {
            for (int i = 0; i < selBeams.Count; i++)
            {
                AddOneBeam(openStructModel, openMessages, selBeams[i]);
            }
        }

        public void AddBeams(SyneLin.OpenModel.OpenModel openStructModel, SyneLin.OpenModel.Message.OpenMessages openMessages)
        {

            int memberCount = staadPro.Geometry.GetMemberCount();

            // The array is sized from the member count before GetBeamList fills it by reference.
            // The loop then walks exactly memberCount entries, taking the beam numbers from that
            // array.
            int[] beamArray = new int[memberCount];

            this.staadPro.Geometry.GetBeamList(ref beamArray);

            for (int i = 0; i < memberCount; i++)
            {
                AddOneBeam(openStructModel, openMessages, beamArray[i]);
            }


        }
        #endregion Public Methods
    }
}
