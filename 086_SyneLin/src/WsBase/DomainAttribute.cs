using System;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.IO.Compression;

namespace SyneLin.WsBase
{
  /// <summary>
  /// ClearTemplate takes a shared lock because the decrypt and inflate buffers are static and
  /// reused by every call.
  /// </summary>
  internal class DomainAttribute
  {
    private static readonly Object childReason = new Object();
    private static readonly Int32 userDataInitialized = Int32.MaxValue;
    private static readonly Int32 logID = Int32.MinValue;
    private static readonly MemoryStream previousTimer = null;
    private static readonly MemoryStream rootVariable = null;
    private static readonly Byte lastLock;

    static DomainAttribute()
    {
      previousTimer = new MemoryStream(0);
      rootVariable = new MemoryStream(0);
    }

    /// <summary>
    /// Returns the simple assembly name: the text of FullName before its first comma, or the whole
    /// name if there is no comma.
    /// </summary>
    private static String UncheckFunction(Assembly childReason)
    {
      String name = childReason.FullName;
      Int32 indexOf = name.IndexOf(',');
      if(indexOf >= 0)
      {
        name = name.Substring(0, indexOf);
      }
      return name;
    }

    /// <summary>
    /// Reads the 16 hex digits after "PublicKeyToken=" as 8 bytes in written order. For example,
    /// "0102030405060708" gives 01,02,...,08. A "null" token or any exception gives null.
    /// </summary>
    private static Byte[] InsertBuilder(Assembly childReason)
    {
      try
      {
        String name = childReason.FullName;
        Int32 indexOf = name.IndexOf("PublicKeyToken=");
        if(indexOf < 0)
        {
          indexOf = name.IndexOf("publickeytoken=");
        }
        if(indexOf < 0)
        {
          return null;
        }
        // 15 is the length of "PublicKeyToken=".
        indexOf += 15;
        if(name[indexOf] == 'n' || name[indexOf] == 'N')
        {
          return null;
        }
        String copyPath = name.Substring(indexOf, 16);
        Int64 value = Int64.Parse(copyPath, System.Globalization.NumberStyles.HexNumber);
        Byte[] bytes = BitConverter.GetBytes(value);
        // On a little-endian machine BitConverter puts the low byte first, so reversing restores
        // the order of the hex text.
        Array.Reverse(bytes);
        return bytes;
      }
      catch
      {
      }
      return null;
    }

    internal static Byte[] ClearTemplate(System.IO.Stream childReason)
    {
      lock(DomainAttribute.childReason)
        return DomainAttribute.OrderMenu(97L, (Object)childReason);
    }

    /// <summary>
    /// The first argument is unused. If the locked call throws, OrderMenu is called again directly,
    /// without the lock.
    /// </summary>
    internal static Byte[] FreeDialog(Int64 childReason, System.IO.Stream userDataInitialized)
    {
      try
      {
        return DomainAttribute.ClearTemplate(userDataInitialized);
      }
      catch
      {
        return DomainAttribute.OrderMenu(97L, (Object)userDataInitialized);
      }
    }

    /// <summary>
    /// Expected layout: three ignored bytes, then an inverted flag byte, then, when encrypted, an
    /// 8-byte IV, an 8-byte key and the ciphertext. Flag 2 selects DES and flag 8 selects deflate.
    /// With neither flag set, the remaining bytes are returned as read. The first argument is
    /// unused.
    /// </summary>
    internal static Byte[] OrderMenu(Int64 childReason, Object userDataInitialized)
    {
      Stream mStrm = userDataInitialized as Stream;
      Stream mStrmNored = mStrm;
      MemoryStream mOutStrm = null;
      for(int i = 1; i < 4; i++) mStrm.ReadByte();
      UInt16 mWordResult = (UInt16)mStrm.ReadByte();
      // For example, a stored 0xF5 inverts to 0xFF0A, which sets both flag 2 and flag 8.
      mWordResult = (UInt16)(~(UInt16)mWordResult);
      if((mWordResult & 2) != 0)
      {
        DESCryptoServiceProvider mDes                              = new DESCryptoServiceProvider();
        byte[]                 mDesIV                    = new byte[8];
        mStrm.Read(mDesIV, 0, 8);
        mDes.IV = mDesIV;
        byte[] mDesKey = new byte[8];
        mStrm.Read(mDesKey, 0, 8);
        bool mZeros = true;
        foreach (byte b in mDesKey)
        {
          if(b != 0)
          {
            mZeros = false;
            break;
          }
        }
        // When the stored key is all zeros, the key comes from the executing assembly's public key
        // token instead.
        if(mZeros)
        {
          mDesKey = InsertBuilder(Assembly.GetExecutingAssembly());
        }
        mDes.Key = mDesKey;
        if(previousTimer == null)
        {
          if(DomainAttribute.userDataInitialized == Int32.MaxValue)
          {
            previousTimer.Capacity = (Int32)mStrm.Length;
          }
          else
          {
            previousTimer.Capacity = DomainAttribute.userDataInitialized;
          }
        }
        previousTimer.Position = 0;
        ICryptoTransform mDesDecrypt = mDes.CreateDecryptor();
        int inSize = mDesDecrypt.InputBlockSize;
        int outSize = mDesDecrypt.OutputBlockSize;
        byte[] mDesQuad                = new byte[outSize];
        byte[] mDesQuadRead            = new byte[inSize];
        Int64  mRead                   = mStrm.Position;
        // Whole blocks are transformed while more than one block's worth remains. The last bytes
        // go to TransformFinalBlock, which also removes the padding.
        while(mRead + inSize < mStrm.Length)
        {
          mStrm.Read(mDesQuadRead, 0, inSize);
          int mDesQuadSize = mDesDecrypt.TransformBlock(mDesQuadRead, 0, inSize, mDesQuad, 0);
          previousTimer.Write(mDesQuad, 0, mDesQuadSize);
          mRead += inSize;
        }
        mStrm.Read(mDesQuadRead, 0, (Int32)(mStrm.Length - mRead));
        byte[] mDesFinal = mDesDecrypt.TransformFinalBlock(mDesQuadRead, 0, (Int32)(mStrm.Length - mRead));
        previousTimer.Write(mDesFinal, 0, mDesFinal.Length);
        // When both flags are set, decompression reads the decrypted buffer instead of the source
        // stream.
        mStrmNored = previousTimer;
        mStrmNored.Position = 0;
        mOutStrm = previousTimer;
      }
      if((mWordResult & 8) != 0)
      {
        if(rootVariable == null)
        {
          if(logID == Int32.MinValue)
          {
            rootVariable.Capacity = (Int32)mStrmNored.Length * 2;
          }
          else
          {
            rootVariable.Capacity = logID;
          }
        }
        rootVariable.Position = 0;
                DeflateStream mInfStrm      = new DeflateStream(mStrmNored, CompressionMode.Decompress);
                Int32         mInfRead;
                int           mInfSize      = 1000;
                Byte[]        mInfArray      = new Byte[mInfSize];
        do
        {
          mInfRead = mInfStrm.Read(mInfArray, 0, mInfSize);
          if(mInfRead > 0) rootVariable.Write(mInfArray, 0, mInfRead);
        }
        while(mInfRead >= mInfSize);
        mOutStrm = rootVariable;
      }
      if(mOutStrm != null) return mOutStrm.ToArray();
      // Neither flag was set, so the bytes after the four-byte header are copied out as they are.
      Byte[] mInfEmpty = new Byte[mStrm.Length - mStrm.Position];
      mStrm.Read(mInfEmpty, 0, mInfEmpty.Length);
      return mInfEmpty;
    }
  }
}
