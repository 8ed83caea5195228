namespace PrideZa.ViewModels
{
    /// <summary>
    /// Modules of PrideZa
    /// </summary>
    internal enum Module
    {
        /// <summary>
        /// PrideZa Detail module
        /// </summary>
        Detail = 0,
        /// <summary>
        /// PrideZa Connection module
        /// </summary>
        Connection = 1,
        /// <summary>
        /// PrideZa Member module
        /// </summary>
        Member = 2,
        /// <summary>
        /// PrideZa RCS module
        /// </summary>
        Rcs = 3,
        /// <summary>
        /// PrideZa GCSS module
        /// </summary>
        Gcss = 4,
        /// <summary>
        /// PrideZa Beam module
        /// </summary>
        Beam = 5,
        /// <summary>
        /// PrideZa Column module
        /// </summary>
        Column = 6,
        /// <summary>
        /// PrideZa Frame module
        /// </summary>
        Frame = 7,
        /// <summary>
        /// PrideZa Slab module
        /// </summary>
        Slab = 8,
        /// <summary>
        /// PrideZa Corbel module
        /// </summary>
        Corbel = 9,
        /// <summary>
        /// PrideZa BIM module
        /// </summary>
        Bim = 10,
        /// <summary>
        /// ConnectionCheckbot module
        /// </summary>
        Checkbot = 11,
        /// <summary>
        /// PrideZa import Axis to PrideZa
        /// </summary>
        ImportAxis = 12,
        /// <summary>
        /// PrideZa import Midas CIVIL to PrideZa
        /// </summary>
        ImportMidasCivil = 13,
        /// <summary>
        /// PrideZa import Midas GEN to PrideZa
        /// </summary>
        ImportMidasGen = 14,
        /// <summary>
        /// PrideZa import RFEM to PrideZa
        /// </summary>
        ImportRFEM = 15,
        /// <summary>
        /// PrideZa import Nexis to PrideZa
        /// </summary>
        ImportNexis = 16,
        /// <summary>
        /// PrideZa import SEN to PrideZa
        /// </summary>
        ImportSEN = 17,
        /// <summary>
        /// PrideZa common import to PrideZa
        /// </summary>
        ImportCommon = 18,
        /// <summary>
        /// PrideZa import Robot to PrideZa
        /// </summary>
        ImportRobot = 19,
        /// <summary>
        /// PrideZa import SAP2000 to PrideZa
        /// </summary>
        ImportSAP2000 = 20,
        /// <summary>
        /// PrideZa links install
        /// </summary>
        InstallLink = 21,
    }
}
