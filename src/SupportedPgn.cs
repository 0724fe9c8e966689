namespace Welmelio.Pgn
{
	/// <summary>
	/// List of BEM support PGN defined in the NMEA2000 standard
	/// </summary>
	public enum SupportedPgn : uint
    {
        #region Public Enumerables

        /// <summary>
        /// Invalid PGN
        /// </summary>
        Invalid = 0,

        /// <summary>
        /// ISO Request (found in ISO-11783)
        /// <list type="bullet">
        /// <item>
        /// <term>Field 0 (Byte 0): Requested PGN (LSB)</term>
        /// </item>
        /// <item>
        /// <term>Field 1 (Byte 1): Requested PGN (byte 2), or 0x00 if only bytes 0..2 are valid</term>
        /// </item>
        /// <item>
        /// <term>Field 2 (Byte 2): Requested PGN (MSB), or 0x00 if only bytes 0..1 are valid</term>
        /// </item>
        /// </list>
        /// </summary>
        IsoRequest = 0x0000EA00,

        /// <summary>
        /// ISO Address Claim (PGN 60928)
        /// <list type="bullet">
        /// <item>
        /// <term>Field 0 (byte 0): Unique Number (LSB)</term>
        /// </item>
        /// <item>
        /// <term>Field 1 (byte 1): Unique Number (byte 2)</term>
        /// </item>
        /// <item>
        /// <term>Field 2 (byte 2): Unique Number (byte 2 continued)</term>
        /// </item>
        /// <item>
        /// <term>Field 2 bits 0-4: Uinque Number (byte 3-MSB)</term>
        /// </item>
        /// <item>
        /// <term>Field 3 (byte 3 bits 5-7): Manufacturers Code (byte 4-LSB)</term>
        /// </item>
        /// <item>
        /// <term>Field 4 (byte 4 bits 0-2): Manufacturers Code (MSB)</term>
        /// </item>
        /// <item>
        /// <term>Field 5 (byte 4 bits 3-7): Device Instance (LSB)</term>
        /// </item>
        /// <item>
        /// <term>Field 6 (byte 5): Device function</term>
        /// </item>
        /// <item>
        /// <term>Field 7 (byte 6): Device Class</term>
        /// </item>
        /// <item>
        /// <term>Field 8 (byte 7): System Instance</term>
        /// </item>
        /// </list>
        /// </summary>
        IsoAddressClaim = 0x0000EE00,

        /// <summary>
        /// Proprietary PGN representing the parameter handle
        ///  <list type="bullet">
        /// <item>
        /// <term>Field 0 (byte 0): Manufacturing Code LSB</term>
        /// </item>
        /// <item>
        /// <term>Field 1 (byte 1): Manufacturing Code MSB</term>
        /// </item>
        /// <item>
        /// <term>Field 2 (byte 2): Destination Address</term>
        /// </item>
        /// <item>
        /// <term>Field 3 (byte 3): Destination Instance</term>
        /// </item>
        /// <item>
        /// <term>Field 4 (byte 4): Data user group</term>
        /// </item>
        /// <item>
        /// <term>Field 5 (byte 5): Parameter change stamp</term>
        /// </item>
        /// <item>
        /// <term>Field 6 (byte 6): Paramete type</term>
        /// </item>
        /// <item>
        /// <term>Field 7 (byte 7, 8): Parameter Id</term>
        /// </item>
        /// <item>
        /// <term>Field 8 (byte 9): Command</term>
        /// </item>
        /// <item>
        /// <term>Field 9 (byte 10): Data Parameter</term>
        /// </item>
        /// <item>
        /// <term>Field 9 (byte 11): Data Parameter</term>
        /// </item>
        /// <item>
        /// <term>Field 9 (byte 12): Data Parameter</term>
        /// </item>
        /// <item>
        /// <term>Field 9 (byte 13): Data Parameter</term>
        /// </item>
        /// </list>
        /// </summary>
        ParameterCommand = 0x0000EF00,

        /// <summary>
        /// Proprietary Pgn for remote control like functions
        /// </summary>
        /// <remarks>Under Construction</remarks>
        RemoteControl = 0x0000FF34,

        /// <summary>
        /// Proprietary PGN representing the parameter response
        ///  <list type="bullet">
        /// <item>
        /// <term>Field 0 (byte 0): Manufacturing Code LSB</term>
        /// </item>
        /// <item>
        /// <term>Field 1 (byte 1): Manufacturing Code MSB</term>
        /// </item>
        /// <item>
        /// <term>Field 2 (byte 2): Destination Address</term>
        /// </item>
        /// <item>
        /// <term>Field 3 (byte 3): Destination Instance</term>
        /// </item>
        /// <item>
        /// <term>Field 4 (byte 4): Data user group</term>
        /// </item>
        /// <item>
        /// <term>Field 5 (byte 5): Parameter change stamp</term>
        /// </item>
        /// <item>
        /// <term>Field 6 (byte 6): Paramete type</term>
        /// </item>
        /// <item>
        /// <term>Field 7 (byte 7, 8): Parameter Id</term>
        /// </item>
        /// <item>
        /// <term>Field 8 (byte 9): Command</term>
        /// </item>
        /// <item>
        /// <term>Field 9 (byte 10): Data Parameter</term>
        /// </item>
        /// <item>
        /// <term>Field 9 (byte 11): Data Parameter</term>
        /// </item>
        /// <item>
        /// <term>Field 9 (byte 12): Data Parameter</term>
        /// </item>
        /// <item>
        /// <term>Field 9 (byte 13): Data Parameter</term>
        /// </item>
        /// </list>
        /// </summary>
        ParameterReply = 0x0000FFC8,

        /// <summary>
        /// Pgn representing the product information
        /// </summary>
        /// <remarks>This PGN is sent to identify a device</remarks>
        ProductInformation = 0x0001F014,

        /// <summary>
        /// Propriety Pgn representing wind information
        /// </summary>
        WindData = 0x0001FD02,

        /// <summary>
        /// Proprietary PGN representing the parameter handle
        ///  <list type="bullet">
        /// <item>
        /// <term>Field 0 (byte 0): Manufacturing Code LSB</term>
        /// </item>
        /// <item>
        /// <term>Field 1 (byte 1): Manufacturing Code MSB</term>
        /// </item>
        /// <item>
        /// <term>Field 2 (byte 2): Destination Address</term>
        /// </item>
        /// <item>
        /// <term>Field 3 (byte 3): Destination Instance</term>
        /// </item>
        /// <item>
        /// <term>Field 4 (byte 4): Data user group</term>
        /// </item>
        /// <item>
        /// <term>Field 5 (byte 5): Parameter change stamp</term>
        /// </item>
        /// <item>
        /// <term>Field 6 (byte 6): Paramete type</term>
        /// </item>
        /// <item>
        /// <term>Field 7 (byte 7, 8): Parameter Id</term>
        /// </item>
        /// <item>
        /// <term>Field 8 (byte 9): Command</term>
        /// </item>
        /// <item>
        /// <term>Field 9 (byte 10): Data Parameter</term>
        /// </item>
        /// <item>
        /// <term>Field 9 (byte 11): Data Parameter</term>
        /// </item>
        /// <item>
        /// <term>Field 9 (byte 12): Data Parameter</term>
        /// </item>
        /// <item>
        /// <term>Field 9 (byte 13): Data Parameter</term>
        /// </item>
        /// </list>
        /// </summary>
        ParameterHandle = 0x0001FF1D
        #endregion
    }
}
