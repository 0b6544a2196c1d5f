/*
 * Decodes the body of message ID 20, as mapped in Message.MapData, into three byte settings,
 * eighteen floats for lever arms and mounting angles, and one trailing byte, then renders them as
 * a delimited row. DecodeData walks the bytes in a fixed order with a running offset and reaches
 * offset 75 for the final byte, so the body must hold at least 76 bytes. HeaderString and ToString
 * list the same 22 columns in the same order, so adding or moving a field means changing all three
 * methods together.
 */
using System;
using System.Text;

namespace POSDec.Items.Messages
{
    internal class Message20 : ItemData
    {
        /// <summary>
        /// Offset 0 of the decoded body. DistanceType follows at 1 and AutoStartSelect at 2, each a
        /// single byte.
        /// </summary>
        public Byte TimeTypes;  //"Defines what time stamps are to be recorded in the data output."
        public Byte DistanceType;   //"Defines which measurement is to be recorded in the distance tag field of all data output messages."
        public Byte AutoStartSelect;    //"Must be enabled/disabled before an auto start trigger event is received to be operational."

        //"This is a three-dimensional vector, the lever arm, which represents the distance and direction of the shift from the IMU center to the reference point in the IMU body frame."
        //Lever Arms	
        public float REFToIMUXLeverArm;
        /// <summary>
        /// The X component sits at offset 3, this Y component at 7 and Z at 11, each a 4-byte
        /// float.
        /// </summary>
        public float REFToIMUYLeverArm;
        public float REFToIMUZLeverArm;
        /// <summary>
        /// The PRI lever arm components sit at offsets 15, 19 and 23 for X, Y and Z.
        /// </summary>
        public float REFToPRIXLeverArm;
        public float REFToPRIYLeverArm;
        public float REFToPRIZLeverArm;
        /// <summary>
        /// The AUX1 lever arm components sit at offsets 27, 31 and 35.
        /// </summary>
        public float REFToAUX1XLeverArm;
        public float REFToAUX1YLeverArm;
        public float REFToAUX1ZLeverArm;
        /// <summary>
        /// The AUX2 lever arm components sit at offsets 39, 43 and 47.
        /// </summary>
        public float REFToAUX2XLeverArm;
        public float REFToAUX2YLeverArm;
        public float REFToAUX2ZLeverArm;

        //"The angle from the positive reference axis to the positive IMU axis, about the specified reference axis."
        //IMU Mounting	
        public float IMUWRTREFXMountingAngle;
        /// <summary>
        /// The IMU wrt REF angles sit at offsets 51 (X), 55 (this Y) and 59 (Z).
        /// </summary>
        public float IMUWRTREFYMountingAngle;
        public float IMUWRTREFZMountingAngle;

        //"The angle from the positive IMU sensor axis to the positive vehicle axis, about the specified sensor axis."
        //IMU Vehicle Mount	
        public float IMUWRTVEHXMountingAngle;
        /// <summary>
        /// The IMU wrt vehicle angles sit at X 63, this Y 67 and Z 71.
        /// </summary>
        public float IMUWRTVEHYMountingAngle;
        public float IMUWRTVEHZMountingAngle;

        //"The parameter describes the multipath environment."
        public Byte MultiPathEnvironment;

        /// <summary>
        /// Two pad bytes. Message removes these plus the 4-byte footer from the end of the body
        /// before calling DecodeData.
        /// </summary>
        public override int PAD_LENGTH
        {
            get
            {
                return sizeof(Int16);
            }
        }

        /// <summary>
        /// Every label, the last one included, is followed by the delimiter, while ToString ends
        /// with the multipath value and no delimiter after it.
        /// </summary>
        public override string HeaderString()
        {
            StringBuilder strBuilder = new StringBuilder();

            strBuilder.Append("Time Types");
            strBuilder.Append(POSDecoder.DataDelimiter);
            strBuilder.Append("Distance Type");
            strBuilder.Append(POSDecoder.DataDelimiter);
            strBuilder.Append("Auto Start");
            strBuilder.Append(POSDecoder.DataDelimiter);

            //Lever Arms
            strBuilder.Append("Ref to IMU X LA");
            strBuilder.Append(POSDecoder.DataDelimiter);
            strBuilder.Append("Ref to IMU Y LA");
            strBuilder.Append(POSDecoder.DataDelimiter);
            strBuilder.Append("Ref to IMU Z LA");
            strBuilder.Append(POSDecoder.DataDelimiter);

            strBuilder.Append("Ref to PRI X LA");
            strBuilder.Append(POSDecoder.DataDelimiter);
            strBuilder.Append("Ref to PRI Y LA");
            strBuilder.Append(POSDecoder.DataDelimiter);
            strBuilder.Append("Ref to PRI Z LA");
            strBuilder.Append(POSDecoder.DataDelimiter);

            strBuilder.Append("Ref to AUX1 X LA");
            strBuilder.Append(POSDecoder.DataDelimiter);
            strBuilder.Append("Ref to AUX1 Y LA");
            strBuilder.Append(POSDecoder.DataDelimiter);
            strBuilder.Append("Ref to AUX1 Z LA");
            strBuilder.Append(POSDecoder.DataDelimiter);
            
            strBuilder.Append("Ref to AUX2 X LA");
            strBuilder.Append(POSDecoder.DataDelimiter);
            strBuilder.Append("Ref to AUX2 Y LA");
            strBuilder.Append(POSDecoder.DataDelimiter);
            strBuilder.Append("Ref to AUX2 Z LA");
            strBuilder.Append(POSDecoder.DataDelimiter);

            //IMU Mount
            strBuilder.Append("X IMU wrt Ref MA");
            strBuilder.Append(POSDecoder.DataDelimiter);
            strBuilder.Append("Y IMU wrt Ref MA");
            strBuilder.Append(POSDecoder.DataDelimiter);
            strBuilder.Append("Z IMU wrt Ref MA");
            strBuilder.Append(POSDecoder.DataDelimiter);

            //IMU Vehicle Mount
            strBuilder.Append("X REF wrt VEH MA");
            strBuilder.Append(POSDecoder.DataDelimiter);
            strBuilder.Append("Y REF wrt VEH MA");
            strBuilder.Append(POSDecoder.DataDelimiter);
            strBuilder.Append("Z REF wrt VEH MA");
            strBuilder.Append(POSDecoder.DataDelimiter);

            strBuilder.Append("Multipath Environment");
            strBuilder.Append(POSDecoder.DataDelimiter);

            return strBuilder.ToString();
        }

        /// <summary>
        /// Values are written in the same order as HeaderString's labels, and floats use
        /// StringBuilder's default formatting for the current culture.
        /// </summary>
        public override string ToString()
        {
            StringBuilder strBuilder = new StringBuilder();

            // The byte casts leave the values unchanged, so the first three columns print as plain
            // integers from 0 to 255.
            strBuilder.Append((byte)TimeTypes);
            strBuilder.Append(POSDecoder.DataDelimiter);

            strBuilder.Append((byte)DistanceType);
            strBuilder.Append(POSDecoder.DataDelimiter);

            strBuilder.Append(AutoStartSelect);
            strBuilder.Append(POSDecoder.DataDelimiter);

            //Lever Arms
            strBuilder.Append(REFToIMUXLeverArm);
            strBuilder.Append(POSDecoder.DataDelimiter);
            strBuilder.Append(REFToIMUYLeverArm);
            strBuilder.Append(POSDecoder.DataDelimiter);
            strBuilder.Append(REFToIMUZLeverArm);
            strBuilder.Append(POSDecoder.DataDelimiter);

            strBuilder.Append(REFToPRIXLeverArm);
            strBuilder.Append(POSDecoder.DataDelimiter);
            strBuilder.Append(REFToPRIYLeverArm);
            strBuilder.Append(POSDecoder.DataDelimiter);
            strBuilder.Append(REFToPRIZLeverArm);
            strBuilder.Append(POSDecoder.DataDelimiter);

            strBuilder.Append(REFToAUX1XLeverArm);
            strBuilder.Append(POSDecoder.DataDelimiter);
            strBuilder.Append(REFToAUX1YLeverArm);
            strBuilder.Append(POSDecoder.DataDelimiter);
            strBuilder.Append(REFToAUX1ZLeverArm);
            strBuilder.Append(POSDecoder.DataDelimiter);

            strBuilder.Append(REFToAUX2XLeverArm);
            strBuilder.Append(POSDecoder.DataDelimiter);
            strBuilder.Append(REFToAUX2YLeverArm);
            strBuilder.Append(POSDecoder.DataDelimiter);
            strBuilder.Append(REFToAUX2ZLeverArm);
            strBuilder.Append(POSDecoder.DataDelimiter);

            //IMU mount
            strBuilder.Append(IMUWRTREFXMountingAngle);
            strBuilder.Append(POSDecoder.DataDelimiter);
            strBuilder.Append(IMUWRTREFYMountingAngle);
            strBuilder.Append(POSDecoder.DataDelimiter);
            strBuilder.Append(IMUWRTREFZMountingAngle);
            strBuilder.Append(POSDecoder.DataDelimiter);

            //IMU Vehicle Mount
            strBuilder.Append(IMUWRTVEHXMountingAngle);
            strBuilder.Append(POSDecoder.DataDelimiter);
            strBuilder.Append(IMUWRTVEHYMountingAngle);
            strBuilder.Append(POSDecoder.DataDelimiter);
            strBuilder.Append(IMUWRTVEHZMountingAngle);
            strBuilder.Append(POSDecoder.DataDelimiter);

            // The last column is written without a trailing delimiter, which ends the row.
            strBuilder.Append(MultiPathEnvironment);
            return strBuilder.ToString();
        }

        /// <summary>
        /// Uses a running offset so each field is read right after the previous one. The order of
        /// the reads defines the byte layout and must match the offsets noted on the fields.
        /// </summary>
        public override void DecodeData(byte[] rawMessage20Data)
        {
            int processingIterator = 0;

            //Time types
            TimeTypes = rawMessage20Data[processingIterator];
            // Single-byte reads advance by 1, so after the three settings the offset is 3.
            processingIterator += sizeof(byte);

            //Distance type
            DistanceType = rawMessage20Data[processingIterator];
            processingIterator += sizeof(byte);

            //Auto Start Select
            AutoStartSelect = rawMessage20Data[processingIterator];
            processingIterator += sizeof(byte);

            //Lever Arms
            REFToIMUXLeverArm = BitConverter.ToSingle(rawMessage20Data, processingIterator);
            // Each float read advances by 4, giving 3, 7 and 11 for the IMU arm and then 15 for
            // the PRI arm.
            processingIterator += sizeof(float);
            REFToIMUYLeverArm = BitConverter.ToSingle(rawMessage20Data, processingIterator);
            processingIterator += sizeof(float);
            REFToIMUZLeverArm = BitConverter.ToSingle(rawMessage20Data, processingIterator);
            processingIterator += sizeof(float);


            // The offset is 15 here. The PRI, AUX1 and AUX2 groups follow at 12-byte strides (15,
            // 27, 39).
            REFToPRIXLeverArm = BitConverter.ToSingle(rawMessage20Data, processingIterator);
            processingIterator += sizeof(float);
            REFToPRIYLeverArm = BitConverter.ToSingle(rawMessage20Data, processingIterator);
            processingIterator += sizeof(float);
            REFToPRIZLeverArm = BitConverter.ToSingle(rawMessage20Data, processingIterator);
            processingIterator += sizeof(float);


            REFToAUX1XLeverArm = BitConverter.ToSingle(rawMessage20Data, processingIterator);
            processingIterator += sizeof(float);
            REFToAUX1YLeverArm = BitConverter.ToSingle(rawMessage20Data, processingIterator);
            processingIterator += sizeof(float);
            REFToAUX1ZLeverArm = BitConverter.ToSingle(rawMessage20Data, processingIterator);
            processingIterator += sizeof(float);

            REFToAUX2XLeverArm = BitConverter.ToSingle(rawMessage20Data, processingIterator);
            processingIterator += sizeof(float);
            REFToAUX2YLeverArm = BitConverter.ToSingle(rawMessage20Data, processingIterator);
            processingIterator += sizeof(float);
            REFToAUX2ZLeverArm = BitConverter.ToSingle(rawMessage20Data, processingIterator);
            processingIterator += sizeof(float);

            //IMU Mount Angles
            IMUWRTREFXMountingAngle = BitConverter.ToSingle(rawMessage20Data, processingIterator);
            // Mount angles start at 51, after the twelve lever-arm floats (3 + 12*4 = 51).
            processingIterator += sizeof(float);
            IMUWRTREFYMountingAngle = BitConverter.ToSingle(rawMessage20Data, processingIterator);
            processingIterator += sizeof(float);
            IMUWRTREFZMountingAngle = BitConverter.ToSingle(rawMessage20Data, processingIterator);
            processingIterator += sizeof(float);

            //IMU Vehicle Mount Angles
            IMUWRTVEHXMountingAngle = BitConverter.ToSingle(rawMessage20Data, processingIterator);
            // Vehicle mount angles start at 63 (51 + 3*4).
            processingIterator += sizeof(float);
            IMUWRTVEHYMountingAngle = BitConverter.ToSingle(rawMessage20Data, processingIterator);
            processingIterator += sizeof(float);
            IMUWRTVEHZMountingAngle = BitConverter.ToSingle(rawMessage20Data, processingIterator);
            // After the last float the offset is 75 (63 + 3*4), where the multipath byte is read.
            // A body shorter than 76 bytes makes one of these reads throw.
            processingIterator += sizeof(float);

            //Multipath Environment
            MultiPathEnvironment = (Byte)(rawMessage20Data[processingIterator]);
        }
    }
}
