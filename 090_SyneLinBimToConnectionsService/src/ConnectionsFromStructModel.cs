/*
 * Builds a connection project from the structural model and writes it to a caller's stream: a
 * ConDescriptorProviderSM over the input parameters feeds a ConProjFactory, whose byte array is
 * written whole.
 */
using GALVENO.StructModel.Structure;
using SyneLin.OpenModel.Connection;
using System.IO;
using GALVENO.Services.Common;
using SyneLin.OpenModel;

namespace SyneLin.BimToConnections.Service
{
    public class ConnectionsFromStructModel
    {
        public static void WriteConProj(IServiceInputParam serviceInputParam, System.IO.Stream stream, IdeaConImportSettings ideaConImportSettings, OpenModel.OpenModel openModel = null)
        {
            ConDescriptorProviderSM conDescriptorProvider = new ConDescriptorProviderSM(serviceInputParam);
            ConProjFactory conProjFactory = new ConProjFactory(serviceInputParam, conDescriptorProvider);

            byte[] conProjByteBuffer = conProjFactory.GetConnectionProject(null, ideaConImportSettings, null, openModel);
            // The stream is not flushed, rewound or closed here.
            stream.Write(conProjByteBuffer, 0, conProjByteBuffer.Length);
        }
    }
}
