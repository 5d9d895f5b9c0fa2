/*
 * Each test drives FtfTester and FtfImage through a write and a read-back on its own file, then
 * checks the result, including refusals that must leave the file unchanged. xUnit makes a new
 * instance per test, so the fields start fresh each time, and Dispose deletes the file after every
 * test.
 */
using System;
using System.IO;
using FTFTest;
using FtfLib;
using Xunit;

namespace FTFTest.Tests
{
  /// <summary>
  /// The Test button's steps through FtfTester, each on its own temporary file.
  /// </summary>
  public class FtfTesterTests : IDisposable
  {
    /// <summary>
    /// A GUID name keeps tests that run in parallel from sharing a file.
    /// </summary>
    string filename = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".ftf");
    byte[] content1 = { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9 };
    byte[] content2 = { 9, 8, 7, 6, 5, 4, 3, 2, 1, 0 };
    FtfTester ftfTester = new FtfTester();

    public void Dispose()
    {
      File.Delete(filename);
    }

    //---------------------------------
    [Fact]
    public void contentFileReadsBack()
    {
      Assert.True(FtfTester.writeContent(filename, content1));
      Assert.Equal(content1, FtfTester.readContent(filename));
    }

    //---------------------------------
    [Fact]
    public void hashedFileRefusesAppendAndDetectsChange()
    {
      Assert.True(FtfTester.writeFile(filename, content1, 1, true));
      byte[] written = File.ReadAllBytes(filename);
      // FtfFileWriter.open refuses to append to a file whose header names a hash, and closes it
      // before writing anything, so the bytes must match.
      Assert.False(FtfTester.appendFile(filename, content2, 2));
      Assert.Equal(written, File.ReadAllBytes(filename));
      Assert.True(ftfTester.readFile(filename));
      Assert.Equal(content1, ftfTester.content1);
      // Only one element was written, so the second content stays null.
      Assert.Null(ftfTester.content2);

      // The last content byte, just before the 64-byte hash
      written[written.Length - 65] ^= 1;
      // Writing the flipped byte back means the stored hash no longer matches the bytes before it,
      // so readFile must fail.
      File.WriteAllBytes(filename, written);
      Assert.False(ftfTester.readFile(filename));
    }

    //---------------------------------
    [Fact]
    public void appendedFileReadsInOrder()
    {
      Assert.True(FtfTester.appendFile(filename, content1, 1));
      Assert.True(FtfTester.appendFile(filename, content2, 2));
      Assert.True(ftfTester.readFile(filename));
      Assert.Equal(content1, ftfTester.content1);
      Assert.Equal(content2, ftfTester.content2);
    }

    //---------------------------------
    [Fact]
    public void missingOrForeignFileIsRefused()
    {
      Assert.False(ftfTester.readFile(filename));
      Assert.False(ftfTester.readImage(filename));
      File.WriteAllText(filename, "not FTF");
      Assert.False(ftfTester.readFile(filename));
      Assert.False(FtfTester.appendFile(filename, content1, 1));
      Assert.Equal("not FTF", File.ReadAllText(filename));
      // An FTF file whose element is no frame
      FtfTester.writeContent(filename, content1);
      // content1 has 10 bytes, fewer than the 12 header bytes (width, height and channel count)
      // that FtfImage.readImage needs for a frame.
      Assert.False(ftfTester.readImage(filename));
    }

    //---------------------------------
    [Fact]
    public void imageReadsBack()
    {
      ftfTester.createImage();
      Assert.True(ftfTester.writeImage(filename));
      Assert.True(ftfTester.readImage(filename));

      FtfImage ftfImage = new FtfImage();
      Assert.True(ftfImage.readImage(filename));
      FtfImageData frame = Assert.Single(ftfImage.imageDatas);
      Assert.Equal(1000, frame.width);
      Assert.Equal(1000, frame.height);
      foreach ((int i, int k) in new[] { (0, 0), (0, 999), (500, 500), (999, 0), (999, 999) })
      {
        // The tolerance is one step of a 16-bit channel. For example, at (500, 500), p1 = 500500 /
        // 1e6 = 0.5005, so red is 0.4995, green 0.5005 and alpha 0.5.
        double p1 = (k + i * 1000) / 1e6;
        Assert.Equal(1 - p1, frame.rData[i, k], 1 / 65535.0);
        Assert.Equal(p1, frame.gData[i, k], 1 / 65535.0);
        Assert.Equal(0, frame.bData[i, k], 1 / 65535.0);
        Assert.Equal(k / 1000.0, frame.aData[i, k], 1 / 65535.0);
      }
    }
  }
}
