/*
 * Generates random two-byte codes and decodes each one into a character using an encoding whose
 * name comes from localized text. CreateRegionCode picks four indexes per character into a
 * 16-entry localized table, with bounds that confine each byte to a limited range. It joins the
 * chosen entries in pairs, parses each pair as base 16 and stores the two bytes as one boxed
 * array. GetRandomChinese decodes each array in order and concatenates the results.
 */
using System;
using System.Runtime.CompilerServices;
using System.Text;

namespace BraviVel.Model.Common
{
    public class RandomChinese
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public RandomChinese()
        {
        }

        //生成指定长度的随机中文字符串

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetRandomChinese(int strlength)
        {
            // GetEncoding throws if the platform does not know the localized name.
            Encoding gb = Encoding.GetEncoding(PELocalization.GetString(2545));   //声明汉字编码
            // strlength arrays come back, so zero gives an empty string and a negative length
            // throws when the array is allocated.
            object[] bytes = CreateRegionCode(strlength);   //调用函数产生strlength个随机中文汉字编码

            StringBuilder stbStr=new StringBuilder();
            for (int i = 0; i < strlength; i++)
            {
                 // ChangeType only unwraps the boxed byte array. The pair yields the intended
                 // character only if it is a valid code in that encoding.
                 string str = gb.GetString((byte[])Convert.ChangeType(bytes[i], typeof(byte[])));//根据汉字编码的字节数组解码出中文汉字
                 stbStr.Append(str);
            }

            return stbStr.ToString();
        }

        /// <summary>
        /// Indexes r1 and r3 pick the entries that lead each byte and r2 and r4 the entries that
        /// follow. Because every index can reach 15, the table needs all 16 entries.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private object[] CreateRegionCode(int strlength)
        {
            //定义一个字符串数组储存汉字编码的组成元素

            string[] rBase = new String[16]{PELocalization.GetString(2551),
                                            PELocalization.GetString(2557),
                                            PELocalization.GetString(2563),
                                            PELocalization.GetString(2569), 
                                            PELocalization.GetString(2575),
                                            PELocalization.GetString(2581),
                                            PELocalization.GetString(2587),
                                            PELocalization.GetString(2593),
                                            PELocalization.GetString(2599),
                                            PELocalization.GetString(2605),
                                            PELocalization.GetString(2611),
                                            PELocalization.GetString(2617),
                                            PELocalization.GetString(2623),
                                            PELocalization.GetString(2629),
                                            PELocalization.GetString(2635),
                                            PELocalization.GetString(2641)};

         
            // Starts from a clock-seeded Random, which is replaced with a new seed after each draw
            // below.
            Random rnd = new Random();


            //定义一个object数组用来存放汉字编码
            object[] bytes = new object[strlength];

            /**
        　　* 每循环一次产生一个含两个元素的十六进制字节数组，并将其放入bytes数组中
        　　* 每个汉字有四个区位码组成
        　　* 区位码第1位和区位码第2位作为字节数组第一个元素
        　　* 区位码第3位和区位码第4位作为字节数组第二个元素
        　　*/
            for (int i = 0; i < strlength; i++)
            {

                //区位码第1位
                int r1 = rnd.Next(11, 14);
                // Next(11, 14) excludes 14, so r1 is 11, 12 or 13.
                string str_r1 = rBase[r1].Trim();

                // Mixes the last index, the clock ticks truncated to int and i into each new seed,
                // so draws made within the same tick still differ.
                rnd = new Random(r1 * unchecked((int)DateTime.Now.Ticks) + i);//更换随机数发生器的 种子避免产生重复值
                //区位码第2位
                /*
 *如果r1==13 那么0<=r2<=6
 *else 0<=r2<=15
 */

                int r2;
                if (r1 == 13)
                {
                    r2 = rnd.Next(0, 7);
                }
                else
                {
                    r2 = rnd.Next(0, 16);
                }
                // r2 spans 0–15 unless r1 is 13, which caps it at 6 and so narrows the first
                // byte's range at its top.
                string str_r2 = rBase[r2].Trim();

                rnd = new Random(r2 * unchecked((int)DateTime.Now.Ticks) + i);

                //区位码第3位
                int r3 = rnd.Next(10, 16);
                // Next(10, 16) gives r3 from 10 to 15, and the branches below trim r4 at the two
                // ends of that span.
                string str_r3 = rBase[r3].Trim();

                rnd = new Random(r3 * unchecked((int)DateTime.Now.Ticks) + i);

                //区位码第4位
                /*
 *如果r3==10 那么1<=r4<=15
 *如果r3==15 那么0<=r4<=14
 *else 0<=r4<=15
 */
                int r4;
                if (r3 == 10)
                {
                    r4 = rnd.Next(1, 16);
                }
                else if (r3 == 15)
                {
                    r4 = rnd.Next(0, 15);
                }
                else
                {
                    r4 = rnd.Next(0, 16);
                }
                string str_r4 = rBase[r4].Trim();

                /**
*将四个元素组成两个字节，然后放入object数组中
*/
                byte byte1 = Convert.ToByte(str_r1 + str_r2, 16);
                // Joined entries are parsed as base 16, so a table entry that is not a hex digit
                // makes Convert.ToByte throw FormatException.
                byte byte2 = Convert.ToByte(str_r3 + str_r4, 16);
                byte[] str_r = new byte[2] { byte1, byte2 };
                //将一个字符对应的字节数组放入object数组中
                bytes.SetValue(str_r, i);

            }

            // Each slot holds its own new byte[2], so later iterations never overwrite earlier
            // characters.
            return bytes;
        }
    }
}
