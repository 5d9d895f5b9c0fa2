using System;
using System.Collections.Generic;

namespace FtfLib
{
  /// <summary>
  /// One frame: its size, the format it is stored in, and its channels as [row, column] values from
  /// 0 to 1.
  /// </summary>
  public class FtfImageData
  {
    public int width;
    public int height;
    public ChannelFormat fileFormat = new ChannelFormat();
    public double[,] rData;
    public double[,] gData;
    public double[,] bData;
    public double[,] aData;

    //---------------------------------
    public void initData()
    {
      rData = new double[height, width];
      gData = new double[height, width];
      bData = new double[height, width];
      aData = new double[height, width];
    }

    //---------------------------------
    /// <summary>
    /// The pixels row by row in the given format, each value scaled to the channel's range.
    /// </summary>
    public byte[] getData(ChannelFormat format)
    {
      double max = Math.Pow(256, format.bytesPerChannel) - 1;
      byte[] data = new byte[width * height * format.channels.Length * format.bytesPerChannel];
      int n = 0;
      foreach ((double[,] channel, int i, int k) in samples(format))
      {
        long value = (long)Math.Round(channel[i, k] * max);
        for (int b = 0; b < format.bytesPerChannel; b++)
        {
          data[n++] = (byte)(value >> (8 * b));
        }
      }
      return data;
    }

    //---------------------------------
    /// <summary>
    /// Fills the channels from data laid out as getData makes it, starting at offset.
    /// </summary>
    public void setData(ChannelFormat format, byte[] data, int offset)
    {
      double max = Math.Pow(256, format.bytesPerChannel) - 1;
      initData();
      foreach ((double[,] channel, int i, int k) in samples(format))
      {
        long value = 0;
        for (int b = 0; b < format.bytesPerChannel; b++)
        {
          value |= (long)data[offset++] << (8 * b);
        }
        channel[i, k] = value / max;
      }
    }

    //---------------------------------
    // Each sample in the order of the format: row, column, then channel
    IEnumerable<(double[,], int, int)> samples(ChannelFormat format)
    {
      for (int i = 0; i < height; i++)
      {
        for (int k = 0; k < width; k++)
        {
          foreach (char c in format.channels)
          {
            yield return (c == 'R' ? rData : c == 'G' ? gData : c == 'B' ? bData : aData, i, k);
          }
        }
      }
    }
  }
}
