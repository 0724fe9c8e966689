using System;

namespace Welmelio.Pgn
{
	/// <summary>
	/// Class for parsing t38067 (2002:022)
	/// </summary>
	public class ParameterDataFF0016 : IParameterHandleData
	{
        #region Private Declarations

        /// <summary>
        /// Holds at most 21 bits; both the setter and the parser drop anything above bit 20.
        /// </summary>
        private uint _nmea2000UniqueId;

		#endregion

        #region Constructors

        /// <summary>
		/// Constructor
		/// </summary>
		/// <param name="payLoad">Buffer to parse</param>
		public ParameterDataFF0016(byte[] payLoad)
		{
			ParseBuffer(payLoad);
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public ParameterDataFF0016()
        {
            _nmea2000UniqueId = 0;
        }

		#endregion

        #region Public Properties

		/// <summary>
		/// Masking with 0x1FFFFF keeps only the low 21 bits, so 0x00ABCDEF is stored as 0x000DEF
		/// and round-trips unchanged through GetBuffer.
		/// </summary>
		public uint Nmea2000UniqueId { get => _nmea2000UniqueId; set => _nmea2000UniqueId = value & 0x1FFFFF; }
        

        /// <summary>
        /// Gets the value 255
        /// </summary>
        public byte ParameterType { get => 255; }

        /// <summary>
        /// Gets the value 22
        /// </summary>
        public ushort ParameterId { get => 22; }

        /// <summary>
        /// Gets the name associated with this class
        /// </summary>
        public string Name { get => "NMEA 2000 Unique Id"; }

        #endregion

        #region Public Methods

        /// <summary>
		/// Parses the specified buffer
		/// </summary>
		/// <param name="rawData">4 byte buffers to parse</param>
		public void ParseBuffer(byte[] rawData)
		{
			if (null == rawData)
			{
				throw new ArgumentNullException("rawData");
			}

            if (4 != rawData.Length)
            {
                throw new ArgumentException("RawData must be 4 bytes in length", "rawData");
            }

			// Little-endian: byte 0 is the lowest 8 bits, byte 1 the next 8, then the low 5 bits
			// of byte 2; byte 3 is ignored on read.
			_nmea2000UniqueId = rawData[0];
			_nmea2000UniqueId += (uint)rawData[1] << 8;
			_nmea2000UniqueId += (((uint)rawData[2]) & 0x1F) << 16;
		}

		/// <summary>
		/// Gets the buffer representing this class
		/// </summary>
		/// <returns></returns>
		public byte[] GetBuffer()
		{
			byte[] rawData = new byte[4];

			rawData[0] = (byte)(_nmea2000UniqueId & 0xFF);
			rawData[1] = (byte)((_nmea2000UniqueId >> 8) & 0xFF);
			// Only 5 bits of the third byte are written, matching the 21-bit limit, and the fourth
			// byte is always zero.
			rawData[2] = (byte)((_nmea2000UniqueId >> 16) & 0x1F);
			rawData[3] = 0;

			return rawData;
		}

        #endregion
    }
}
