/*
 * Decodes a 17-byte block describing disk logging. It holds three unsigned 32-bit kilobyte counts
 * and a 32-bit float of remaining logging time, each four bytes, followed by a one-byte logging
 * state. HeaderString and ToString emit the five fields in the same order, joined by
 * POSDecoder.DataDelimiter, so columns and values line up.
 */
using System;
using System.Text;

namespace POSDec.Items.Groups
{
    class Group8 : ItemData
    {
        public uint DiskKbytesRemaining;
        public uint DiskKbytesLogged;
        /// <summary>
        /// This is a float, not a uint like its neighbours, but it still occupies four bytes, at
        /// bytes 8 to 11.
        /// </summary>
        public float DiskLoggingTimeRemaining;
        public uint DiskKbytesTotal;
        public byte LoggingState;

        public override int PAD_LENGTH
        {
            get
            {
                return 1;
            }
        }

        public override string HeaderString()
        {
            StringBuilder resultString = new StringBuilder();

            resultString.Append("Disk Kbytes Remaining");
            resultString.Append(POSDecoder.DataDelimiter);
            resultString.Append("Disk Kbytes Logged");
            resultString.Append(POSDecoder.DataDelimiter);
            resultString.Append("Disk Logging Time Remaining");
            resultString.Append(POSDecoder.DataDelimiter);
            resultString.Append("Disk Kbytes Total");
            resultString.Append(POSDecoder.DataDelimiter);
            resultString.Append("Logging State");

            return resultString.ToString();
        }

        public override string ToString()
        {
            StringBuilder resultString = new StringBuilder();

            resultString.Append(this.DiskKbytesRemaining);
            resultString.Append(POSDecoder.DataDelimiter);
            resultString.Append(this.DiskKbytesLogged);
            resultString.Append(POSDecoder.DataDelimiter);
            // The float is formatted with the current culture, so its decimal separator can differ
            // between machines.
            resultString.Append(this.DiskLoggingTimeRemaining);
            resultString.Append(POSDecoder.DataDelimiter);
            resultString.Append(this.DiskKbytesTotal);
            resultString.Append(POSDecoder.DataDelimiter);
            // LoggingState is appended as a number from 0 to 255.
            resultString.Append(this.LoggingState);

            return resultString.ToString();
        }

        /// <summary>
        /// Offsets run 0, 4, 8, 12 and 16; input under 17 bytes makes BitConverter or the array
        /// indexer throw.
        /// </summary>
        public override void DecodeData(byte[] rawGroup8Data)
        {
            int offset = 0;

            // Disk Kbytes Remaining
            this.DiskKbytesRemaining = BitConverter.ToUInt32(rawGroup8Data, offset);
            offset += 4;

            // Disk Kbytes Logged
            this.DiskKbytesLogged = BitConverter.ToUInt32(rawGroup8Data, offset);
            offset += 4;

            // Disk Logging Time Remaining
            this.DiskLoggingTimeRemaining = BitConverter.ToSingle(rawGroup8Data, offset);
            offset += 4;

            // Disk Kbytes Total
            this.DiskKbytesTotal = BitConverter.ToUInt32(rawGroup8Data, offset);
            offset += 4;

            // Logging State
            this.LoggingState = rawGroup8Data[offset];
        }
    }
}
