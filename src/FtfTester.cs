/*
 * Provides small FtfLib round-trip helpers for the main window. The static methods each open, use
 * and close their own stream or writer, so they can be called in any order. The instance members
 * share state between calls: readFile stores its two elements in content1 and content2, and
 * ftfImage is filled by createImage or readImage before writeImage or getBitmapSource use it.
 */
using System.IO;
using FtfLib;
using System.Security.Cryptography;

namespace FTFTest
{
  class FtfTester
  {
    /// <summary>
    /// Shared by createImage, readImage, writeImage and getBitmapSource; it holds whatever frames
    /// the last create or read left in it.
    /// </summary>
    FtfImage ftfImage = new FtfImage();

    /// <summary>
    /// Set by readFile to the first and second element; left unchanged when the file cannot be
    /// opened.
    /// </summary>
    public byte[] content1;
    public byte[] content2;

    private int imagei;

    //---------------------------------
    public static byte[] readContent(string filename)
    {
      byte[] content = null;
      FtfContent ftfContent = new FtfContent();
      FileStream fs = new FileStream(filename, FileMode.Open);
      ftfContent.readHeader(fs);
      ftfContent.readElement(fs, true);
      content = ftfContent.getCurrentElementContent();
      fs.Close();
      return content;
    }

    //---------------------------------
    public static bool writeContent(string filename, byte[] content)
    {
      bool ret = false;
      FtfContent ftfContent = new FtfContent();
      FtfElement ftfElement = new FtfElement();
      FileStream fs = File.Create(filename);
      ftfContent.setGlobalTag(FtfTag.applicationLabel, "FTFLib");
      ftfContent.writeHeader(fs);
      ftfElement.content = content;
      ret = ftfContent.writeElement(fs, ftfElement);
      fs.Flush();
      fs.Close();
      return ret;
    }

    //--------------------------------
    public bool readFile(string filename)
    {
      FtfFileReader ftfReader = new FtfFileReader();


      if (ftfReader.open(filename) == true)
      {
        content1 = ftfReader.readElement();
        content2 = ftfReader.readElement();
      }

      bool ok = ftfReader.readHash();
      ftfReader.close();
      return ok;
    }

    //--------------------------------
    public static bool writeFile(string filename, byte[] content, int elementi, bool useHash)
    {
      // Later results are combined with &=, so once ret is false it stays false; close runs even
      // after a failed open, e.g. open false and close true still returns false.
      bool ret = false;
      FtfFileWriter ftfWriter = new FtfFileWriter();
      ftfWriter.setGlobalTag(FtfTag.applicationLabel, "FTFFileLib");
      if (useHash == true)
      {
        ret = ftfWriter.open(filename, new SHA512Managed());
      }
      else
      {
        ret = ftfWriter.open(filename, FtfFileMode.create);
      }
      if (ret == true)
      {
        ftfWriter.setElementTag(FtfTag.elementLabel, elementi.ToString());
        ret &= ftfWriter.writeElement(content);
      }
      ret &= ftfWriter.close();
      return ret;
    }

    //--------------------------------
    public static bool appendFile(string filename, byte[] content, int elementi)
    {
      bool ret = false;
      FtfFileWriter ftfWriter = new FtfFileWriter();
      if (ftfWriter.open(filename, FtfFileMode.append) == true)
      {
        // ret only becomes true once open succeeds, so a failed open returns false whatever close
        // reports.
        ret = true;
        ftfWriter.setElementTag(FtfTag.elementLabel, elementi.ToString());
        ret &= ftfWriter.writeElement(content);
      }
      ret &= ftfWriter.close();
      return ret;
    }

    //------------------------------
    public void createImage()
    {
      FtfImageData imageData;

      // Builds one 1000 x 1000 colour frame: red fades to green along row-major pixel order, blue
      // stays 0 and alpha rises from left to right, e.g. pixel (0,0) gives r=1, g=0, a=0 and pixel
      // (999,999) gives r=0.000001, g=0.999999, a=0.999.
      int numFrames = 1;
      int width = 1000;
      int height = 1000;
      // Clearing first drops frames from an earlier create or read, so the new frame lands at
      // index 0.
      ftfImage.clear();
      for (int j = 0; j < numFrames; j++)
      {
        imageData = new FtfImageData();
        imageData.width = width;
        imageData.height = height;
        imageData.fileFormat.setColor(true);
        imageData.initData();
        for (int i = 0; i < height; i++)
        {
          for (int k = 0; k < width; k++)
          {
            double p1 = (double)(k + i * width) / (double)(width * height);
            double p2 = (double)k / (double)width;
            
            // Only reached when numFrames is above 1; such later frames get their alpha mirrored,
            // falling from left to right.
            if (j > 0)
            {
              p2 = 1 - p2;
            }

            imageData.rData[i, k] = 1 - p1;
            imageData.gData[i, k] = p1;
            imageData.bData[i, k] = 0;
            imageData.aData[i, k] = p2;
          }
        }
        ftfImage.imageDatas.Add(imageData);
      }
    }

    //------------------------------
    public System.Windows.Media.Imaging.BitmapSource getBitmapSource()
    {
      // Always selects frame 0, so after readImage this returns the first frame of the file read
      // back.
      imagei = 0;
      ChannelFormat channelFormat = new ChannelFormat();
      channelFormat.setColorScreen(true);
      return ftfImage.getBitmapSource(channelFormat, imagei);
    }
    
    //-----------------------------
    public bool readImage(string filename)
    {
      return ftfImage.readImage(filename);
    }
    
    //-----------------------------
    public bool writeImage(string filename)
    {
      return ftfImage.writeImage(filename);
    }
  }
}
