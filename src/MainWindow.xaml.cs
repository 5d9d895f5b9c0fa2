/*
 * Runs a fixed FtfLib self-test when the button is clicked and prints each step's result into
 * outputText. It round-trips a byte array through the content API, tries appending to a hashed
 * file, and builds a file from two appends before reading both elements back. It then creates an
 * image, writes it, reads it back and converts it for display, timing those three steps. One path
 * is reused, and the file is deleted between stages.
 */
using System;
using System.IO;
using System.Windows;
using System.Diagnostics;

namespace FTFTest
{
  /// <summary>
  /// Interaction logic for MainWindow.xaml
  /// </summary>
  public partial class MainWindow : Window
  {
    FtfTester ftfTester = new FtfTester();

    public MainWindow()
    {
      InitializeComponent();
    }

    private void testButton_Click(object sender, RoutedEventArgs e)
    {
      bool ok;

      // Fixed path on drive D; every stage writes to it and then deletes it, so it must be
      // writable and hold nothing worth keeping.
      string filename = @"D:\test.ftf";
      byte[] content1 = { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9 };
      byte[] content2 = { 9, 8, 7, 6, 5, 4, 3, 2, 1, 0 };
      byte[] content;

      Stopwatch stopwatch = new Stopwatch();

      outputText.Document.Blocks.Clear();

      // test content
      ok = FtfTester.writeContent(filename, content1);
      outputText.AppendText(String.Format("FTFContent.write ok: {0}",ok));
      outputText.AppendText("\n");

      content = FtfTester.readContent(filename);
      outputText.AppendText("FTFContent.read content: " + Util.printByteArray(content) + "\n");
      File.Delete(filename);

      // test file
      ok = FtfTester.writeFile(filename, content1, 1, true);
      outputText.AppendText(String.Format("FTFFile.writeHash ok: {0}\n", ok));
      // Appends to the file just written with a hash; the printed label expects this call to
      // return false.
      ok = FtfTester.appendFile(filename, content2, 2);
      outputText.AppendText(String.Format("FTFFile.append ok (SHOULD BE FALSE): {0}\n", ok));
      File.Delete(filename);


      // Appends to a path that was just deleted, the case the label calls create, and the next
      // call adds element 2 after it.
      ok = FtfTester.appendFile(filename, content1, 1);
      outputText.AppendText(String.Format("FTFFile.append (create) ok: {0}\n", ok));
      ok = FtfTester.appendFile(filename, content2, 2);
      outputText.AppendText(String.Format("FTFFile.append ok: {0}\n", ok));

      ok = ftfTester.readFile(filename);
      outputText.AppendText(String.Format("FTFFile.read ok: {0}\n", ok));
      outputText.AppendText("FTFContent.read content 1: " + Util.printByteArray(ftfTester.content1) + "\n");
      outputText.AppendText("FTFContent.read content 2: " + Util.printByteArray(ftfTester.content2) + "\n");

      File.Delete(filename);

      ftfTester.createImage();
      // image1 shows the frame built in memory and image2 shows the one read back from disk, so
      // the two can be compared.
      image1.Source = ftfTester.getBitmapSource();


      // Reset zeroes the elapsed time before each Start, so each printed figure covers only one
      // call.
      stopwatch.Reset();
      stopwatch.Start();
      ok = ftfTester.writeImage(filename);
      stopwatch.Stop();
      outputText.AppendText(String.Format("FTFImage.write ok: {0}\n", ok));
      outputText.AppendText(String.Format("FTFImage.write: {0} ms\n", stopwatch.ElapsedMilliseconds));

      stopwatch.Reset();
      stopwatch.Start();
      ok = ftfTester.readImage(filename);
      stopwatch.Stop();
      outputText.AppendText(String.Format("FTFImage.read ok: {0}\n", ok));
      outputText.AppendText(String.Format("FTFImage.read: {0} ms\n", stopwatch.ElapsedMilliseconds));

      stopwatch.Reset();
      stopwatch.Start();
      image2.Source = ftfTester.getBitmapSource();
      stopwatch.Stop();
      outputText.AppendText(String.Format("FTFImage -> Bitmap: {0} ms\n", stopwatch.ElapsedMilliseconds));
      
      File.Delete(filename);
    }

  }


}
