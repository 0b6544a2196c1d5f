/*
 * Scans a binary file for group and message records, decodes only those whose IDs the caller asks
 * for, and returns them in file order. A 4-byte window is compared with two header constants. On a
 * match the code reads the ID, byte count and body; on a miss the window slides one byte forward.
 */
using System;
using System.Collections.Generic;
using POSDec.Items;
using POSDec.Items.Groups;

namespace POSDec
{
    public class POSDecoder
    {
        /// <summary>
        /// Shared by every HeaderString and ToString, so changing it affects all later output rows.
        /// </summary>
        public static char DataDelimiter = ',';
        /// <summary>
        /// Compared with the window bytes as BitConverter reads them in host byte order. On a
        /// little-endian host these match the start bytes kept by Group and Message.
        /// </summary>
        private const Int32 INT_GRP_HEADER = 0x50524724;
        private const Int32 INT_MSG_HEADER = 0x47534D24;

        public List<Item> DecodePOSFile(string filePath, List<int> groupsToExtract, List<int> messagesToExtract)
        {
            System.IO.FileInfo groupFileInfo = new System.IO.FileInfo(filePath);

            List<Item> itemList = new List<Item>();

            using System.IO.FileStream groupStream = groupFileInfo.Open(System.IO.FileMode.Open, System.IO.FileAccess.Read);

            byte[] headerBytes = new byte[4];

            bool hasMoreData = true;

            bool isGroup = false;
            bool isMessage = false;

            hasMoreData = groupStream.Read(headerBytes, 0, 4) != 0;

            while(hasMoreData)
            {
                Int32 curHeader = BitConverter.ToInt32(headerBytes, 0);
                isGroup = (curHeader == INT_GRP_HEADER);
                isMessage = (curHeader == INT_MSG_HEADER);

                if (isGroup || isMessage)
                {
                    Byte[] itemIDBytes = new byte[2];
                    groupStream.Read(itemIDBytes, 0, 2);
                    UInt16 itemID = BitConverter.ToUInt16(itemIDBytes, 0);

                    Byte[] itemByteCountBytes = new byte[2];

                    groupStream.Read(itemByteCountBytes, 0, 2);

                    UInt16 itemByteCount = BitConverter.ToUInt16(itemByteCountBytes, 0);

                    Byte[] allItemBytes = new byte[itemByteCount];

                    // A body cut short by end of file stops the scan, and records already decoded
                    // are still returned.
                    if (groupStream.ReadAtLeast(allItemBytes, itemByteCount, false) < itemByteCount)
                    {
                        break;
                    }

                    Item item = null;

                    // Unrequested records are skipped, but their bytes are already consumed, so
                    // scanning resumes after them.
                    bool relevantGroup = isGroup && groupsToExtract.Contains(itemID);
                    bool relevantMsg = isMessage && messagesToExtract.Contains(itemID);

                    if (relevantGroup)
                    {
                        item = new Group(itemID, itemByteCount, allItemBytes);
                    }
                    if (relevantMsg)
                    {
                        item = new Items.Messages.Message(itemID, itemByteCount, allItemBytes);
                    }

                    if (item != null)
                    {
                        itemList.Add(item);
                    }                    
                }
                else
                {
                    // Reading 4 bytes and then seeking back 3 moves the window by one byte, so a
                    // header starting at any offset is found.
                    groupStream.Seek(-3, System.IO.SeekOrigin.Current);
                }
                // The loop ends when fewer than 4 bytes remain to fill a window.
                hasMoreData = groupStream.Read(headerBytes, 0, 4) > 3;
            }
            groupStream.Close();

            return itemList;
        }       
    }
}
