/*
 * Holds unrelated static helpers. It reads enum description lists by reflection, finds the initial
 * letters of Chinese text from GB2312 code ranges, sets the local clock and reads the date from an
 * HTTP server's Date header. It also converts between DateTime and counts of seconds since the
 * epoch. GetTimestamp and TimestampToDateTime compute the same epoch in the current time zone, so
 * a value from one converts back through the other on the same machine.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Text;
using System.Reflection;

namespace Evraro.Tools
{
	/// <summary>
	/// Helper File Class
	/// </summary>
    public class Helper
    {
        /// <summary>
        /// 枚举类型获取带描述文本的列表
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public static SortedList<T, string> GetEnumDesc<T>()
        {
            SortedList<T, string> resultList = new SortedList<T, string>();
            Type enumType = typeof(T);
            // GetFields returns public fields. An enum's members are public static fields of the
            // enum type, while its value__ field has the underlying type and is skipped by the
            // FieldType check.
            foreach (FieldInfo fi in enumType.GetFields())
            {
                if (fi.FieldType.Equals(enumType))
                {
                    string desc = string.Empty;
                    object[] atts = fi.GetCustomAttributes(true);
                    foreach (object att in atts)
                    {
                        // Members with no matching attribute keep the empty string; if several
                        // attributes match, the last one read wins.
                        if (att.GetType().Equals(typeof(DescriptionAttribute)) || att.GetType().FullName == SR.GetString(SRID.ConfigDescriptionAttribute))
                        {
                            DescriptionAttribute dAtt = (DescriptionAttribute)att;
                            desc = dAtt.Description;
                        }
                    }

                    T v = (T)Enum.Parse(enumType, fi.Name);
                    // The indexer overwrites, so two names with the same value keep the
                    // description of whichever field GetFields returns later. The list is ordered
                    // by enum value.
                    resultList[v] = desc;
                }
            }

            return resultList;
        }

        #region GetChineseSpell
        /// <summary>
        /// 中文字符串,根据拼音排序
        /// </summary>
        /// <param name="strText">字符串(GB2312格式)</param>
        /// <returns></returns>
        public static string GetChineseSpell(String strText)
        {
            string returnStr = string.Empty;
            // A null input throws here. Each character is looked up on its own and the results are
            // joined, so characters that are not Chinese pass through unchanged.
            foreach (var item in strText)
            {
                returnStr += getChineseSpell(item.ToString());
            }
            return returnStr;
        }

        /// <summary>
        /// 获取字符串的首字母(GB2312编码项下)
        /// </summary>
        /// <param name="strText">字符串</param>
        /// <returns></returns>
        private static String getChineseSpell(String strText)
        {
            //获取指定字符串按GB2312编码解析后的字节数组
            byte[] arrCN = Encoding.Default.GetBytes(strText);//统一的,请使用 Encoding.Unicode.GetBytes
            //汉字的间隔
            if (arrCN.Length > 1)
            {
                //取前两个字节为字符串的面码
                int area = arrCN[0];
                // A character that encodes to two bytes in the default code page is treated as
                // GB2312, and the two bytes form one code: 0xB0 and 0xA1 give 176*256+161 = 45217.
                int pos = arrCN[1];
                //计算两字节拼接后的数字大小,相当于旧方法里十六进制
                int code = (area << 8) + pos;//(area相当于前面的高字节的高八位)

                //A的位置表示从B到A...所对应的整数代表的汉字是在0XB0A1到这个数值之间的
                int[] areacode = { 45217, 45253, 45761, 46318, 46826, 47010, 47297, 47614,
                                     48119, 48119, 49062, 49324, 49896, 50371, 50614, 50622,
                                     50906, 51387, 51446, 52218, 52698, 52698, 52698, 52980,
                                     53689, 54481 };

                //字母库
                for (int i = 0; i < 26; i++)
                {
                    // Letter i covers codes from areacode[i] up to, but not including, the next
                    // entry, and this bound ends the last range. For code 45217, i = 0 matches,
                    // and the result is byte 65, the letter A.
                    int max = 55290;//GB2312编码范围:0XB0A1到0XF7FE
                    if (i != 25)
                    {
                        max = areacode[i + 1];
                    }
                    // Where neighbouring entries are equal, as with the repeated 48119 and 52698,
                    // the range is empty and that index never matches. A code below the first
                    // entry, or at or above 55290, matches nothing.
                    if (areacode[i] <= code && code < max)
                    {
                        //在此范围内的字节对应字母库的字母
                        return Encoding.Default.GetString(new byte[] { (byte)(65 + i) });
                    }
                }
                // Two-byte characters that fall outside every range are returned unchanged.
                return strText;
            }
            //非汉字
            else
            {
                // Characters that encode to one byte, such as ASCII letters and digits, are
                // returned unchanged.
                return strText;
            }
        }
        #endregion

        #region 外部时间同步，系统时间，时间戳

        /// <summary>
        /// 修改windows系统时间
        /// </summary>
        /// <param name="newTime"></param>
        /// <returns></returns>
        public static bool SetSystemTime(DateTime newTime)
        {
            API.SystemTime st = new API.SystemTime();
            // Each part of newTime is copied as written, whatever its Kind, and fractions of a
            // second are not copied.
            st.wYear = Convert.ToUInt16(newTime.Year);
            st.wMonth = Convert.ToUInt16(newTime.Month);
            st.wDay = Convert.ToUInt16(newTime.Day);
            st.wHour = Convert.ToUInt16(newTime.Hour);
            st.wMinute = Convert.ToUInt16(newTime.Minute);
            st.wSecond = Convert.ToUInt16(newTime.Second);

            try
            {
                // Any exception from the call is reported as false, the same as a refused change.
                return API.SetLocalTime(ref st);
            }
            catch
            {
                return false;
            }
        }

        internal static bool getNetworkTime(String url, out DateTime networkTime)
        {
            // On every false return, networkTime holds the local clock.
            networkTime = DateTime.Now;
            IXMLHttpRequest httpRequest;
            try
            {
                // If the ProgID is not registered, the type is null and CreateInstance throws,
                // which becomes false.
                Type httpRequestType = Type.GetTypeFromProgID("MSXML2.XMLHTTP");
                object httpRequestObj = Activator.CreateInstance(httpRequestType);
                httpRequest = (IXMLHttpRequest)httpRequestObj;
                // The false argument makes send block until the response arrives, so readyState
                // can be checked straight after it.
                httpRequest.open("GET", "http://" + url, false, string.Empty, string.Empty);
                httpRequest.setRequestHeader("User-Agent", "Mozilla/4.0+(compatible;+MSIE+6.0;+Windows+NT+5.1;+SV1;+.NET+CLR+1.1.4322;+.NET+CLR+2.0.50727;+CIBA)");
                httpRequest.setRequestHeader("Content-Type", "application/x-www-form-urlencoded");
                httpRequest.setRequestHeader("Cache-control", "no-cache");
                httpRequest.send(null);
            }
            catch
            {
                return false;
            }

            // readyState 4 means the request has completed.
            if (httpRequest.readyState != 4)
            {
                return false;
            }
            string allHeaders = httpRequest.getAllResponseHeaders();
            //date str => index
            int indexDate = allHeaders.IndexOf("Date:", 0, StringComparison.OrdinalIgnoreCase);
            //set index = index of "Date:" to index in responseHeader
            if (indexDate < 0)
            {
                return false;
            }

            //date str => index + 1
            indexDate = allHeaders.IndexOf(":", indexDate, StringComparison.OrdinalIgnoreCase) + 1;
            // The text taken runs from just after the colon up to GMT, as in " Www, DD Mon YYYY
            // hh:mm:ss ". Splitting on spaces with empty entries removed gives Www, DD, Mon, YYYY
            // and hh:mm:ss.
            int indexEnd = allHeaders.IndexOf("GMT", indexDate, StringComparison.OrdinalIgnoreCase);
            if (indexEnd < 0)
            {
                return false;
            }

            string dateString = allHeaders.Substring(indexDate, indexEnd - indexDate);
            string[] dataArray = dateString.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            int month = 0;

            // Index 2 holds the month abbreviation; an unknown abbreviation leaves month at 0.
            switch (dataArray[2].ToLower())
            {
                case "jan":
                    month = 1;
                    break;
                case "feb":
                    month = 2;
                    break;
                case "mar":
                    month = 3;
                    break;

                case "apr":
                    month = 4;
                    break;
                case "may":
                    month = 5;
                    break;
                case "jun":
                    month = 6;
                    break;
                case "jul":
                    month = 7;
                    break;
                case "aug":
                    month = 8;
                    break;
                case "sep":
                    month = 9;
                    break;
                case "oct":
                    month = 10;
                    break;
                case "nov":
                    month = 11;
                    break;
                case "dec":
                    month = 12;
                    break;
                default:
                    break;
            }

            // Only the date is kept, so networkTime is midnight of that day. A month of 0, a
            // missing field, or a day or year that is not a number throws here, outside the try.
            networkTime = new DateTime(int.Parse(dataArray[3]), month, int.Parse(dataArray[1]));

            return true;
        }

        /// <summary>
        /// 获取当前系统时间,返回基于GMT.1970年1月1日0时为计时起始点(seconds)
        /// </summary>
        /// <param name="time"></param>
        /// <returns></returns>
        public static string GetTimestamp(DateTime time)
        {
            //先取得标准格式的系统时间(1970年1月1日0时)
            DateTime startTimespan = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));

            // The epoch is converted from UTC to local time, so subtracting it from a local time
            // gives seconds since the epoch. In a UTC+8 zone the start is 08:00 local, so local
            // 08:00:10 that day gives 10. The cast truncates toward zero, and the Kind of time is
            // ignored.
            string timeStamp = ((long)(time - startTimespan).TotalSeconds).ToString();

            return timeStamp;
        }

        /// <summary>
        /// 时间戳转为DateTime类型
        /// </summary>
        /// <param name="timeStamp"></param>
        /// <returns></returns>
        public static DateTime TimestampToDateTime(string timeStamp)
        {
            // Uses the same local-time epoch as GetTimestamp, so the two methods invert each
            // other.
            System.DateTime startTimespan = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1)); // 当地时区

            // Appending seven zeros multiplies the seconds by 10^7, turning them into
            // 100-nanosecond ticks: "10" becomes 100000000 ticks, which is 10 seconds. Text that
            // is not digits throws FormatException, and too many digits throw OverflowException.
            long lTime = long.Parse(timeStamp + "0000000");
            TimeSpan toNow = new System.TimeSpan(lTime);

            return startTimespan.Add(toNow);
        }

        #endregion
    }
}
