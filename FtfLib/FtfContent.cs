using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace FtfLib
{
  /// <summary>
  /// Writes and reads the FTF layout on a stream: "FTF", the global tags, then the elements, each
  /// its tags, the content length and the content. Tags are a count, then label and text each.
  /// </summary>
  public class FtfContent
  {
    static readonly byte[] magic = Encoding.ASCII.GetBytes("FTF");

    Dictionary<FtfTag, string> globalTags = new Dictionary<FtfTag, string>();
    FtfElement currentElement = new FtfElement();

    //---------------------------------
    public void setGlobalTag(FtfTag label, string content)
    {
      globalTags[label] = content;
    }

    //---------------------------------
    /// <summary>
    /// The global tag's text, or null if the header has none.
    /// </summary>
    public string getGlobalTag(FtfTag label)
    {
      return globalTags.GetValueOrDefault(label);
    }

    //---------------------------------
    public void writeHeader(Stream stream)
    {
      BinaryWriter writer = new BinaryWriter(stream, Encoding.UTF8, true);
      writer.Write(magic);
      writeTags(writer, globalTags);
    }

    //---------------------------------
    public bool writeElement(Stream stream, FtfElement ftfElement)
    {
      BinaryWriter writer = new BinaryWriter(stream, Encoding.UTF8, true);
      writeTags(writer, ftfElement.tags);
      writer.Write(ftfElement.content.Length);
      writer.Write(ftfElement.content);
      return true;
    }

    //---------------------------------
    /// <summary>
    /// Reads the global tags. False if the stream does not start as an FTF file.
    /// </summary>
    public bool readHeader(Stream stream)
    {
      BinaryReader reader = new BinaryReader(stream, Encoding.UTF8, true);
      if (reader.ReadBytes(magic.Length).SequenceEqual(magic) == false)
      {
        return false;
      }
      globalTags = readTags(reader);
      return true;
    }

    //---------------------------------
    /// <summary>
    /// Reads the next element; its content is skipped unless readContent is true.
    /// </summary>
    public void readElement(Stream stream, bool readContent)
    {
      BinaryReader reader = new BinaryReader(stream, Encoding.UTF8, true);
      currentElement = new FtfElement();
      currentElement.tags = readTags(reader);
      int length = reader.ReadInt32();
      if (readContent == true)
      {
        currentElement.content = reader.ReadBytes(length);
      }
      else
      {
        stream.Seek(length, SeekOrigin.Current);
      }
    }

    //---------------------------------
    public byte[] getCurrentElementContent()
    {
      return currentElement.content;
    }

    //---------------------------------
    static void writeTags(BinaryWriter writer, Dictionary<FtfTag, string> tags)
    {
      writer.Write(tags.Count);
      foreach (KeyValuePair<FtfTag, string> tag in tags)
      {
        writer.Write((int)tag.Key);
        writer.Write(tag.Value);
      }
    }

    //---------------------------------
    static Dictionary<FtfTag, string> readTags(BinaryReader reader)
    {
      Dictionary<FtfTag, string> tags = new Dictionary<FtfTag, string>();
      for (int n = reader.ReadInt32(); n > 0; n--)
      {
        tags[(FtfTag)reader.ReadInt32()] = reader.ReadString();
      }
      return tags;
    }
  }
}
