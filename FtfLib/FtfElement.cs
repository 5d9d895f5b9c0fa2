using System.Collections.Generic;

namespace FtfLib
{
  /// <summary>
  /// One element of a file: its tags and its content bytes.
  /// </summary>
  public class FtfElement
  {
    public byte[] content;
    public Dictionary<FtfTag, string> tags = new Dictionary<FtfTag, string>();
  }
}
