namespace FtfLib
{
  /// <summary>
  /// The layout of a pixel's channels: their order ("RGBA" is red, green, blue, alpha) and the bytes
  /// of each, least significant first.
  /// </summary>
  public class ChannelFormat
  {
    public string channels = "RGB";
    public int bytesPerChannel = 2;

    //---------------------------------
    /// <summary>
    /// The file's layout: red, green, blue, and alpha if asked, 16 bits a channel.
    /// </summary>
    public void setColor(bool alpha)
    {
      channels = alpha ? "RGBA" : "RGB";
      bytesPerChannel = 2;
    }

    //---------------------------------
    /// <summary>
    /// The screen's layout: WPF's Bgra32, or Bgr24 without alpha.
    /// </summary>
    public void setColorScreen(bool alpha)
    {
      channels = alpha ? "BGRA" : "BGR";
      bytesPerChannel = 1;
    }
  }
}
