using System;
using System.Text;

namespace Welmelio.Pgn
{
    /// <summary>
    /// This PGN is sent to identify a device
    /// </summary>
    public class Pgn126996 : IPgn, IProductInformation
    {
        #region Private Declarations

        private const int STRING_SIZE_INCHARATERS = 32;

        private const int SHORTSIZE_INBYTES = 2;

        private const int BYTESIZE_INBYTES = 1;

        private const int INDEX_NMEA_DATABASEVERSION = 0;

        private const int INDEX_NMEA_MANUFACTURERS_PRODUCTCODE = 2;

        private const int INDEX_MANUFACTURERS_MODELID = 4;

        /// <summary>
        /// Four 32-byte ASCII fields follow the two 16-bit words, at offsets 4, 36, 68 and 100.
        /// </summary>
        private const int INDEX_MANUFACTURERS_SOFTWAREVERSIONCODE = 36;

        private const int INDEX_MANUFACTURERS_MODELVERSION = 68;

        private const int INDEX_MANUFACTURERS_MODELSERIALCODE = 100;

        private const int INDEX_NMEA2000_CERTIFICATIONLEVEL = 132;

        private const int INDEX_LOADEQUIVALENCY = 133;

        /// <summary>
        /// Minimum is 132 bytes, which covers the strings but not the certification and load bytes;
        /// those stay unchanged when missing.
        /// </summary>
        private const int MINPACKETSIZE_INBYTES = 132;

        private ushort _nmea2000DatabaseVersion;

        private ushort _nmeaManufacturersProductCode;

        private string _manufacturersModelID;

        private string _manufacturersSoftwareVersionCode;

        private string _manufacturersModelVersion;

        private string _manufacturersModelSerialCode;

        private byte _nmea2000CertificationLevel;

        private byte _loadEquivalency;


        #endregion

        #region Constructors

        /// <summary>
        /// Constructor that parses the specified buffer to construct an instance of this class
        /// </summary>
        /// <param name="bufferToParse">The buffer to parse to update the class contents with</param>
        public Pgn126996(byte[] bufferToParse) : this()
        {
            ParseBuffer(bufferToParse);
        }

        /// <summary>
        /// Default Constructor
        /// </summary>
        public Pgn126996()
        {
            _manufacturersModelID = "";
            _manufacturersSoftwareVersionCode = "";
            _manufacturersModelVersion = "";
            _manufacturersModelSerialCode = "";
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// NMEA2000 Database version Implemented.
        /// </summary>
        public ushort Nmea2000DatabaseVersion { get => _nmea2000DatabaseVersion; set => _nmea2000DatabaseVersion = value; }

        /// <summary>
        /// NMEA Manufactures ProductCode assigned from NMEA.
        /// </summary>
        public ushort NmeaManufacturersProductCode { get => _nmeaManufacturersProductCode; set => _nmeaManufacturersProductCode = value; }

        /// <summary>
        /// Manufacturers Model ID as defined by the Manufacturer.
        /// This is a maximum of 32 characters with trailing spaces.
        /// </summary>
        public string ManufacturersModelId
        {
            get => _manufacturersModelID;
            set
            {
                if (null == value)
                {
                    throw new ArgumentNullException("value");
                }

                _manufacturersModelID = value;
            }
        }

        /// <summary>
        /// Manufacturers Software Version as defined by the Manufacturer.
        /// This is a maximum of 32 characters with trailing spaces.
        /// </summary>
        public string ManufacturersSoftwareVersionCode
        {
            get => _manufacturersSoftwareVersionCode;
            set
            {
                if (null == value)
                {
                    throw new ArgumentNullException("value");
                }

                _manufacturersSoftwareVersionCode = value;
            }
        }


        /// <summary>
        /// Manufacturers Hardware Version as defined by the Manufacturer.
        /// This is a maximum of 32 characters with trailing spaces.
        /// </summary>
        public string ManufacturersModelVersion
        {
            get => _manufacturersModelVersion;
            set
            {
                if (null == value)
                {
                    throw new ArgumentNullException("value");
                }

                _manufacturersModelVersion = value;
            }
        }

        /// <summary>
        /// Manufacturers Model Serial Code.
        /// This is a maximum of 32 characters with trailing spaces.
        /// </summary>
        public string ManufacturersModelSerialCode
        {
            get => _manufacturersModelSerialCode;
            set
            {
                if (null == value)
                {
                    throw new ArgumentNullException("value");
                }

                _manufacturersModelSerialCode = value;
            }
        }

        /// <summary>
        /// Denotes NMEA2000 Certification Level
        /// - 0: Not certified
        /// - 1: Basic Certified
        /// - 2: Enhanced Certified
        /// - 3: Reserved for future use.
        /// </summary>
        public byte Nmea2000CertificationLevel { get => _nmea2000CertificationLevel; set => _nmea2000CertificationLevel = value; }

        /// <summary>
        /// Isignificant for Basic and Enhanced certified, default value is 1.
        /// It allows a Load Equivalency Factor less than "1" to be assigned to this device. This number is used by 
        /// the network to determine how many actual micro-Ampere's may be available on the bus, which can differ 
        /// from the theoretical based on Table III.3.
        /// </summary>
        public byte LoadEquivalency { get => _loadEquivalency; set => _loadEquivalency = value; }

        /// <summary>
        /// Gets the pnf associtaed with this Class
        /// </summary>
        public uint Pgn { get => 0x1F014; }

        /// <summary>
        /// Gets the name associated with this pgn
        /// </summary>
        public string Name { get => "Product Information"; }

        /// <summary>
        /// Gets the NMEA2000 priority to use when sending this pgn
        /// </summary>
        public byte NmeaPriority { get => 0x06; }


        /// <summary>
        /// Gets the minimum packet size in bytes that this Pgn uses when sending or receiving data
        /// </summary>
        public int MinimumPacketSizeInBytes { get => MINPACKETSIZE_INBYTES; }

        /// <summary>
        /// Gets a value indicating whether the PGN uses fast packets or single packets
        /// </summary>
        /// <remarks></remarks>
        public bool IsFastPackage { get => true; }


        #endregion

        #region Public Methods

        /// <summary>
        /// Parses the specified buffer to construct an instance of this class
        /// </summary>
        /// <param name="rawData">Buffer of bytes to parse</param>
        public void ParseBuffer(byte[] rawData)
        {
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

            _nmea2000DatabaseVersion = PgnData.BytesToU16(rawData, INDEX_NMEA_DATABASEVERSION);
            _nmeaManufacturersProductCode = PgnData.BytesToU16(rawData, INDEX_NMEA_MANUFACTURERS_PRODUCTCODE);

            // Non-ASCII bytes decode as '?', and padding with NUL is not removed by Trim, only
            // spaces and other whitespace.
            _manufacturersModelID = Encoding.ASCII.GetString(rawData, INDEX_MANUFACTURERS_MODELID, STRING_SIZE_INCHARATERS);
            _manufacturersSoftwareVersionCode =
                Encoding.ASCII.GetString(rawData, INDEX_MANUFACTURERS_SOFTWAREVERSIONCODE, STRING_SIZE_INCHARATERS);
            _manufacturersModelVersion =
                Encoding.ASCII.GetString(rawData, INDEX_MANUFACTURERS_MODELVERSION, STRING_SIZE_INCHARATERS);
            _manufacturersModelSerialCode =
                Encoding.ASCII.GetString(rawData, INDEX_MANUFACTURERS_MODELSERIALCODE, STRING_SIZE_INCHARATERS);

            // Checks each trailing byte separately so a 133-byte packet still yields the
            // certification level.
            if (INDEX_NMEA2000_CERTIFICATIONLEVEL < rawData.Length)
            {
                _nmea2000CertificationLevel = rawData[INDEX_NMEA2000_CERTIFICATIONLEVEL];
            }

            if (INDEX_LOADEQUIVALENCY < rawData.Length)
            {
                _loadEquivalency = rawData[INDEX_LOADEQUIVALENCY];
            }

            _manufacturersModelID = _manufacturersModelID.Trim();
            _manufacturersSoftwareVersionCode = _manufacturersSoftwareVersionCode.Trim();
            _manufacturersModelVersion = _manufacturersModelVersion.Trim();
            _manufacturersModelSerialCode = _manufacturersModelSerialCode.Trim();
        }


        /// <summary>
        /// Gets the buffer to send
        /// </summary>
        /// <returns>Byte Array containing the data to send</returns>
        public byte[] GetBuffer()
        {
            // Output is always 134 bytes, two longer than the parse minimum.
            byte[] rawData = new byte[INDEX_LOADEQUIVALENCY + 1];

            //setup the buffer
            byte[] bytes = PgnData.U16ToBytes(_nmea2000DatabaseVersion);
            rawData[INDEX_NMEA_DATABASEVERSION] = bytes[0];
            rawData[INDEX_NMEA_DATABASEVERSION + 1] = bytes[1];


            bytes = PgnData.U16ToBytes(_nmeaManufacturersProductCode);
            rawData[INDEX_NMEA_MANUFACTURERS_PRODUCTCODE] = bytes[0];
            rawData[INDEX_NMEA_MANUFACTURERS_PRODUCTCODE + 1] = bytes[1];


            UpdateBufferWithExpectedString(rawData, INDEX_MANUFACTURERS_MODELID, _manufacturersModelID);
            UpdateBufferWithExpectedString(
                rawData, INDEX_MANUFACTURERS_SOFTWAREVERSIONCODE, _manufacturersSoftwareVersionCode);
            UpdateBufferWithExpectedString(rawData, INDEX_MANUFACTURERS_MODELVERSION, _manufacturersModelVersion);
            UpdateBufferWithExpectedString(
                rawData, INDEX_MANUFACTURERS_MODELSERIALCODE, _manufacturersModelSerialCode);

            rawData[INDEX_NMEA2000_CERTIFICATIONLEVEL] = _nmea2000CertificationLevel;
            rawData[INDEX_LOADEQUIVALENCY] = _loadEquivalency;

            return rawData;
        }

        #endregion

        #region Private Methods

        private static void UpdateBufferWithExpectedString(byte[] bufferToUpdate, int indexToStart, string stringToConvert)
        {
            // Pads then cuts so each field is exactly 32 characters; longer values are truncated,
            // "ABC" becomes ABC plus 29 spaces.
            stringToConvert = stringToConvert.PadRight(STRING_SIZE_INCHARATERS, ' ');
            stringToConvert = stringToConvert.Substring(0, STRING_SIZE_INCHARATERS);

            // ASCII encoding keeps one byte per character, so exactly 32 bytes are written;
            // non-ASCII characters become '?'.
            byte[] bytes = Encoding.ASCII.GetBytes(stringToConvert);
            foreach (byte nextByte in bytes)
            {
                bufferToUpdate[indexToStart++] = nextByte;
            }
        }
		#endregion
	}

}
