/*
 * Exports and imports tables of prestressing steel grades as XML. The two Create methods ask the
 * EN or SIA material factory for indices 0 through 102 and collect each non-null result. Once the
 * user picks a file in a save dialog, they serialize the list with XmlSerializer.
 * LoadMaterialTable reads such a file back, taking the EN or SIA path from the model's design
 * code. It adds each steel whose name is not already in the model's prestress-steel container.
 * Each code uses the same list type on export and import, so a file written by one Create method
 * deserializes in the matching Load method.
 */
using CI.DataModel;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using GALVENO.StructModel;
using Microsoft.Win32;
using GALVENO.StructModel.Libraries.Material.SIA;
using GALVENO.StructModel.Libraries.Material.ECEN;
using GALVENO.StructModel.Libraries.Material;
using System.Xml.Serialization;

namespace GALVENO.Prestress.TendonDesignerProject.Tools
{

    /// <summary>
    /// Stateless: every method builds its own factory and list, so the methods can be called in any
    /// order.
    /// </summary>
    public static class MaterialTableFactory
    {

        /// <summary>
        /// Creates the material table ec2.
        /// </summary>
        public static void CreateMaterialTableEc2()
        {
            List<MatPrestressSteelECEN> list = new List<MatPrestressSteelECEN>();
            // Both constructor arguments are null here, unlike the import path, which passes the
            // model's storage; this method only creates items and collects them in the local list.
            var factory = new MaterialFactoryECEN(null, null);
            int i = 0;
            IMaterial item = null;
            // The loop runs 103 times, for indices 0 to 102, and a null result is skipped, so gaps
            // in the index range leave no entries in the list.
            do
            {
                item = factory.CreateMatPrestressSteel(i);
                if (item != null)
                {
                    list.Add(item as MatPrestressSteelECEN);
                }
                i++;
            }
            while (i < 103);

            // The dialog opens only after all materials are built. ShowDialog returns bool?, so
            // the != true test treats both null and false as cancel, and then nothing is written.
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.Filter = @"XML Files (.xml)|*.xml";
            dialog.FilterIndex = 1;
            if (dialog.ShowDialog() != true)
                return;

            XmlSerializer xmlSerializer = new XmlSerializer(typeof(List<MatPrestressSteelECEN>));
            // StreamWriter on a path creates the file or overwrites it, and Close flushes the
            // buffered XML and releases the file.
            TextWriter writer = new StreamWriter(dialog.FileName);
            xmlSerializer.Serialize(writer, list);
            writer.Close();

        }


        /// <summary>
        /// Creates the material table sia.
        /// </summary>
        public static void CreateMaterialTableSIA()
        {
            // Same export as the EN version, using the SIA factory and type; XmlSerializer names
            // the root after the element type, so EN and SIA files have different roots and each
            // loads only through its own path.
            List<MatPrestressSteelSIA> list = new List<MatPrestressSteelSIA>();
            var factory = new MaterialFactorySIA(null, null);
            int i = 0;
            IMaterial item = null;
            do
            {
                item = factory.CreateMatPrestressSteel(i);
                if (item != null)
                {
                    list.Add(item as MatPrestressSteelSIA);
                }
                i++;
            }
            while (i < 103);

            SaveFileDialog dialog = new SaveFileDialog();
            dialog.Filter = @"XML Files (.xml)|*.xml";
            dialog.FilterIndex = 1;
            if (dialog.ShowDialog() != true)
                return;

            XmlSerializer xmlSerializer = new XmlSerializer(typeof(List<MatPrestressSteelSIA>));
            TextWriter writer = new StreamWriter(dialog.FileName);
            xmlSerializer.Serialize(writer, list);
            writer.Close();

        }

        /// <summary>
        /// Loads the material table.
        /// </summary>
        /// <param name="xmlFileName">Name of the XML file.</param>
        /// <param name="structModel">The structural model.</param>
        public static void LoadMaterialTable(string xmlFileName, IStructuralModel structModel)
        {
            // A null model ends the call at once, and no file is opened.
            if (structModel == null)
                return;

            var storage = structModel.ContainerStorage;
            var code = structModel.DesignCode;

            // Design codes other than EN and SIA match no case, so the file is not read at all.
            switch (code)
            {
                case CountryCode.EN:
                    LoadMaterialTableEc2(xmlFileName, storage);
                    break;
                case CountryCode.SIA:
                    LoadMaterialTableSIA(xmlFileName, storage);
                    break;
            }
        }

        /// <summary>
        /// Loads the material table ec2.
        /// </summary>
        /// <param name="xmlFileName">Name of the XML file.</param>
        /// <param name="storage">The storage.</param>
        private static void LoadMaterialTableEc2(string xmlFileName, IContainerStorage storage)
        {
            List<MatPrestressSteelECEN> list = new List<MatPrestressSteelECEN>();
            // Opened read-only with shared read access, so other readers may keep the file open;
            // FileMode.Open throws FileNotFoundException to the caller if the file is missing.
            using (FileStream f = new FileStream(xmlFileName, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                XmlSerializer ds = new XmlSerializer(typeof(List<MatPrestressSteelECEN>));
                list = (List<MatPrestressSteelECEN>)ds.Deserialize(f);
            }

            var factory = new MaterialFactoryECEN(storage, null);
            var container = storage.GetContainer<IMatPrestressSteel>();
            foreach (var item in list)
            {
                // The name match is exact and case-sensitive, and a steel whose name already
                // exists is skipped, not overwritten. Example: the file holds A and B and the
                // model holds B, so only A is added.
                if (container.GetElements().Values.FirstOrDefault(mat => mat.Name == item.Name) == null)
                {
                    // Id and OrderInCode are overwritten before the item is added, so the values
                    // read from the file do not carry into the model.
                    item.Id = -1;
                    item.OrderInCode = -2;
                    factory.AddMatPrestressSteel(item);
                }
            }
        }


        /// <summary>
        /// Loads the material table sia.
        /// </summary>
        /// <param name="xmlFileName">Name of the XML file.</param>
        /// <param name="storage">The storage.</param>
        private static void LoadMaterialTableSIA(string xmlFileName, IContainerStorage storage)
        {
            List<MatPrestressSteelSIA> list = new List<MatPrestressSteelSIA>();
            using (FileStream f = new FileStream(xmlFileName, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                XmlSerializer ds = new XmlSerializer(typeof(List<MatPrestressSteelSIA>));
                list = (List<MatPrestressSteelSIA>)ds.Deserialize(f);
            }

            // Same import as the EN version, with the SIA factory and type.
            var factory = new MaterialFactorySIA(storage, null);
            var container = storage.GetContainer<IMatPrestressSteel>();
            foreach (var item in list)
            {
                // The container is typed as IMatPrestressSteel, so the existing names compared
                // here are those of every prestress steel in the container, whichever code created
                // them.
                if (container.GetElements().Values.FirstOrDefault(mat => mat.Name == item.Name) == null)
                {
                    item.Id = -1;
                    item.OrderInCode = -2;
                    factory.AddMatPrestressSteel(item);
                }
            }
        }
   
    }
}
