using System;
using System.IO;
using GALVENO.Imports;
using PrideZa.BimApi.ModelIntegration;
using Xunit;

namespace Tests
{
    /// <summary>
    /// 085's ImportTools.RunImporter, which starts the importer program beside the suite and reads its
    /// result from a pipe.
    /// </summary>
    public class ImportToolsTests
    {
        [Fact]
        public void MissingImporterFailsAndRemovesTheOptionsFile()
        {
            string root = Path.Combine(Path.GetTempPath(), "import-tools-" + Guid.NewGuid().ToString("N"));
            string workDir = Path.Combine(root, "work");
            Directory.CreateDirectory(workDir);
            try
            {
                IImportResult result = ImportTools.RunImporter(Path.Combine(root, "model.xml"), workDir,
                    "NoSuchImporter.exe", structModelImportSetup: new ImportToIDSetup());

                Assert.Equal(ImportStatus.Failed, result.Status);
                Assert.Empty(Directory.GetFiles(root, "*.xml"));
            }
            finally
            {
                Directory.Delete(root, true);
            }
        }
    }
}
