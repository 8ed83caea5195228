/*
 * Declares a COM interface over named combinations. Its members add, rename, delete and count
 * combinations, list their names, edit the cases they hold with scale factors, and read or set a
 * type, design type and note. Members are declared out of DispId order, with 16 and 17 placed
 * among 1 to 15. For late-bound callers the DispId values, not the positions, identify each
 * member, so a new member needs an unused ID.
 */
namespace SAP2000v18
{
    [System.Runtime.InteropServices.GuidAttribute("4682c741-c21c-44f7-ad12-06de38d432c7")]
    public interface cCombo
    {
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        int Add(string Name, int ComboType);
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        int AddDesignDefaultCombos(bool DesignSteel, bool DesignConcrete, bool DesignAluminum, bool DesignColdFormed);
        [System.Runtime.InteropServices.DispIdAttribute(6)]
        int Delete(string Name);
        [System.Runtime.InteropServices.DispIdAttribute(7)]
        int DeleteCase(string Name, eCNameType CNameType, string CName);
        [System.Runtime.InteropServices.DispIdAttribute(8)]
        int GetCaseList(string Name, ref int NumberItems, ref eCNameType[] CNameType, ref string[] CName, ref double[] SF);
        [System.Runtime.InteropServices.DispIdAttribute(10)]
        int GetNameList(ref int NumberNames, ref string[] MyName);
        /// <summary>
        /// Unlike GetCaseList, which returns parallel arrays with a count, SetCaseList takes one
        /// case name and scale factor per call, and passes CNameType by ref where DeleteCase takes
        /// it by value.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(13)]
        int SetCaseList(string Name, ref eCNameType CNameType, string CName, double SF);
        [System.Runtime.InteropServices.DispIdAttribute(16)]
        int GetTypeOAPI(string name, ref int ComboType);
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        int ChangeName(string Name, string NewName);
        /// <summary>
        /// Count takes no name and returns its number directly, unlike CountCase, which hands its
        /// count back through a ref parameter.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        int Count();
        [System.Runtime.InteropServices.DispIdAttribute(5)]
        int CountCase(string Name, ref int Count);
        [System.Runtime.InteropServices.DispIdAttribute(9)]
        int GetDesignType(string Name, ref int ComboDesignType);
        [System.Runtime.InteropServices.DispIdAttribute(11)]
        int GetNote(string Name, ref string Note);
        [System.Runtime.InteropServices.DispIdAttribute(14)]
        int SetNote(string Name, string Note);
        [System.Runtime.InteropServices.DispIdAttribute(15)]
        int SetType(string Name, int ComboType);
        [System.Runtime.InteropServices.DispIdAttribute(17)]
        int SetTypeOAPI(string Name, int ComboType);
    }
}
