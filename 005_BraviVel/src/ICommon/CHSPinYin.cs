/*
 * Pinyin helpers that forward to one ICHSPinYin implementation, built by DALFactory on first use
 * and kept in a static field. IsSame combines GetPym and Convert to test whether typed input
 * matches a name by its characters, its initials or its full pinyin.
 */
using System;
using System.Text;


namespace ICommon
{
    public class CHSPinYin
    {
        /// <summary>
        /// Stays null until the first call; if the factory yields null, that call throws
        /// NullReferenceException and the next call tries the factory again.
        /// </summary>
        static ICHSPinYin py = null;

        /// <summary>
        /// 获取汉字首字母拼音
        /// </summary>
        /// <param name="SourceStr"></param>
        /// <returns></returns>
        public static string GetPym(string SourceStr)
        {
            if (py == null)
                py = DALFactory.Create_CHSPinYin();
            return py.GetPym(SourceStr);
        }
        //
        // 总结:
        //     将汉字字符串按指定的分隔符分割开
        //
        //
        // 参数:
        //   chs:
        //     指定的字符串
        //
        //   separator:
        //     分隔符
        //
        //   initialCap:
        //     是否首字母大写
        //
        // 返回值:
        //     分割后带分割符的字符串
        public static string Convert(string chs, string separator, bool initialCap)
        {
            if (py == null)
                py = DALFactory.Create_CHSPinYin();
            return py.Convert(chs, separator, initialCap);
        }

        //
        // 总结:
        //     将汉字字符串按指定的分隔符分割开
        //
        //
        // 参数:
        //   chs:
        //     指定的字符串
        //
        //   separator:
        //     分隔符
        //
        // 返回值:
        //     分割后带分割符的字符串
        public static string Convert(string chs, string separator)
        {
            if (py == null)
                py = DALFactory.Create_CHSPinYin();
            return py.Convert(chs, separator, false);
        }
        //
        // 总结:
        //     将汉字字符串按指定的分隔符分割开
        //
        //
        // 参数:
        //   chs:
        //     指定的字符串
        //
        //   initialCap:
        //     是否首字母大写
        //
        // 返回值:
        //     分割后带分割符的字符串
        public static string Convert(string chs, bool initialCap)
        {
            if (py == null)
                py = DALFactory.Create_CHSPinYin();
            // The empty separator joins the syllables with nothing between them.
            return py.Convert(chs, "", initialCap);
        }
        //
        // 总结:
        //     将汉字字符串按指定的分隔符分割开
        //
        //
        // 参数:
        //   chs:
        //     指定的字符串
        //
        // 返回值:
        //     分割后带分割符的字符串
        public static string Convert(string chs)
        {
            if (py == null)
                py = DALFactory.Create_CHSPinYin();
            // This overload calls the implementation's two-argument Convert, so capitalisation is
            // left to that implementation's default.
            return py.Convert(chs, "");
        }
        //判断输入是否与目标文字、拼音首字母或全拼匹配
        public static bool IsSame(string inputSource, string target, bool isCap)
        {

            string strPym = GetPym(target);
            string strComPym = Convert(target, false);
            // True compares case-sensitively; false upper-cases both sides, so if the initials
            // come back as "BJ", input "bj" matches only when isCap is false. A substring hit in
            // any of the three strings is enough, and an empty input matches every target.
            if (isCap)
            {
                return target.Contains(inputSource) || strPym.Contains(inputSource)
                || strComPym.Contains(inputSource);
            }
            else
            {
                return target.ToUpper().Contains(inputSource.ToUpper())
                    || strPym.ToUpper().Contains(inputSource.ToUpper())
                    || strComPym.ToUpper().Contains(inputSource.ToUpper());
            }
        }
    }
}
