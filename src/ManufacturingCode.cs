namespace Welmelio.Pgn
{
    /// <summary>
    /// A list of NMEA2000 Manfacturing Codes
    /// </summary>
    /// <remarks>as per http://www.nmea.org/mfg_codes_02-05-2008.htm</remarks>
    public enum ManufacturingCode : ushort
    {
        #region Public Enumerables

        /// <summary>
        /// Invalid manufacturing code
        /// </summary>
        Invalid = 0,

        /// <summary>
        /// Airmar
        /// http://www.airmar.com/
        /// </summary>
        Airmar = 0x00009887,

        /// <summary>
        /// Maretron
        /// http://www.maretron.com/
        /// </summary>
        Maretron = 0x00009889,

        /// <summary>
        /// Lowrance
        /// </summary>
        Lowrance = 0x0000988C,

        /// <summary>
        /// Yanmar
        /// http://www.yanmar.com/
        /// </summary>
        Yanmar = 0x000098AC,

        /// <summary>
        /// FLIR
        /// Also know as Raymarine
        /// </summary>
        Raymarine = 0x00009F3B,

        /// <summary>
        /// Navman
        /// Also known as Northstar
        /// </summary>
        Northstar = 0x00009F3E,

        /// <summary>
        /// Furuno
        /// http://www.furunousa.com/
        /// </summary>
        Furuno = 0x00009F3F,

        /// <summary>
        /// Simrad
        /// </summary>
        Simrad = 0x00009F41

        #endregion
    }
}
