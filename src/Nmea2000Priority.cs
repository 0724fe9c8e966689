namespace Welmelio.Pgn
{
    /// <summary>
    /// NMEA2000 priorities as defined below
    /// </summary>
    /// <remarks>Must be encoeded into bits 24-26 (for extended message sending), or bits 8-10 (for standard message sending)</remarks>
    public enum Nmea2000Priority : byte
    {
        #region Public Enumerables

        /// <summary>
        /// Invalid not assigned
        /// </summary>
        Invalid = 0,

        /// <summary>
        /// Use with priority 1
        /// <remarks>Highest priority</remarks>
        /// </summary>
        Priority1 = 1,

        /// <summary>
        /// PGN to be sent with priority 2
        /// </summary>
        Priority2 = 2,

        /// <summary>
        /// PGN to be sent with priority 3
        /// </summary>
        Priority3 = 3,

        /// <summary>
        /// PGN to be sent with priority 4
        /// </summary>
        Priority4 = 4,

        /// <summary>
        /// PGN to be sent with priority 5
        /// </summary>
        Priority5 = 5,

        /// <summary>
        /// PGN to be sent with priority 6
        /// </summary>
        Priority6 = 6,

        /// <summary>
        /// PGN to be with priority 7
        /// <remarks>Lowest priority</remarks>
        /// </summary>
        Priority7 = 7

        #endregion
    }
}
