/*
 * Supplies the plugin host with the FEA application name, the path to ValroTra.exe, and a
 * StaadPro_PrideZa built around the STAAD.Pro automation object passed in.
 */
using CI.ServicesCommon;
using PrideZa.Plugin;
using System.IO;
using System.Reflection;

namespace EvlaNex
{
    public class PluginFactory : IBIMPluginFactory
    {
        private readonly dynamic staadPro;
        public PluginFactory(dynamic staadPro)
        {
            this.staadPro = staadPro;
        }   
        
        public string FeaAppName => "STAAD.Pro CONNECT";

        public IApplicationBIM Create()
        {
            return new StaadPro_PrideZa(staadPro);
        } 

        /// <summary>
        /// The path is resolved next to the executing assembly, so ValroTra.exe must sit in the
        /// same directory.
        /// </summary>
        public string PrideZaAppPath => Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "ValroTra.exe");
    }
}
