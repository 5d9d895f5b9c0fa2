using System.IO;
using System.Linq;
using System.Security.Cryptography;

namespace FtfLib
{
  /// <summary>
  /// Reads an FTF file element by element, and checks its hash if it has one.
  /// </summary>
  public class FtfFileReader
  {
    FtfContent ftfContent = new FtfContent();
    FileStream fs;
    HashAlgorithm hashAlgorithm;
    int hashSize;

    //---------------------------------
    public bool open(string filename)
    {
      if (File.Exists(filename) == false)
      {
        return false;
      }
      fs = new FileStream(filename, FileMode.Open, FileAccess.Read);
      if (ftfContent.readHeader(fs) == false)
      {
        close();
        return false;
      }
      string hashName = ftfContent.getGlobalTag(FtfTag.hashLabel);
      if (hashName != null)
      {
        hashAlgorithm = (HashAlgorithm)CryptoConfig.CreateFromName(hashName);
        hashSize = hashAlgorithm.HashSize / 8;
      }
      return true;
    }

    //---------------------------------
    /// <summary>
    /// The next element's content, or null after the last.
    /// </summary>
    public byte[] readElement()
    {
      if (fs == null || fs.Position >= fs.Length - hashSize)
      {
        return null;
      }
      ftfContent.readElement(fs, true);
      return ftfContent.getCurrentElementContent();
    }

    //---------------------------------
    /// <summary>
    /// True for an unhashed file; for a hashed one, whether the stored hash matches the bytes before
    /// it. Moves to the end of the file.
    /// </summary>
    public bool readHash()
    {
      if (fs == null)
      {
        return false;
      }
      if (hashAlgorithm == null)
      {
        return true;
      }
      byte[] data = new byte[fs.Length - hashSize];
      byte[] hash = new byte[hashSize];
      fs.Position = 0;
      fs.ReadExactly(data);
      fs.ReadExactly(hash);
      return hashAlgorithm.ComputeHash(data).SequenceEqual(hash);
    }

    //---------------------------------
    public void close()
    {
      fs?.Close();
      fs = null;
    }
  }
}
