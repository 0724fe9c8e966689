using System;

namespace Welmelio.Pgn
{
    /// <summary>
    /// Class representing a windspeed Pgn
    /// </summary>
    public class Pgn130306 : IPgn
    {
        #region Public Enumerables

        /// <summary>
        /// Wind reference types
        /// </summary>
        public enum WindReference : byte 
        {
            /// <summary>
            /// Referenced to true north
            /// </summary>
            TrueNorth = 0,

            /// <summary>
            /// Referenced to magnetic north
            /// </summary>
            Magnetic = 1,

            /// <summary>
            /// Referenedt to the wind shown on the wind instrument dispalyed apart from the mast head top unit or wind 
            /// vane where elements of boat speed and motion are included
            /// </summary>
            Apparent = 2,

            /// <summary>
            /// Referenced to true north, like true boat referenced to ground but centered on the sounding device 
            /// rather than the boat
            /// </summary>
            TrueBoat = 3,

            /// <summary>
            /// This direction is the to the bottom of the unit; it has been antropomorphicized. This equals the actual wind 
            /// at the location of the masthead unit (at the height of the masthead unit) and includes corrections for the 
            /// height of the unit and the speed of the vessel.
            /// </summary>
            Error = 6,

            /// <summary>
            /// Reference not available
            /// </summary>
            ReferenceNotAvailable = 7,

            /// <summary>
            /// Unknown
            /// </summary>
            Unknown = 0xFF
        }

        /// <summary>
        /// Data status ( but also includes wind speed not included if not ok)
        /// </summary>
        public enum DataStatus : int
        {
            /// <summary>
            /// Set above 0xFFFF on purpose, so no 16-bit raw reading can equal Ok and be taken for
            /// a status.
            /// </summary>
            Ok = 0x00010000,

            /// <summary>
            /// Raw values 0xFFFD to 0xFFFF are status codes, not measurements, so usable readings
            /// run from 0 to 0xFFFC.
            /// </summary>
            ReservedState = 0x0000FFFD,

            OutOfRange = 0x0000FFFE,

            NotAvailable = 0x0000FFFF
        }

        #endregion

        #region Private Declarations

        private WindReference _reference;
        private DataStatus _windSpeedStatus;
        private DataStatus _windAngleStatus;
        private float _windAngleInRadians;
        private float _windSpeedInMetresPerSecond;
        private byte _sid;

        #endregion

        #region Constructors

        /// <summary>
        /// Default Constructor
        /// </summary>
        public Pgn130306()
        {
        }

        /// <summary>
        /// Constructor that parses the specified buffer to construct an instance of this class
        /// </summary>
        /// <param name="bufferToParse">The buffer to parse to update the class contents with</param>
        public Pgn130306(byte[] bufferToParse) : this()
        {
            ParseBuffer(bufferToParse);
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets a sid...useful for ensuring an message goes to the right place if there are concurrent messages
        /// </summary>
        public byte Sid { get => _sid; set => _sid = value; }

        /// <summary>
        /// Gets or sets the wind speed data status
        /// </summary>
        public DataStatus WindSpeedStatus { get => _windSpeedStatus; set => _windSpeedStatus = value; }
            
        /// <summary>
        /// Gets or sets the wind speed
        /// </summary>
        public float WindSpeedInMetresPerSecond 
        {
            get => _windSpeedInMetresPerSecond;
            set
            {
                if (value < 0f)
                {
                    throw new ArgumentOutOfRangeException("value", "must be >= 0");
                }

                // 655.32 is 65532 hundredths, the largest speed that does not collide with the
                // status codes.
                if (value > 655.32f)
                {
                    throw new ArgumentOutOfRangeException("value", "must be <= 655.32");
                }

                _windSpeedInMetresPerSecond = value;
            }
        }

        /// <summary>
        /// Gets or sets the wind angle data status
        /// </summary>
        public DataStatus WindAngleStatus { get => _windAngleStatus; set => _windAngleStatus = value; }
            

        /// <summary>
        /// Gets or sets the wind angle in radians
        /// </summary>
        public float WindAngleInRadians
        {
            get => _windAngleInRadians;
            set
            {
                if (value < 0.0f)
                {
                    throw new ArgumentOutOfRangeException("value", "must be >= 0");
                }

                // 2π at 0.0001 rad resolution is about 62832, below the 0xFFFD status codes.
                if (value > (2 * Math.PI))
                {
                    throw new ArgumentOutOfRangeException("value", "must be <= 2 * Pi");
                }

                _windAngleInRadians = value;
            }
        }

        /// <summary>
        /// Gets or sets the wind reference
        /// </summary>
        public WindReference Reference { get => _reference; set => _reference = value; }

        /// <summary>
        /// Gets the pnf associtaed with this Class
        /// </summary>
        public uint Pgn { get => 0x1FD02; }

        /// <summary>
        /// Gets the name associated with this pgn
        /// </summary>
        public string Name { get => "Wind Data"; }

        /// <summary>
        /// Gets the NMEA2000 priority to use when sending this pgn
        /// </summary>
        public byte NmeaPriority { get => 0x02; }
        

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
        /// Parses the buffer for this Pgn
        /// </summary>
        /// <param name="rawData">The buffer to parse</param>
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

            _sid = rawData[0];
            // Read as an int, so a 16-bit value never matches Ok and reserved raw codes map
            // straight onto the status enum.
            int status = PgnData.BytesToU16(rawData, 1);

            if (Enum.IsDefined(typeof(DataStatus), status))
            {
                _windSpeedStatus = (DataStatus)status;
            }
            else
            {
                // A status byte pair that is not a code is the speed in 0.01 m/s units, so raw
                // 1234 means 12.34 m/s.
                _windSpeedStatus = DataStatus.Ok;
                // The speed field is left unchanged when a status code is received, so it can hold
                // a reading from an earlier parse.
                _windSpeedInMetresPerSecond = status / 100.0f;
            }

            status = PgnData.BytesToU16(rawData, 3);

            if (Enum.IsDefined(typeof(DataStatus), status))
            {
                _windAngleStatus = (DataStatus)status;
            }
            else
            {
                _windAngleStatus = DataStatus.Ok;
                // Angle is in 0.0001 rad units, so raw 31416 gives 3.1416 rad.
                _windAngleInRadians = status / 10000.0f;
            }

            // Only the low 3 bits carry the reference; values 4 and 5 are undefined and become
            // Unknown.
            byte refIndex = (byte)(rawData[5] & 0x07);

            if (Enum.IsDefined(typeof(WindReference), refIndex))
            {
                _reference = (WindReference)refIndex;
            }
            else
            {
                _reference = WindReference.Unknown;
            }
        }

        /// <summary>
        /// Gets the buffer to send
        /// </summary>
        /// <returns>Byte Array containing the data to send</returns>
        public byte[] GetBuffer()
        {
            byte[] Result = new byte[MinimumPacketSizeInBytes];

            Result[0] = _sid;

            byte[] work;
            if (_windSpeedStatus == DataStatus.Ok)
            {
                // Rounds to the nearest hundredth; a setter-checked speed of 655.32 becomes 65532,
                // within the 16-bit range.
                work = PgnData.U16ToBytes((UInt16)Math.Round(_windSpeedInMetresPerSecond * 100.0f));
            }
            else
            {
                // The status's enum value is the 16-bit code to send, such as 0xFFFF for not
                // available.
                work = PgnData.U16ToBytes((UInt16)_windSpeedStatus);
            }
            Result[1] = work[0];
            Result[2] = work[1];

            if (_windAngleStatus == DataStatus.Ok)
            {
                work = PgnData.U16ToBytes((UInt16)Math.Round(_windAngleInRadians * 10000.0f));
            }
            else
            {
                work = PgnData.U16ToBytes((UInt16)_windAngleStatus);
            }
            Result[3] = work[0];
            Result[4] = work[1];

            // The upper 5 reserved bits are sent as ones; Unknown (0xFF) sends 0xFF for the whole
            // byte.
            Result[5] = (byte)((byte)_reference | 0xF8);
            // Trailing reserved bytes are filled with 0xFF to make the full 8-byte frame.
            Result[6] = 0xFF;
            Result[7] = 0xFF;

            return Result;
        }

        #endregion
    }
}
