using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace FtfLib
{
  /// <summary>
  /// Frames of an image, stored one element a frame: width, height and channel count (ints), then the
  /// pixels in the frame's file format.
  /// </summary>
  public class FtfImage
  {
    const int headerSize = 12;

    public List<FtfImageData> imageDatas = new List<FtfImageData>();

    //---------------------------------
    public void clear()
    {
      imageDatas.Clear();
    }

    //---------------------------------
    public bool writeImage(string filename)
    {
      FtfFileWriter ftfWriter = new FtfFileWriter();
      ftfWriter.setGlobalTag(FtfTag.applicationLabel, "FtfImage");
      bool ret = ftfWriter.open(filename, FtfFileMode.create);
      foreach (FtfImageData imageData in imageDatas)
      {
        MemoryStream ms = new MemoryStream();
        BinaryWriter writer = new BinaryWriter(ms);
        writer.Write(imageData.width);
        writer.Write(imageData.height);
        writer.Write(imageData.fileFormat.channels.Length);
        writer.Write(imageData.getData(imageData.fileFormat));
        ret &= ftfWriter.writeElement(ms.ToArray());
      }
      ret &= ftfWriter.close();
      return ret;
    }

    //---------------------------------
    /// <summary>
    /// Replaces the frames with the file's. False, with the frames kept, for a missing file or one
    /// whose elements are not frames.
    /// </summary>
    public bool readImage(string filename)
    {
      FtfFileReader ftfReader = new FtfFileReader();
      List<FtfImageData> frames = new List<FtfImageData>();
      bool ret = ftfReader.open(filename);
      byte[] content;
      while (ret == true && (content = ftfReader.readElement()) != null)
      {
        FtfImageData imageData = new FtfImageData();
        ret = content.Length >= headerSize;
        if (ret == true)
        {
          imageData.width = BitConverter.ToInt32(content, 0);
          imageData.height = BitConverter.ToInt32(content, 4);
          imageData.fileFormat.setColor(BitConverter.ToInt32(content, 8) == 4);
          ChannelFormat format = imageData.fileFormat;
          ret = content.Length == headerSize + (long)imageData.width * imageData.height * format.channels.Length * format.bytesPerChannel;
        }
        if (ret == true)
        {
          imageData.setData(imageData.fileFormat, content, headerSize);
          frames.Add(imageData);
        }
      }
      ftfReader.close();
      if (ret == true)
      {
        imageDatas = frames;
      }
      return ret;
    }

    //---------------------------------
    /// <summary>
    /// The frame as a bitmap in a screen format (see ChannelFormat.setColorScreen).
    /// </summary>
    public BitmapSource getBitmapSource(ChannelFormat channelFormat, int frame)
    {
      FtfImageData imageData = imageDatas[frame];
      PixelFormat pixelFormat = channelFormat.channels.Length == 4 ? PixelFormats.Bgra32 : PixelFormats.Bgr24;
      int stride = imageData.width * channelFormat.channels.Length * channelFormat.bytesPerChannel;
      return BitmapSource.Create(imageData.width, imageData.height, 96, 96, pixelFormat, null,
        imageData.getData(channelFormat), stride);
    }
  }
}
