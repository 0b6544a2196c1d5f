/*
 * Decodes a device version and usage record and renders it as a delimited row. The record holds
 * three fixed-length text fields, four float run statistics with an int run count, and an optional
 * configuration text field. DecodeData decides the layout from the input length and records the
 * older, shorter one in OldVersion. HeaderString and ToString both read that flag, giving eight
 * columns for the older layout and nine otherwise, so they should be called only after DecodeData
 * for header and values to agree. Text fields are printed quoted, with NUL characters removed.
 */
using POSDec.Common;
using System;
using System.Globalization;
using System.Linq;
using System.Text;

namespace POSDec.Items.Groups
{
    class Group99 : ItemData
    {
        //********************************************************
        // translate pos 9.9 group bin data into extraction data
        //********************************************************
        private const int SYSTEM_VERSION_LENGTH = 120;
        /// <summary>
        /// Both GNSS version fields use this length, so together with the 120-character system
        /// version the three text fields fill raw bytes 0 to 279.
        /// </summary>
        private const int GNSS_VERSION_LENGTH = 80;
        /// <summary>
        /// This field is present only in the newer layout: it needs bytes 300 to 379, so the input
        /// must be at least 380 bytes long.
        /// </summary>
        private const int CONFIGURATION_OPTIONS_LENGTH = 80;

        //***************** begin group 99 contents **************
        public char[] SystemVersion = new char[SYSTEM_VERSION_LENGTH];
        public char[] PrimaryGNSSVersion = new char[GNSS_VERSION_LENGTH];
        public char[] SecondaryGNSSVersion = new char[GNSS_VERSION_LENGTH];
        /// <summary>
        /// TotalHours through CurrentRun take four bytes each, filling bytes 280 to 299.
        /// </summary>
        public float TotalHours;
        public int NumberOfRuns;
        public float AverageLengthOfRun;
        public float LongestRun;
        public float CurrentRun;
        /// <summary>
        /// Stays filled with NUL characters when the older layout is decoded, because DecodeData
        /// then never writes it.
        /// </summary>
        public char[] ConfigurationOptions = new char[CONFIGURATION_OPTIONS_LENGTH];
        //***************** end of group 99 contents *************

        bool OldVersion;

        public override int PAD_LENGTH
        {
            get
            {
                return 2;
            }
        }

        public override string HeaderString()
        {
            StringBuilder resultString = new StringBuilder();

            resultString.Append("System Version");
            resultString.Append(POSDecoder.DataDelimiter);
            resultString.Append("Primary GNSS Version");
            resultString.Append(POSDecoder.DataDelimiter);
            resultString.Append("Secondary GNSS Version");
            resultString.Append(POSDecoder.DataDelimiter);
            resultString.Append("Total Hours");
            resultString.Append(POSDecoder.DataDelimiter);
            resultString.Append("Number of Runs");
            resultString.Append(POSDecoder.DataDelimiter);
            resultString.Append("Average Length of Run");
            resultString.Append(POSDecoder.DataDelimiter);
            resultString.Append("Longest Run");
            resultString.Append(POSDecoder.DataDelimiter);
            resultString.Append("Current Run");
            // OldVersion defaults to false, so before DecodeData runs this gives the nine-column
            // form.
            if (!OldVersion)
            {
                resultString.Append(POSDecoder.DataDelimiter);
                resultString.Append("Configuration Options");
            }

            return resultString.ToString();
        }

        /// <summary>
        /// Every NUL character is dropped, not only trailing ones, so padding in the fixed-length
        /// arrays leaves no trace in the quoted text.
        /// </summary>
        public override string ToString()
        {
            StringBuilder resultString = new StringBuilder();

            // Get the non empty characters in the char array
            resultString.Append("\"" + new string(this.SystemVersion.Where(currChar => currChar != '\0')
                                                                     .ToArray()) + "\"");
            resultString.Append(POSDecoder.DataDelimiter);

            // Get the non empty characters in the char array
            resultString.Append("\"" + new string(this.PrimaryGNSSVersion.Where(currChar => currChar != '\0')
                                                           .ToArray()) + "\"");
            resultString.Append(POSDecoder.DataDelimiter);

            // Get the non empty characters in the char array
            resultString.Append("\"" + new string(this.SecondaryGNSSVersion.Where(currChar => currChar != '\0')
                                                           .ToArray()) + "\"");
            resultString.Append(POSDecoder.DataDelimiter);

            // Invariant culture keeps the decimal separator a period on every machine.
            resultString.Append(this.TotalHours.ToString(CultureInfo.InvariantCulture));
            resultString.Append(POSDecoder.DataDelimiter);
            resultString.Append(this.NumberOfRuns);
            resultString.Append(POSDecoder.DataDelimiter);
            resultString.Append(this.AverageLengthOfRun.ToString(CultureInfo.InvariantCulture));
            resultString.Append(POSDecoder.DataDelimiter);
            resultString.Append(this.LongestRun.ToString(CultureInfo.InvariantCulture));
            resultString.Append(POSDecoder.DataDelimiter);
            resultString.Append(this.CurrentRun.ToString(CultureInfo.InvariantCulture));

            // Mirrors the check in HeaderString, so the value count matches the column count.
            if (!OldVersion)
            {
                resultString.Append(POSDecoder.DataDelimiter);
                // Get the non empty characters in the char array
                resultString.Append("\"" + new string(this.ConfigurationOptions.Where(currChar => currChar != '\0')
                                                                        .ToArray()) + "\"");
            }

            return resultString.ToString();
        }

        /// <summary>
        /// Needs at least 300 bytes for the fixed part; shorter input makes Array.Copy or
        /// BitConverter throw.
        /// </summary>
        public override void DecodeData(byte[] rawGroup99Data)
        {
            int offset = 0;

            // System Version
            Array.Copy(rawGroup99Data, offset, this.SystemVersion, 0, SYSTEM_VERSION_LENGTH);
            // Array.Copy widens each byte into a char of the same numeric value, so no text
            // encoding is applied and byte values 0 to 255 become the same char codes.
            offset += SYSTEM_VERSION_LENGTH;

            // Primary Gnss Version
            Array.Copy(rawGroup99Data, offset, this.PrimaryGNSSVersion, 0, GNSS_VERSION_LENGTH);
            offset += GNSS_VERSION_LENGTH;

            // Secondary Gnss Version
            Array.Copy(rawGroup99Data, offset, this.SecondaryGNSSVersion, 0, GNSS_VERSION_LENGTH);
            offset += GNSS_VERSION_LENGTH;

            // Total Hours
            this.TotalHours = BitConverter.ToSingle(rawGroup99Data, offset);
            offset += 4;

            // Number of Runs
            this.NumberOfRuns = BitConverter.ToInt32(rawGroup99Data, offset);
            offset += 4;

            // Average Length Of Run
            this.AverageLengthOfRun = BitConverter.ToSingle(rawGroup99Data, offset);
            offset += 4; 

            // Longest Run
            this.LongestRun = BitConverter.ToSingle(rawGroup99Data, offset);
            offset += 4;

            // Current Run
            this.CurrentRun = BitConverter.ToSingle(rawGroup99Data, offset);
            // Offset is 300 here: a 300-byte input takes the older branch below, while one of 380
            // bytes or more fills ConfigurationOptions.
            offset += 4;

            // First checks if the previous version of the extraction is used because this last element is not present
            // in this version of the extraction
            if (offset + CONFIGURATION_OPTIONS_LENGTH <= rawGroup99Data.Length)
            {
                // Configuration Options
                Array.Copy(rawGroup99Data, offset, this.ConfigurationOptions, 0, CONFIGURATION_OPTIONS_LENGTH);
            }
            else // If we are using an older version of the extraction
            {
                // Setting the flag drops the Configuration Options column from both HeaderString
                // and ToString.
                this.OldVersion = true;
            }
        }
    }
}
