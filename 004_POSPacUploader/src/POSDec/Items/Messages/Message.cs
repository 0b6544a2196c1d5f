/*
 * Wraps one message record. The constructor reads a 2-byte transaction number from the body and
 * chooses a decoder by message ID. It passes that decoder the bytes between the transaction number
 * and the pad plus 4-byte footer, then fills the Item fields and runs VerifyChecksum. IDs other
 * than 0, 20 and 56 leave MessageData null and skip the checksum, and ToString then prints an
 * error column.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace POSDec.Items.Messages
{
	public class Message : Item
	{
		private static readonly Byte[] MESSAGE_START_BYTES = new Byte[] { 0x24, 0x4D, 0x53, 0x47 };

		private const int CONST_MESSAGE_BYTE_COUNT = 4;

		public ItemData MessageData;

		private UInt16 m_TransactionNumber;

        private const string DECODE_ERROR_MSG = "Message data could not be decoded.";

        public Message(UInt16 messageID, UInt16 messageByteCount, Byte[] allMessageBytes)
		{
			this.Start = MESSAGE_START_BYTES;
			this.ByteCount = messageByteCount;
			this.Id = messageID;

			// The transaction number occupies body bytes 0 and 1. A body shorter than 2 bytes
			// makes Array.Copy throw.
			byte[] transactionBytes = new byte[2];

			Array.Copy(allMessageBytes, transactionBytes, 2);

			m_TransactionNumber = BitConverter.ToUInt16(transactionBytes, 0);


            if (!MapData(messageID))
                return;

			//The pad length is HIGHLY dependent on the message ID
			this.Pad = new Byte[MessageData.PAD_LENGTH];

			List<Byte> messageByteList = new List<Byte>(allMessageBytes);

			int lenOfPadPlusChecksum = MessageData.PAD_LENGTH + Item.FOOTER_BYTE_COUNT;

			messageByteList.RemoveRange(messageByteList.Count - lenOfPadPlusChecksum, lenOfPadPlusChecksum);

			// Data keeps the transaction bytes, so VerifyChecksum sums them along with the decoded
			// fields. For example, 40 body bytes with PAD_LENGTH 2 leave 34 here.
			this.Data = messageByteList.ToArray();

			messageByteList.RemoveRange(0, 2);

			// In that example the decoder receives 32 bytes, starting at its own first field.
			MessageData.DecodeData(messageByteList.ToArray()); 

			//Get the checksum
			Byte[] checksumBytes = new Byte[sizeof(UInt16)];

			for (int i = 0; i < checksumBytes.Length; i++)
			{
				checksumBytes[i] = allMessageBytes[allMessageBytes.Length - FOOTER_BYTE_COUNT + i];
			}

			this.CheckSum = BitConverter.ToUInt16(checksumBytes, 0);

			// Needs Start, Id, ByteCount, Data, Pad and CheckSum to be set beforehand.
			VerifyChecksum();


        }

		public override string ToVerboseString()
		{
			return "MSG" + Id.ToString() + POSDecoder.DataDelimiter + ToString();
		}

		/// <summary>
		/// The row starts with the transaction number, followed by the decoder's columns or one
		/// error column.
		/// </summary>
		public override string ToString()
		{
            if (MessageData != null)
			    return m_TransactionNumber.ToString() + POSDecoder.DataDelimiter + MessageData.ToString();
            else
                return m_TransactionNumber.ToString() + POSDecoder.DataDelimiter + DECODE_ERROR_MSG;
        }




        /// <summary>
        /// This is the part that was included to enable the decoding of various Message ID and variable lengths
        /// </summary>
        /// <param name="messageID"></param>
        private bool MapData(ushort messageID)
        {
            switch (messageID)
            {
                //Message 0: Parameter Acceptance
                case 0:
                    this.MessageData = new Message0();
                    return true;
                //Message 20: User Specified Parameters
                case 20:
                    this.MessageData = new Message20();
                    return true;
                //Message 56: Time of Day
                case 56:
                    this.MessageData = new Message56();
                    return true;
                //Unknown message ID; do not construct MessageData
                default:
                    return false;
            }
        }

    }
}
