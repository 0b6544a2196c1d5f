using System;
using System.Collections.Generic;

namespace POSDec.Items
{
    /// <summary>
    /// Common frame for messages and groups. VerifyChecksum sums the parts in this order: Start,
    /// Id, ByteCount, Data, Pad, CheckSum, End.
    /// </summary>
    public class Item
    {
        public Byte[] Start;

        //Per the data format described in the ICD: "This element contains the byte count in a message. The bytecount is a 16-bit word. Messages are limited to 16K bytes/message."
        public UInt16 ByteCount;

        //The variable message field containing message data. Fitting the description from the ICD for Imagery Events and Event Group Identifier Broadcast messages:
        //- "A raw trigger event message sent from MMS and center time of image frame."
        //- "...Other monitor data may be added to this message in the future."
        //The byte count of this property is variable.
        public Byte[] Data;

        public Byte[] Pad;

        /// <summary>
        /// Every item shares this one static array, so writing into End in place changes it for all
        /// items.
        /// </summary>
        public Byte[] End = END_BYTES;
        private static readonly Byte[] END_BYTES = new Byte[] { 0x24, 0x23 };

        //This is a 16-bit word that checks only the data in the message. The checksum is calculated: sum (Y 216) = 0. The inputs from the previous 8-byte sequences in the variable message are included and added to calculate
        //the checksum. The sum is truncated to 16 bits and tested as 0.
        public UInt16 CheckSum;

        //Per the data format described in the ICD: "The Message ID is a 16-bit binary word (64 predefined messages).
        public UInt16 Id;

        //internal property for MSGPad and GRPPad
        internal const int CHECKSUM_BYTE_COUNT = 2;
        /// <summary>
        /// This is the checksum (2) plus End (2). Message uses it to find the checksum at Length -
        /// 4.
        /// </summary>
        internal const int FOOTER_BYTE_COUNT = 4;

        public bool Valid;

        /// <summary>
        /// Calculate the checksum based on the items bytes.  Updates which ever property is the checksum to either true or false.
        /// </summary>
        public void VerifyChecksum()
        {
            List<Byte> messageByteList = new List<byte>();

            messageByteList.AddRange(Start);
            messageByteList.AddRange(BitConverter.GetBytes(Id));
            messageByteList.AddRange(BitConverter.GetBytes(ByteCount));
            messageByteList.AddRange(Data);

            messageByteList.AddRange(Pad);
            messageByteList.AddRange(BitConverter.GetBytes(CheckSum));
            messageByteList.AddRange(End);


            // Int16 addition wraps unchecked, which gives the 16-bit truncation. For example,
            // 0x7FFF + 1 gives -32768.
            Int16 checkSumVal = 0;
            // The loop steps two bytes at a time, so the list must hold an even count. With an odd
            // count, ToInt16 at the last index throws.
            for (int i = 0; i < messageByteList.Count; i += 2)
            {
                checkSumVal += BitConverter.ToInt16(messageByteList.ToArray(), i);

            }

            Valid = (checkSumVal == 0);
        }


        public virtual string ToVerboseString()
        {
            return "ITM" + ToString();
        }

        public virtual string HeaderString()
        {
            return "Item ID";
        }

        public override string ToString()
        {
            return Id.ToString();
        }
    }
}
