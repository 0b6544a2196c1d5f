/*
 * Decodes a binary POS file with POSDecoder and copies a few decoded records into a
 * PositionFileParseResult. The navigation solution (group 1) supplies latitude, longitude and
 * altitude. The system identification record (group 99) supplies model, product type, serial
 * number and IMU type. The network time message (56) supplies the mission start as Unix seconds.
 * The null-path and missing-file checks throw before decoding starts, but any failure while
 * decoding or reading fields makes ParsePositionFile return null, so the caller can carry on
 * without parsed metadata.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using POSDec;
using POSDec.Items;
using POSDec.Items.Groups;
using POSDec.Items.Messages;
using POSPacUploader.OperationControl.Interfaces;
using POSPacUploader.OperationControl.Models.OperationResultObjects;
using System.Linq;

namespace POSPacUploader.OperationControl.OperationUtils
{
    public class POSFileParser : IPositionFileParser
    {
        private const string DATE_DELIMITER = "-";
        private const string TIME_DELIMITER = ":";

        /// <summary>
        /// Group ids passed to the decoder as its filter and then walked again below; adding an id
        /// here does nothing unless the switch gets a matching case.
        /// </summary>
        List<int> _groupsToParse = new List<int>
                                    {
                                        // group 1 - POS Standard Navigation Solution
                                        1,
                                        
                                        // group 4 - POS Standard Deviations
                                        4,

                                        // group 99 - POS System Identification
                                        99
                                    };

        /// <summary>
        /// Message ids passed to the decoder; the loop below reads only id 56.
        /// </summary>
        List<int> _messagesToParse = new List<int>
                                    {
                                        // message 56 - Network Time
                                        56
                                    };

        /// <summary>
        /// Holds the items decoded by the latest call; each call replaces it, so every parse on one
        /// instance writes to this same field.
        /// </summary>
        List<Item> _itemList;

        public PositionFileParseResult ParsePositionFile(string posFilePath)
        {
            if(posFilePath == null)
            {
                throw new ArgumentNullException("POS file path is null");
            }

            if (!File.Exists(posFilePath))
            {
                throw new FileNotFoundException("POS file " + posFilePath + " not found");
            }

            PositionFileParseResult posfileParseOutcome = new PositionFileParseResult();

            POSDecoder decoder = new POSDecoder();
            Log.Instance.Debug("Starting to parse using POSDecoder");
            try
            {
                // Everything from here to the end of the try block is covered by the catch, so a
                // decoder failure, a cast to the wrong item type or a too-short field array all
                // end in a null result.
                _itemList = decoder.DecodePOSFile(posFilePath, _groupsToParse, _messagesToParse);
                // Each decoded group/message must be cast to its corresponding group or message object and referenced individually using its local structure.
                // Each item will contain a header, which contains information that is common across all items (items are groups and messages).
                foreach (var groupId in _groupsToParse)
                {
                    // Only the first decoded item with this id is used and later records of the
                    // same group are ignored; a missing group gives null, which the cast below
                    // keeps as null.
                    var result = _itemList.FirstOrDefault(x => x.Id == groupId);
                    Group group = (Group)result;

                    if (group != null)
                    {
                        ItemData group_data = group.GroupData;

                        switch(groupId)
                        {
                            case 1:
                                // The invariant culture makes the coordinates use a decimal point
                                // whatever the machine locale.
                                posfileParseOutcome.MissionLocation = new ProjectMissionLocation()
                                {
                                    Latitude = ((Group1)group_data).Latitude.ToString(CultureInfo.InvariantCulture),
                                    Longitude = ((Group1)group_data).Longitude.ToString(CultureInfo.InvariantCulture),
                                    Altitude = ((Group1)group_data).Altitude.ToString(CultureInfo.InvariantCulture)
                                };
                                break;
                            case 4:
                                // Skipping this for now as it has degrees value
                                break;
                            case 99:
                                // SystemVersion is a character array joined into one
                                // comma-separated string: field 0 is taken as the model, field 2
                                // as the serial number and field 7 as the IMU. Fewer than eight
                                // fields throws IndexOutOfRangeException, and the catch turns that
                                // into a null result.
                                String systemIdData = new String(((Group99)group_data).SystemVersion);
                                string[] hardwareInfoArray = systemIdData.Split(',');
                                posfileParseOutcome.ProductModel = hardwareInfoArray[0];
                                // Lower-casing first means a model containing APX in any letter
                                // case is classed as UAV; every other model is Generic.
                                if(posfileParseOutcome.ProductModel.ToLower().Contains("apx"))
                                {
                                    posfileParseOutcome.ProductType = "UAV";
                                }else
                                {
                                    posfileParseOutcome.ProductType = "Generic";
                                }
                                posfileParseOutcome.Product = posfileParseOutcome.ProductModel;
                                posfileParseOutcome.SerialNumber = hardwareInfoArray[2].Replace("S/N", "");
                                posfileParseOutcome.IMUType = hardwareInfoArray[7].Replace("IMU", "");
                                break;
                        }
                    }
                }

                foreach (var messageId in _messagesToParse)
                {
                    var result = _itemList.FirstOrDefault(x => x.Id == messageId);
                    Message message = (Message)result;

                    if (message != null && messageId == 56)
                    {
                        Message56 message_data = (Message56)message.MessageData;
                        // The DateTime constructor throws on out-of-range fields such as month 0,
                        // which also ends in a null result.
                        DateTime networkTime = new DateTime(message_data.Year, message_data.Month, message_data.Day,
                                                    message_data.TimeOfDayHours, message_data.TimeOfDayMinutes,
                                                    message_data.TimeOfDaySeconds, DateTimeKind.Utc);
                        // Seconds since 1970-01-01; a time exactly one day after that epoch gives
                        // "86400".
                        posfileParseOutcome.MissionTime = networkTime.Subtract(new DateTime(1970, 1, 1)).TotalSeconds.ToString();
                    }
                }
            }
            catch (Exception)
            {
                // need to handle this exception by returning null parse result so that we can proceed with normal upload operation
                return null;
            }

            Log.Instance.DebugFormat("Parsed project data : {0}", posfileParseOutcome.ToString());
            return posfileParseOutcome;
        }
    }
}
