/*
 * Formats bytes as space-separated two-digit hex, e.g. {0, 10} gives "00 0A "; null gives "".
 */
using System;

namespace FTFTest
{
  class Util
  {
    public static string printByteArray(byte[] data)
    {
      string s = "";
      if (data != null)
      {
        foreach (byte b in data)
        {
          s += String.Format("{0:X2} ", b);
        }
      }
      return s;
    }
  }
}
