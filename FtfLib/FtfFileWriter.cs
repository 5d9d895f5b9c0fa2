using System.IO;
using System.Security.Cryptography;

namespace FtfLib
{
  /// <summary>
  /// Writes an FTF file element by element. A hashed file ends, when closed, with the hash of every
  /// byte before it.
  /// </summary>
  public class FtfFileWriter
  {
    FtfContent ftfContent = new FtfContent();
    FtfElement ftfElement = new FtfElement();
    FileStream fs;
    HashAlgorithm hashAlgorithm;

    //---------------------------------
    public void setGlobalTag(FtfTag label, string content)
    {
      ftfContent.setGlobalTag(label, content);
    }

    //---------------------------------
    /// <summary>
    /// Append to a hashed or non-FTF file fails and leaves it unchanged; to a missing file it creates.
    /// </summary>
    public bool open(string filename, FtfFileMode mode)
    {
      if (mode == FtfFileMode.append && File.Exists(filename))
      {
        fs = new FileStream(filename, FileMode.Open);
        if (ftfContent.readHeader(fs) && ftfContent.getGlobalTag(FtfTag.hashLabel) == null)
        {
          fs.Seek(0, SeekOrigin.End);
          return true;
        }
        close();
        return false;
      }
      fs = File.Create(filename);
      ftfContent.writeHeader(fs);
      return true;
    }

    //---------------------------------
    /// <summary>
    /// Creates a file that close ends with the hash; the header names the algorithm.
    /// </summary>
    public bool open(string filename, HashAlgorithm hashAlgorithm)
    {
      this.hashAlgorithm = hashAlgorithm;
      ftfContent.setGlobalTag(FtfTag.hashLabel, hashAlgorithm.GetType().FullName);
      return open(filename, FtfFileMode.create);
    }

    //---------------------------------
    /// <summary>
    /// Sets a tag of the next element written.
    /// </summary>
    public void setElementTag(FtfTag label, string content)
    {
      ftfElement.tags[label] = content;
    }

    //---------------------------------
    public bool writeElement(byte[] content)
    {
      if (fs == null)
      {
        return false;
      }
      ftfElement.content = content;
      bool ret = ftfContent.writeElement(fs, ftfElement);
      ftfElement = new FtfElement();
      return ret;
    }

    //---------------------------------
    public bool close()
    {
      if (fs == null)
      {
        return false;
      }
      if (hashAlgorithm != null)
      {
        fs.Position = 0;
        fs.Write(hashAlgorithm.ComputeHash(fs));
      }
      fs.Close();
      fs = null;
      return true;
    }
  }
}
