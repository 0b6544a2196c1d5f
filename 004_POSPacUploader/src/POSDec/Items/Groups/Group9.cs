/*
 * Decodes a binary group of satellite solution data, including a fixed 12-byte PRN assignment
 * table and GAMS heading values, into public fields and renders it as delimited text. HeaderString
 * and ToString both expand the PRN table into one column per byte through Helper, giving 19
 * columns in the same order, so a row of values lines up with the header.
 */
using POSDec.Common;
using System;
using System.Text;

namespace POSDec.Items.Groups
{
    class Group9 : ItemData
    {
        //********************************************************
        // translate pos 9.0 group bin data into extraction data
        //********************************************************
        private const int PRN_ASSIGNMENT_LENGTH = 12;

        //***************** begin group 9 contents ***************
        public byte NumberOfSatellites;
        public float APrioriPDOP;
        public float ComputedAntennaSeperation;
        public byte SolutionStatus;
        /// <summary>
        /// Allocated once at the fixed length and filled in place by DecodeData, so the header's 12
        /// PRN columns exist even before any data is decoded.
        /// </summary>
        public byte[] PRNAssignment = new byte[PRN_ASSIGNMENT_LENGTH];
        public ushort CycleSlipFlag;
        public double GAMSHeading;
        public double GAMSHeadingRMSError;
        //***************** end of group 9 contents **************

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

            resultString.Append("Number of Satellites");
            resultString.Append(POSDecoder.DataDelimiter);
            resultString.Append("A priori PDOP");
            resultString.Append(POSDecoder.DataDelimiter);
            resultString.Append("Computed Antenna Seperation");
            resultString.Append(POSDecoder.DataDelimiter);
            resultString.Append("Solution Status");

            resultString.Append(POSDecoder.DataDelimiter);
            // Retrieve an array of header strings for PRN
            StringBuilder prnAssignment = Helper.BuildStringByteArrayHeader("PRN Assignment", this.PRNAssignment);
            resultString.Append(prnAssignment); // add prn assignment array of strings

            resultString.Append(POSDecoder.DataDelimiter);
            resultString.Append("Cycle Slip Flag");
            resultString.Append(POSDecoder.DataDelimiter);
            resultString.Append("GAMS Heading");
            resultString.Append(POSDecoder.DataDelimiter);
            resultString.Append("GAMS Heading RMS Error");

            return resultString.ToString();
        }

        public override string ToString()
        {
            StringBuilder resultString = new StringBuilder();

            resultString.Append(this.NumberOfSatellites);
            resultString.Append(POSDecoder.DataDelimiter);
            resultString.Append(this.APrioriPDOP);
            resultString.Append(POSDecoder.DataDelimiter);
            resultString.Append(this.ComputedAntennaSeperation);
            resultString.Append(POSDecoder.DataDelimiter);
            resultString.Append(this.SolutionStatus);

            resultString.Append(POSDecoder.DataDelimiter);
            // Retrieve an array of strings for PRN
            StringBuilder prnAssignment = Helper.BuildStringByteArray(this.PRNAssignment);
            resultString.Append(prnAssignment); // add prn assignment array of strings

            resultString.Append(POSDecoder.DataDelimiter);
            resultString.Append(this.CycleSlipFlag);
            resultString.Append(POSDecoder.DataDelimiter);
            resultString.Append(this.GAMSHeading);
            resultString.Append(POSDecoder.DataDelimiter);
            resultString.Append(this.GAMSHeadingRMSError);

            return resultString.ToString();
        }

        /// <summary>
        /// Offsets run: satellite count at 0, the two floats at 1 and 5, solution status at 9, the
        /// PRN table at 10 to 21, the cycle slip flag at 22, and the two doubles at 24 and 32. At
        /// least 40 bytes are therefore needed, and multi-byte values use the platform's byte
        /// order.
        /// </summary>
        public override void DecodeData(byte[] rawGroup9Data)
        {
            int offset = 0;

            // Number Of Satellites
            this.NumberOfSatellites = rawGroup9Data[offset];
            offset += 1;

            // A priori PDOP
            this.APrioriPDOP = BitConverter.ToSingle(rawGroup9Data, offset);
            offset += 4;

            // Computed Antenna Seperation
            this.ComputedAntennaSeperation = BitConverter.ToSingle(rawGroup9Data, offset);
            offset += 4;

            // Solution Status
            this.SolutionStatus = rawGroup9Data[offset];
            offset += 1;

            // Array of PRN Assignment
            Array.Copy(rawGroup9Data, offset, this.PRNAssignment, 0, PRN_ASSIGNMENT_LENGTH);
            // The copy above takes exactly PRN_ASSIGNMENT_LENGTH bytes and throws if fewer remain,
            // so the offset advances by the same constant to reach the cycle slip flag at 22.
            offset += PRN_ASSIGNMENT_LENGTH;

            // Cycle Slip Flag
            this.CycleSlipFlag = BitConverter.ToUInt16(rawGroup9Data, offset);
            offset += 2;

            // Gams Heading
            this.GAMSHeading = BitConverter.ToDouble(rawGroup9Data, offset);
            offset += 8;

            // Gams Heading RMS Error
            this.GAMSHeadingRMSError = BitConverter.ToDouble(rawGroup9Data, offset);
        }
    }
}
