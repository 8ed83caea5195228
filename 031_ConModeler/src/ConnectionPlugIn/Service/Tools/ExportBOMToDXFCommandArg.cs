/*
 * Carries the inputs of ExportBOMToDXFCommand. The constructor sets only the selection, the file
 * name and the editor. Data, used to activate each connection, and Setup, used for plate
 * dimensions and the DXF document, must be assigned before the command executes.
 */
using System;
using System.Collections.Generic;

using ConModeler.ConnectionPlugIn;
using ConModeler.Data;

using Environment = ConModeler.ConnectionPlugIn.Environment;

namespace ConModeler.ConnectionPlugIn.Service.Tools
{
    internal class ExportBOMToDXFCommandArg
    {
        public ExportBOMToDXFCommandArg(IList<Guid> selection, string fileName, ConnectionEditor editor)
        {
            SelectedConnections = selection;
            FileName = fileName;
            Editor = editor;
        }

        public ConnectionEditor Editor { get; set; }

        public ConDataContract Data { get; set; }

        public IList<Guid> SelectedConnections { get; private set; }

        public bool DrawSiloueteOfConnectedPlates { get; set; }

        public string FileName { get; set; }

        public SyneLin.LibraryDxf.DxfOutputSetupData Setup { get; set; }
    }
}
