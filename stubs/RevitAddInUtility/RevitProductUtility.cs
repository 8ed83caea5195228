// Stand-in for Revit's product list: each installed Revit, as the uninstall registry names it
// ("Autodesk Revit <year>"), with the folder where add-in manifests for all users go.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Microsoft.Win32;

namespace Autodesk.RevitAddIns
{
    public class RevitProduct
    {
        internal RevitProduct(string year)
        {
            Version = "Revit" + year;
            AllUsersAddInFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Autodesk", "Revit", "Addins", year);
        }

        /// <summary>"Revit" and the year, e.g. Revit2021.</summary>
        public string Version { get; }
        public string AllUsersAddInFolder { get; }
    }

    public static class RevitProductUtility
    {
        private const string UninstallKey = "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Uninstall";

        public static List<RevitProduct> GetAllInstalledRevitProducts()
        {
            var products = new List<RevitProduct>();
            using (RegistryKey uninstall = Registry.LocalMachine.OpenSubKey(UninstallKey, false))
            {
                if (uninstall == null)
                    return products;
                foreach (string name in uninstall.GetSubKeyNames())
                    using (RegistryKey entry = uninstall.OpenSubKey(name, false))
                    {
                        Match m = Regex.Match((string)entry?.GetValue("DisplayName", "") ?? "", "^Autodesk Revit (\\d{4})$");
                        if (m.Success)
                            products.Add(new RevitProduct(m.Groups[1].Value));
                    }
            }
            return products;
        }
    }
}
