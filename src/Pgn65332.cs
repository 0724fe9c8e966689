using System;

namespace Welmelio.Pgn
{
   
    /// <summary>
    /// Class for remote control like functions
    /// </summary>
    public class Pgn65332 : IPgn
    {
        #region Public Fields

        /// <summary>
        /// Some predefined product types
        /// </summary>
        public enum ProductCode : byte
        {
            /// <summary>
            /// Identifies the IS12 product family to which these commands should be directed
            /// </summary>
            IS12 = 0,

            /// <summary>
            /// Denotes the product family for tiller pilots and wheel pilots
            /// </summary>
            TillerPilotOrWheelPilot = 1,

            /// <summary>
            /// These identifiers are expected to be used as a product indicator later in the life of a product family
            /// </summary>
            Generic = 2,

            /// <summary>
            /// Implies that these commands should be routed to an MDL or EVO control unit
            /// </summary>
            ControlUnit = 3,

            /// <summary>
            /// Function Control Reserved
            /// </summary>
            Reserved1 = 4,

            /// <summary>
            /// Reserved
            /// </summary>
            Reserved2 = 5,

            /// <summary>
            /// Reserved
            /// </summary>
            Reserved3 = 6,

            /// <summary>
            /// Reserved
            /// </summary>
            Reserved4 = 7
        }

        /// <summary>
        /// The type of remote control message
        /// </summary>
        public enum MessageType : byte
        {
            /// <summary>
            /// Represents a command message from some remote control
            /// </summary>
            Command = 0,

            /// <summary>
            /// Represents a status message intended to provide updates showing changes
            /// of state on some remote control
            /// </summary>
            Status = 1,

            /// <summary>
            /// Represents a selection message from some remote control
            /// </summary>
            Select = 2,

            /// <summary>
            /// Represents a deselection message from some remote control
            /// </summary>
            Deselect = 3
        }

        /// <summary>
        /// The type of the message frame 
        /// </summary>
        public enum ControlType : byte
        {
            /// <summary>
            /// Represents a message frame from some function control unit
            /// </summary>
            /// <remarks>This signifies that this data frame emanates from the boat's piloting unit</remarks>
            FunctionControl = 0,

            /// <summary>
            ///  Represents a message frame from some remote control identified in ProductCode or DestinationAddr
            /// </summary>
            RemoteControl = 1
        }

        #endregion

        #region Private Declarations

        /// <summary>
        /// The payload after the 4 header bytes is always exactly 4 bytes; the setter enforces
        /// this.
        /// </summary>
        private const int DATABYTES_LENGTH_INBYTES = 4;

        //identify flag bit masks and bit shifts
        private const byte PRODUCT_SHIFT = 0;

        /// <summary>
        /// Flags byte layout: bits 0-2 product, bits 3-4 message type, bit 5 enabled, bit 6
        /// selected, bit 7 control type.
        /// </summary>
        private const byte PRODUCT_MASK = 0x07;

        private const byte MESSAGETYPE_SHIFT = 3;

        private const byte MESSAGETYPE_MASK = 0x03;

        private const byte CONTROLTYPE_SHIFT = 7;

        private const byte CONTROLTYPE_MASK = 0x01;

        private const byte ENABLED_FLAGMASK = 0x20;

        private const byte SELECTED_FLAGMASK = 0x40;

        private const int INDEX_MANUFACTURING_CODE = 0;

        private const int INDEX_DESTINATION_ADDRESS = 2;

        private const int INDEX_FLAGS = 3;

        private const int INDEX_DATABYTES = 4;

        private byte[] _dataBytes;

        private ControlType _controlType;

        private bool _selected;

        private bool _enabled;

        private MessageType _messageType;

        private ProductCode _productCode;

        private ushort _manufacturingCode;

        private byte _destinationAddress;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor that parses the specified buffer to construct an instance of this class
        /// </summary>
        /// <param name="bufferToParse">The buffer to parse to update the class contents with</param>
        public Pgn65332(byte[] bufferToParse) : this()
        {
            ParseBuffer(bufferToParse);
        }

        /// <summary>
        /// Default Constructor
        /// </summary>
        public Pgn65332()
        {
            // Allocated here because ParseBuffer writes into this array rather than replacing it.
            _dataBytes = new byte[DATABYTES_LENGTH_INBYTES];  
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Welmelio's INC is 275
        /// </summary>
        public ushort ManufacturingCode { get => _manufacturingCode; set => _manufacturingCode = value; }

        /// <summary>
        /// Destination address where the frame is directed
        /// </summary>
        public byte DestinationAddress { get => _destinationAddress; set => _destinationAddress = value; }

        /// <summary>
        /// Product for  remote control and  for device or parameter addressing. 
        /// </summary>
        public ProductCode Product { get => _productCode; set => _productCode = value; }

        /// <summary>
        /// Type of message
        /// </summary>
        public MessageType Message { get => _messageType; set => _messageType = value; }

        /// <summary>
        /// Whether a particular device/parameter/element is enabled or disabled
        /// </summary>
        /// <remarks>If the value equals false, then the device/parameter/element is disabled and the particular 
        /// device will not be controllable until this bit is zero. 
        ///
        /// Other controls may be supported as enabled or disabled.</remarks>
        public bool Enabled { get => _enabled; set => _enabled = value; }

        /// <summary>
        /// Whether a particular device/parameter/element is selected or deselected
        /// </summary>
        public bool Selected { get => _selected; set => _selected = value; }

        /// <summary>
        /// The control type, either a function control or remote control
        /// </summary>
        public ControlType Control { get => _controlType; set => _controlType = value; }

        
        /// <summary>
        /// The data being sent to the product
        /// </summary>
        public byte[] DataBytes 
        {
            get => _dataBytes;
            set
            {
                if (null == value)
                {
                    throw new ArgumentNullException("value");
                }

                if (value.Length != DATABYTES_LENGTH_INBYTES)
                {
                    throw new ArgumentException("DataBytes must be exactly " + DATABYTES_LENGTH_INBYTES + " bytes in length", "value");
                }

                // Stored as a copy, since ParseBuffer writes into this array in place.
                _dataBytes = (byte[])value.Clone();
            }
        }
        

        /// <summary>
        /// Gets the pnf associtaed with this Class
        /// </summary>
        public uint Pgn { get => 65332; }

        /// <summary>
        /// Gets the name associated with this pgn
        /// </summary>
        public string Name { get => "Remote Control"; }

        /// <summary>
        /// Gets the NMEA2000 priority to use when sending this pgn
        /// </summary>
        public byte NmeaPriority { get => 0x03; }


        /// <summary>
        /// Gets the minimum packet size in bytes that this Pgn uses when sending or receiving data
        /// </summary>
        public int MinimumPacketSizeInBytes { get => 8; }

        /// <summary>
        /// Gets a value indicating whether the PGN uses fast packets or single packets
        /// </summary>
        /// <remarks></remarks>
        public bool IsFastPackage { get => false; }

        #endregion

        #region Public Methods


        /// <summary>
        /// Parses the specified buffer
        /// </summary>
        /// <param name="rawData">Byte array to parse</param>
        public void ParseBuffer(byte[] rawData)
        {
            byte value;

            if (null == rawData)
            {
                throw new ArgumentNullException("rawData");
            }

            if (rawData.Length < MinimumPacketSizeInBytes)
            {
                throw new ArgumentOutOfRangeException(
                    "rawData",
                    "Buffer must be at least " + MinimumPacketSizeInBytes + " bytes in size");
            }

            _manufacturingCode = PgnData.BytesToU16(rawData, INDEX_MANUFACTURING_CODE);
            _destinationAddress = rawData[INDEX_DESTINATION_ADDRESS]; 

            value = (byte)(rawData[INDEX_FLAGS] & PRODUCT_MASK);
            // All 3-bit values 0-7 are defined in ProductCode, so every product field maps to a
            // named member.
            _productCode =
                (ProductCode)Enum.ToObject(typeof(ProductCode), value);

            value = (byte)((rawData[INDEX_FLAGS] >> MESSAGETYPE_SHIFT) & MESSAGETYPE_MASK);
            _messageType =
                (MessageType)Enum.ToObject(typeof(MessageType), value);

            // Reset before testing so a reused instance does not keep a flag from an earlier
            // parse.
            _enabled = false;
            if ((rawData[INDEX_FLAGS] & ENABLED_FLAGMASK) == ENABLED_FLAGMASK)
            {
                _enabled = true;
            }

            _selected = false;
            if ((rawData[INDEX_FLAGS] & SELECTED_FLAGMASK) == SELECTED_FLAGMASK)
            {
                _selected = true;
            }

            //extract the control type
            value = (byte)((rawData[INDEX_FLAGS] >> CONTROLTYPE_SHIFT) & CONTROLTYPE_MASK);
            _controlType =
                (ControlType)Enum.ToObject(typeof(ControlType), value);

            // Copies into the existing array; an array given earlier through DataBytes is
            // overwritten in place.
            _dataBytes[0] = rawData[INDEX_DATABYTES];
            _dataBytes[1] = rawData[INDEX_DATABYTES + 1];
            _dataBytes[2] = rawData[INDEX_DATABYTES + 2];
            _dataBytes[3] = rawData[INDEX_DATABYTES + 3];
        }



        /// <summary>
        /// Gets the buffer to send
        /// </summary>
        /// <returns>Byte Array containing the data to send</returns>
        public byte[] GetBuffer()
        {
            //setup the buffer
            byte[] rawData = new byte[MinimumPacketSizeInBytes];

            byte[] work = PgnData.U16ToBytes(_manufacturingCode);
            rawData[INDEX_MANUFACTURING_CODE] = work[0];
            rawData[INDEX_MANUFACTURING_CODE + 1] = work[1];

            rawData[INDEX_DESTINATION_ADDRESS] = _destinationAddress;
            // The product code is written unmasked; a value above 7 would spill into the
            // message-type bits.
            rawData[INDEX_FLAGS] = (byte)_productCode;

            // The message type is shifted without masking; values above 3 would set the enabled
            // bit.
            rawData[INDEX_FLAGS] |= (byte)((byte)_messageType << MESSAGETYPE_SHIFT);

            if (_enabled)
            {
                rawData[INDEX_FLAGS] |= ENABLED_FLAGMASK;
            }

            if (_selected)
            {
                rawData[INDEX_FLAGS] |= SELECTED_FLAGMASK;             
            }

            // A control type above 1 would be lost, since only bit 7 survives the byte cast.
            rawData[INDEX_FLAGS] |= (byte)((byte)_controlType << CONTROLTYPE_SHIFT);

            rawData[INDEX_DATABYTES] = _dataBytes[0];
            rawData[INDEX_DATABYTES + 1] = _dataBytes[1];
            rawData[INDEX_DATABYTES + 2] = _dataBytes[2];
            rawData[INDEX_DATABYTES + 3] = _dataBytes[3];

            return rawData;
        }

        #endregion
    }
}
