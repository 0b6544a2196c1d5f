/*
 * Formats decoded group data as delimited text and parses integer lists. The two builders produce
 * matching header and value columns for a byte array, one column per byte, so a group's header row
 * and data row line up. The parser turns a comma-separated string into integers, or rejects the
 * whole string.
 */
using POSDec.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ZipFile = System.IO.Compression.ZipFile;

namespace POSDec.Common
{
    public static class Helper
    {
        /// <summary>
        /// Writes each byte as a decimal number, separated by POSDecoder.DataDelimiter with none
        /// after the last; {1, 20, 3} gives 1, 20 and 3 joined by the delimiter, and an empty array
        /// gives an empty builder.
        /// </summary>
        public static StringBuilder BuildStringByteArray(byte[] byteArray)
        {
            StringBuilder commaDelimitedString = new StringBuilder();

            for (int i = 0; i < byteArray.Length; ++i)
            {
                commaDelimitedString.Append(byteArray[i]);
                if (i != (byteArray.Length - 1))
                {
                    commaDelimitedString.Append(POSDecoder.DataDelimiter);
                }
            }

            return commaDelimitedString;
        }

        public static StringBuilder BuildStringByteArrayHeader(string headerName, byte[] byteArray)
        {
            StringBuilder commaDelimitedString = new StringBuilder();

            for (int i = 0; i < byteArray.Length; ++i)
            {
                commaDelimitedString.Append(headerName);
                commaDelimitedString.Append(" Byte ");
                commaDelimitedString.Append(i);
                if (i != (byteArray.Length - 1))
                {
                    commaDelimitedString.Append(POSDecoder.DataDelimiter);
                }
            }

            return commaDelimitedString;
        }

        /// <summary>
        /// Always splits on a comma rather than DataDelimiter; empty tokens are skipped, so "1,,2"
        /// gives [1, 2], while any token int.Parse rejects, as in "1,x", makes the whole result
        /// null.
        /// </summary>
        public static List<int> ExtractCommaDelimitedInts(string intString)
        {
            var resultList = new List<int>();
            var intArray = intString.Split(',');

            foreach (var currStr in intArray)
            {
                if (currStr == string.Empty)
                {
                    continue;
                }

                int currInt = 0;
                try
                {
                    currInt = int.Parse(currStr);
                    resultList.Add(currInt);
                }
                catch (Exception ex)
                {
                    // We encountered an invalid integer in the commaDelimitedIntString
                    return null;
                }
            }

            return resultList;
        }
    }
}
