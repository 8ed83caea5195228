using System;
using System.IO;
using System.Threading.Tasks;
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

        // An importer that ends without ever connecting to the pipe (a bad argument, a missing file)
        // gives a failed import; the call does not wait for the connection for ever.
        [Fact]
        public void ImporterThatExitsWithoutConnectingFails()
        {
            string root = Path.Combine(Path.GetTempPath(), "import-tools-" + Guid.NewGuid().ToString("N"));
            string workDir = Path.Combine(root, "work");
            Directory.CreateDirectory(workDir);
            try
            {
                var run = Task.Run(() => ImportTools.RunImporter(Path.Combine(root, "model.xml"), workDir, "/bin/true"));

                Assert.True(run.Wait(TimeSpan.FromSeconds(30)));
                Assert.Equal(ImportStatus.Failed, run.Result.Status);
            }
            finally
            {
                Directory.Delete(root, true);
            }
        }
    }
}
