/*
 * Decodes one fixed-layout binary group of incremental velocities and angles plus IMU status
 * bytes, and renders it as a delimited text row. DecodeData fills the public fields from the raw
 * bytes, after which ToString emits them in the same order as the column names from HeaderString.
 * The two outputs must be kept in step when a field is added or moved.
 */
using System;
using System.Text;

namespace POSDec.Items.Groups
{
    class Group4 : ItemData
    {
        /// <summary>
        /// Raw signed 32-bit counts as read from the data; no scaling is applied anywhere in this
        /// class.
        /// </summary>
        public int XIncrementalVelocity;
        public int YIncrementalVelocity;
        public int ZIncrementalVelocity;
        public int XIncrementalAngle;
        public int YIncrementalAngle;
        public int ZIncrementalAngle;
        public byte DataStatus;
        public byte IMUType;
        public byte IMUDataRate;
        public ushort IMUStatus;

        public override int PAD_LENGTH
        {
            get
            {
                return 1;
            }
        }

        /// <summary>
        /// Ten column names in the same order as the values that ToString writes; adding a column
        /// here without one there shifts every later column.
        /// </summary>
        public override string HeaderString()
        {
            StringBuilder resultString = new StringBuilder();

            resultString.Append("X Incremental Velocity");
            resultString.Append(POSDecoder.DataDelimiter);
            resultString.Append("Y Incremental Velocity");
            resultString.Append(POSDecoder.DataDelimiter);
            resultString.Append("Z Incremental Velocity");
            resultString.Append(POSDecoder.DataDelimiter);
            resultString.Append("X Incremental Angle");
            resultString.Append(POSDecoder.DataDelimiter);
            resultString.Append("Y Incremental Angle");
            resultString.Append(POSDecoder.DataDelimiter);
            resultString.Append("Z Incremental Angle");
            resultString.Append(POSDecoder.DataDelimiter);
            resultString.Append("Data Status");
            resultString.Append(POSDecoder.DataDelimiter);
            resultString.Append("IMU Type");
            resultString.Append(POSDecoder.DataDelimiter);
            resultString.Append("IMU Data Rate");
            resultString.Append(POSDecoder.DataDelimiter);
            resultString.Append("IMU Status");

            return resultString.ToString();
        }

        /// <summary>
        /// Byte fields are appended as decimal numbers and the ushort status as an unsigned
        /// integer, so every value is plain numeric text.
        /// </summary>
        public override string ToString()
        {
            StringBuilder resultString = new StringBuilder();

            resultString.Append(this.XIncrementalVelocity);
            resultString.Append(POSDecoder.DataDelimiter);
            resultString.Append(this.YIncrementalVelocity);
            resultString.Append(POSDecoder.DataDelimiter);
            resultString.Append(this.ZIncrementalVelocity);
            resultString.Append(POSDecoder.DataDelimiter);
            resultString.Append(this.XIncrementalAngle);
            resultString.Append(POSDecoder.DataDelimiter);
            resultString.Append(this.YIncrementalAngle);
            resultString.Append(POSDecoder.DataDelimiter);
            resultString.Append(this.ZIncrementalAngle);
            resultString.Append(POSDecoder.DataDelimiter);
            resultString.Append(this.DataStatus);
            resultString.Append(POSDecoder.DataDelimiter);
            resultString.Append(this.IMUType);
            resultString.Append(POSDecoder.DataDelimiter);
            resultString.Append(this.IMUDataRate);
            resultString.Append(POSDecoder.DataDelimiter);
            resultString.Append(this.IMUStatus);

            return resultString.ToString();
        }

        /// <summary>
        /// Reads fields at fixed offsets from index 0 with BitConverter in the platform's byte
        /// order: six 4-byte integers at offsets 0 to 20, then the three status bytes at 24, 25 and
        /// 26, then the 2-byte status at 27. The array therefore needs at least 29 bytes, or an
        /// exception is thrown partway, leaving earlier fields already overwritten.
        /// </summary>
        public override void DecodeData(byte[] rawGroup4Data)
        {
            int offset = 0;

            // X Incremental Velocity
            this.XIncrementalVelocity = BitConverter.ToInt32(rawGroup4Data, offset);
            offset += 4;

            // Y Incremental Velocity
            this.YIncrementalVelocity = BitConverter.ToInt32(rawGroup4Data, offset);
            offset += 4;

            // Z Incremental Velocity
            this.ZIncrementalVelocity = BitConverter.ToInt32(rawGroup4Data, offset);
            offset += 4;

            // X Incremental Angle
            this.XIncrementalAngle = BitConverter.ToInt32(rawGroup4Data, offset);
            offset += 4;

            // Y Incremental Angle
            this.YIncrementalAngle = BitConverter.ToInt32(rawGroup4Data, offset);
            offset += 4;

            // Z Incremental Angle
            this.ZIncrementalAngle = BitConverter.ToInt32(rawGroup4Data, offset);
            offset += 4;

            // Data Status
            this.DataStatus = rawGroup4Data[offset];
            offset += 1;

            // IMU Type
            this.IMUType = rawGroup4Data[offset];
            offset += 1;

            // IMU Data Rate
            this.IMUDataRate = rawGroup4Data[offset];
            // Leaves the offset at 27 for the 2-byte status, the last field, after which no
            // further advance is needed.
            offset += 1;

            // IMU Status
            this.IMUStatus = BitConverter.ToUInt16(rawGroup4Data, offset);
        }
    }
}
