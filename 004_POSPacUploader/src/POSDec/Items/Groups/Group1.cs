/*
 * Holds one decoded navigation solution record: position, velocity, attitude, angular rates,
 * accelerations and an alignment status byte. DecodeData fills the public fields by reading
 * fixed-width values at consecutive offsets of a raw byte array. ToString then writes those fields
 * as one delimited row whose columns line up with the names produced by HeaderString. A column is
 * identified only by its position, so the field order in DecodeData, HeaderString and ToString
 * must stay in step. Header and data rows share the single separator taken from
 * POSDecoder.DataDelimiter.
 */
using POSDec.Common;
using System;
using System.Globalization;
using System.Text;

namespace POSDec.Items.Groups
{
    /// <summary>
    /// Derives from ItemData and overrides PAD_LENGTH, HeaderString, ToString and DecodeData. The
    /// raw layout it decodes is 101 bytes: 3 doubles, 3 floats, 4 doubles, 8 floats and a final
    /// byte (24 + 12 + 32 + 32 + 1).
    /// </summary>
    class Group1 : ItemData
    {
        /// <summary>
        /// Doubles take 8 bytes and floats 4 in the raw data. Changing a field's type here shifts
        /// every later offset in DecodeData unless the matching increment changes too.
        /// </summary>
        public double Latitude;
        public double Longitude;
        public double Altitude;
        public float NorthVelocity;
        public float EastVelocity;
        public float DownVelocity;
        public double Roll;
        public double Pitch;
        public double Heading;
        public double WanderAngle;
        public float TrackAngle;
        public float Speed;
        public float LongitudinalAngularRate;
        public float TransverseAngularRate;
        public float DownAngularRate;
        public float LongitudinalAcceleration;
        public float TransverseAcceleration;
        public float DownAcceleration;
        public byte AlignmentStatus;

        /// <summary>
        /// Returns 1 for this record type. The value is handed to ItemData, and this class does not
        /// read it itself.
        /// </summary>
        public override int PAD_LENGTH
        {
            get
            {
                return 1;
            }
        }

        /// <summary>
        /// Column names come out in the same order as ToString writes values: 19 names joined by
        /// the delimiter, with none after the last. A header line and a data line therefore split
        /// into the same number of columns.
        /// </summary>
        public override string HeaderString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("Latitude");
            builder.Append(POSDecoder.DataDelimiter);
            builder.Append("Longitude");
            builder.Append(POSDecoder.DataDelimiter);
            builder.Append("Altitude");
            builder.Append(POSDecoder.DataDelimiter);
            builder.Append("North Velocity");
            builder.Append(POSDecoder.DataDelimiter);
            builder.Append("East Velocity");
            builder.Append(POSDecoder.DataDelimiter);
            builder.Append("Down Velocity");
            builder.Append(POSDecoder.DataDelimiter);
            builder.Append("Roll");
            builder.Append(POSDecoder.DataDelimiter);
            builder.Append("Pitch");
            builder.Append(POSDecoder.DataDelimiter);
            builder.Append("Heading");
            builder.Append(POSDecoder.DataDelimiter);
            builder.Append("Wander Angle");
            builder.Append(POSDecoder.DataDelimiter);
            builder.Append("Track Angle");
            builder.Append(POSDecoder.DataDelimiter);
            builder.Append("Speed");
            builder.Append(POSDecoder.DataDelimiter);
            builder.Append("Longitudinal Angular Rate");
            builder.Append(POSDecoder.DataDelimiter);
            builder.Append("Transverse Angular Rate");
            builder.Append(POSDecoder.DataDelimiter);
            builder.Append("Down Angular Rate");
            builder.Append(POSDecoder.DataDelimiter);
            builder.Append("Longitudinal Acceleration");
            builder.Append(POSDecoder.DataDelimiter);
            builder.Append("Transverse Acceleration");
            builder.Append(POSDecoder.DataDelimiter);
            builder.Append("Down Acceleration");
            builder.Append(POSDecoder.DataDelimiter);
            builder.Append("Alignment Status");
            return builder.ToString();
        }
        /// <summary>
        /// Writes the 19 field values in header order, separated by the delimiter, with no trailing
        /// delimiter.
        /// </summary>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            // InvariantCulture makes the output the same whatever the machine's culture settings,
            // for example 45.5 rather than 45,5. Every floating value in this method is formatted
            // this way.
            builder.Append(Latitude.ToString(CultureInfo.InvariantCulture));
            builder.Append(POSDecoder.DataDelimiter);
            builder.Append(Longitude.ToString(CultureInfo.InvariantCulture));
            builder.Append(POSDecoder.DataDelimiter);
            builder.Append(Altitude.ToString(CultureInfo.InvariantCulture));
            builder.Append(POSDecoder.DataDelimiter);
            builder.Append(NorthVelocity.ToString(CultureInfo.InvariantCulture));
            builder.Append(POSDecoder.DataDelimiter);
            builder.Append(EastVelocity.ToString(CultureInfo.InvariantCulture));
            builder.Append(POSDecoder.DataDelimiter);
            builder.Append(DownVelocity.ToString(CultureInfo.InvariantCulture));
            builder.Append(POSDecoder.DataDelimiter);
            builder.Append(Roll.ToString(CultureInfo.InvariantCulture));
            builder.Append(POSDecoder.DataDelimiter);
            builder.Append(Pitch.ToString(CultureInfo.InvariantCulture));
            builder.Append(POSDecoder.DataDelimiter);
            builder.Append(Heading.ToString(CultureInfo.InvariantCulture));
            builder.Append(POSDecoder.DataDelimiter);
            builder.Append(WanderAngle.ToString(CultureInfo.InvariantCulture));
            builder.Append(POSDecoder.DataDelimiter);
            builder.Append(TrackAngle.ToString(CultureInfo.InvariantCulture));
            builder.Append(POSDecoder.DataDelimiter);
            builder.Append(Speed.ToString(CultureInfo.InvariantCulture));
            builder.Append(POSDecoder.DataDelimiter);
            builder.Append(LongitudinalAngularRate.ToString(CultureInfo.InvariantCulture));
            builder.Append(POSDecoder.DataDelimiter);
            builder.Append(TransverseAngularRate.ToString(CultureInfo.InvariantCulture));
            builder.Append(POSDecoder.DataDelimiter);
            builder.Append(DownAngularRate.ToString(CultureInfo.InvariantCulture));
            builder.Append(POSDecoder.DataDelimiter);
            builder.Append(LongitudinalAcceleration.ToString(CultureInfo.InvariantCulture));
            builder.Append(POSDecoder.DataDelimiter);
            builder.Append(TransverseAcceleration.ToString(CultureInfo.InvariantCulture));
            builder.Append(POSDecoder.DataDelimiter);
            builder.Append(DownAcceleration.ToString(CultureInfo.InvariantCulture));
            builder.Append(POSDecoder.DataDelimiter);
            // The byte is appended as its integer value, for example 3, not as a character.
            builder.Append(AlignmentStatus);
            return builder.ToString();
        }

        /// <summary>
        /// Reads the fields in fixed order, using tmpByteCounter as a running offset so each read
        /// starts where the previous one ended. BitConverter reads in the host's byte order. The
        /// array must hold at least 101 bytes, the last read being AlignmentStatus at offset 100. A
        /// shorter array makes BitConverter or the indexer throw, and fields assigned before that
        /// point stay overwritten.
        /// </summary>
        public override void DecodeData(byte[] rawGroup1Data)
        {
            int tmpByteCounter = 0;

            // Offsets traced: Latitude at 0, Longitude at 8, Altitude at 16, then the three
            // velocities at 24, 28 and 32.
            Latitude = BitConverter.ToDouble(rawGroup1Data, tmpByteCounter);
            tmpByteCounter += 8;

            Longitude = BitConverter.ToDouble(rawGroup1Data, tmpByteCounter);
            tmpByteCounter += 8;

            Altitude = BitConverter.ToDouble(rawGroup1Data, tmpByteCounter);
            tmpByteCounter += 8;

            NorthVelocity = BitConverter.ToSingle(rawGroup1Data, tmpByteCounter);
            tmpByteCounter += 4;

            EastVelocity = BitConverter.ToSingle(rawGroup1Data, tmpByteCounter);
            tmpByteCounter += 4;

            DownVelocity = BitConverter.ToSingle(rawGroup1Data, tmpByteCounter);
            tmpByteCounter += 4;

            // The attitude doubles start at offset 36: Roll at 36, Pitch at 44, Heading at 52 and
            // WanderAngle at 60.
            Roll = BitConverter.ToDouble(rawGroup1Data, tmpByteCounter);
            tmpByteCounter += 8;

            Pitch = BitConverter.ToDouble(rawGroup1Data, tmpByteCounter);
            tmpByteCounter += 8;
            Heading = BitConverter.ToDouble(rawGroup1Data, tmpByteCounter);
            tmpByteCounter += 8;

            WanderAngle = BitConverter.ToDouble(rawGroup1Data, tmpByteCounter);
            tmpByteCounter += 8;

            // The eight floats from here run from offset 68 (TrackAngle) to 96 (DownAcceleration),
            // 4 bytes apart.
            TrackAngle = BitConverter.ToSingle(rawGroup1Data, tmpByteCounter);
            tmpByteCounter += 4;

            Speed = BitConverter.ToSingle(rawGroup1Data, tmpByteCounter);
            tmpByteCounter += 4;

            LongitudinalAngularRate = BitConverter.ToSingle(rawGroup1Data, tmpByteCounter);
            tmpByteCounter += 4;

            TransverseAngularRate = BitConverter.ToSingle(rawGroup1Data, tmpByteCounter);
            tmpByteCounter += 4;

            DownAngularRate = BitConverter.ToSingle(rawGroup1Data, tmpByteCounter);
            tmpByteCounter += 4;

            LongitudinalAcceleration = BitConverter.ToSingle(rawGroup1Data, tmpByteCounter);
            tmpByteCounter += 4;

            TransverseAcceleration = BitConverter.ToSingle(rawGroup1Data, tmpByteCounter);
            tmpByteCounter += 4;

            DownAcceleration = BitConverter.ToSingle(rawGroup1Data, tmpByteCounter);
            tmpByteCounter += 4;

            // Read at offset 100. The counter is not advanced afterwards because nothing follows.
            AlignmentStatus = rawGroup1Data[tmpByteCounter];
        }
    }
}
