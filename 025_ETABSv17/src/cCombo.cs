/*
 * COM interface for load combinations addressed by Name: create, delete and list them, and read or
 * edit the cases each one contains with their SF scale factors.
 */
using System.Runtime.InteropServices;

namespace ETABSv17 {
[Guid("a0b559ad-9983-4bd9-a3bb-adb59cc686a2")]
    public interface cCombo {
        [DispId(1)]
        int Add(string Name, int ComboType);
        [DispId(2)]
        int AddDesignDefaultCombos(bool DesignSteel, bool DesignConcrete, bool DesignAluminum, bool DesignColdFormed);
        [DispId(6)]
        int Delete(string Name);
        [DispId(7)]
        int DeleteCase(string Name, eCNameType CNameType, string CName);
        [DispId(8)]
        int GetCaseList(string Name, ref int NumberItems, ref eCNameType[] CNameType, ref string[] CName, ref double[] SF);
        [DispId(10)]
        int GetNameList(ref int NumberNames, ref string[] MyName);
        /// <summary>
        /// CNameType goes by ref here, though DeleteCase takes it by value, so callers must pass an
        /// eCNameType variable.
        /// </summary>
        [DispId(13)]
        int SetCaseList(string Name, ref eCNameType CNameType, string CName, double SF);
        [DispId(16)]
        int GetTypeOAPI(string name, ref int ComboType);
        [DispId(12)]
        int GetTypeCombo(string Name, ref int ComboType);
    }
}
