namespace FtfLib
{
  /// <summary>
  /// create starts a new file; append adds elements to an existing unhashed one, or creates it.
  /// </summary>
  public enum FtfFileMode
  {
    create,
    append
  }
}
