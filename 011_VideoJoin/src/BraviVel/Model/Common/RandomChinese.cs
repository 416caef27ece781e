/*
 * Produces a string of random Chinese characters by building two-byte GB2312 codes and decoding
 * them. CreateRegionCode picks the four hex digits of each code one by one and reseeds Random
 * between picks. GetRandomChinese then decodes each byte pair with the gb2312 encoding and joins
 * the results.
 */
using System;
using System.Text;

namespace BraviVel.Model.Common
{
  public class RandomChinese
  {
    public string GetRandomChinese(int strlength)
    {
      Encoding encoding = Encoding.GetEncoding("gb2312");
      // A length of zero gives an empty string; a negative length throws when CreateRegionCode
      // allocates its array.
      object[] regionCode = this.CreateRegionCode(strlength);
      StringBuilder stringBuilder = new StringBuilder();
      for (int index = 0; index < strlength; ++index)
      {
        string str = encoding.GetString((byte[]) Convert.ChangeType(regionCode[index], typeof (byte[])));
        stringBuilder.Append(str);
      }
      return stringBuilder.ToString();
    }

    private object[] CreateRegionCode(int strlength)
    {
      string[] strArray = new string[16];
      strArray[0] = "0";
      strArray[1] = "1";
      strArray[2] = "2";
      strArray[3] = "3";
      strArray[4] = "4";
      strArray[5] = "5";
      strArray[6] = "6";
      strArray[7] = "7";
      strArray[8] = "8";
      strArray[9] = "9";
      strArray[10] = "A";
      strArray[11] = "B";
      strArray[12] = "C";
      strArray[13] = "D";
      strArray[14] = "E";
      strArray[15] = "F";
      Random random1 = new Random();
      object[] objArray = new object[strlength];
      for (int index = 0; index < strlength; ++index)
      {
        // The first byte's high digit is B, C or D; after D the low digit is limited to 0–6, so
        // the first byte lies in B0–D6.
        int index1 = random1.Next(11, 14);
        string str1 = strArray[index1].Trim();
        // Each reseed mixes the last pick, the clock ticks and the position; the int product may
        // wrap, which unchecked arithmetic allows.
        random1 = new Random(index1 * (int) DateTime.Now.Ticks + index);
        int index2;
        if (index1 == 13)
        {
          index2 = random1.Next(0, 7);
        }
        else
        {
          index2 = random1.Next(0, 16);
        }
        string str2 = strArray[index2].Trim();
        random1 = new Random(index2 * (int) DateTime.Now.Ticks + index);
        // The second byte's high digit is A–F, and excluding A0 and FF keeps it in A1–FE; for
        // example, picks C, 5, B, 3 give bytes C5 B3.
        int index3 = random1.Next(10, 16);
        string str3 = strArray[index3].Trim();
        random1 = new Random(index3 * (int) DateTime.Now.Ticks + index);
        int num;
        if (index3 == 10)
        {
          num = random1.Next(1, 16);
        }
        else if (index3 == 15)
        {
          num = random1.Next(0, 15);
        }
        else
        {
          num = random1.Next(0, 16);
        }
        string str4 = strArray[num].Trim();
        byte num1 = Convert.ToByte(str1 + str2, 16);
        byte num2 = Convert.ToByte(str3 + str4, 16);
        byte[] bytes = new byte[2]{ num1, num2 };
        objArray.SetValue((object) bytes, index);
      }
      return objArray;
    }
  }
}
