namespace FtfLib
{
  /// <summary>
  /// Labels of the tags that a file's header and each element carry.
  /// </summary>
  public enum FtfTag
  {
    applicationLabel,
    elementLabel,
    // Names the hash algorithm of a hashed file
    hashLabel
  }
}
