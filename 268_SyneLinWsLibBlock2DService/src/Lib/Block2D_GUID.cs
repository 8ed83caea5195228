using System;
using System.Security.Cryptography;
using System.Text;

namespace SyneLin.WsLibBlock2DService.Lib
{
    /// <summary>
    /// The 2D block library's ids of the blocks that the frame modeler inserts. The library's own
    /// ids are in no file: each block's id is made from its name, so that the client and the
    /// library name a block alike.
    /// </summary>
    public static class Block2D_GUID
    {
        public static readonly Guid FrameRoof = FromName(nameof(FrameRoof));

        public static readonly Guid FrameGrid = FromName(nameof(FrameGrid));

        private static Guid FromName(string name)
        {
            using (var md5 = MD5.Create())
                return new Guid(md5.ComputeHash(Encoding.UTF8.GetBytes("Block2D." + name)));
        }
    }
}
