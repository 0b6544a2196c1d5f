using System;
using System.Text;
using System.Linq;

namespace POSDec.Items.Messages
{
    /// <summary>
    /// The body is 37 bytes: MessageID at 0, ResponseCode at 2, NewParameterStatus at 4 and
    /// ParameterName from 5 to 36.
    /// </summary>
    internal class Message0 : ItemData
    {
        private const int PARAMETER_NAME_LENGTH = 32;

        public UInt16 MessageID;    //"The identifier of the message (message type) being accepted/rejected."
        public UInt16 ResponseCode;     //"0 - Occurs if the message contains several parameters and one parameter conflicts with another parameter in the last accepted message in the same set (i.e.,configuration file."
        public byte NewParameterStatus;     //"0 - No information present. Parameters are unchanged in the receiver."
        public Char[] ParameterName = new Char[PARAMETER_NAME_LENGTH];

        public override string HeaderString()
        {
            StringBuilder strBuilder = new StringBuilder();

            return strBuilder.ToString();
        }

        public override int PAD_LENGTH
        {
            get
            {
                // The body of 37 plus the 2 transaction bytes is 39, and one pad byte brings it to
                // 40.
                return 1;
            }
        }

        public override string ToString()
        {
            StringBuilder strBuilder = new StringBuilder();

            strBuilder.Append(MessageID);
            strBuilder.Append(POSDecoder.DataDelimiter);
            strBuilder.Append(ResponseCode);
            strBuilder.Append(POSDecoder.DataDelimiter);
            strBuilder.Append(NewParameterStatus);
            strBuilder.Append(POSDecoder.DataDelimiter);

            // Drops every '\0', so a name padded with nulls prints at its real length.
            var paramNameCopy = new string(ParameterName.Where(currChar => currChar != '\0').ToArray());

            strBuilder.Append(paramNameCopy);

            return strBuilder.ToString();
        }

        public override void DecodeData(byte[] rawMessage0Data)
        {
            int processingIterator = 0;

            MessageID = BitConverter.ToUInt16(rawMessage0Data, processingIterator);
            processingIterator += sizeof(UInt16);

            ResponseCode = BitConverter.ToUInt16(rawMessage0Data, processingIterator);
            processingIterator += sizeof(UInt16);

            NewParameterStatus = rawMessage0Data[processingIterator];
            processingIterator += sizeof(byte);

            // rawMessage0Data needs at least 37 bytes, or Array.Copy throws.
            Array.Copy(rawMessage0Data, processingIterator, ParameterName, 0, PARAMETER_NAME_LENGTH);
        }
    }
}
