using System;
namespace Welmelio.Pgn
{
	/// <summary>
	/// Inteface for Pgn 126996 accessing public properties and methods
	/// </summary>
	public interface IProductInformation
	{
        #region Public Properties

        /// <summary>
        /// NMEA2000 Database version Implemented.
        /// </summary>
        ushort Nmea2000DatabaseVersion { get; }

		/// <summary>
		/// NMEA Manufactures ProductCode assigned from NMEA.
		/// </summary>
		ushort NmeaManufacturersProductCode { get; }

		/// <summary>
		/// Manufacturers Model ID as defined by the Manufacturer.
		/// This is a maximum of 32 characters with trailing spaces.
		/// </summary>
		string ManufacturersModelId { get; }

		/// <summary>
		/// Manufacturers Software Version as defined by the Manufacturer.
		/// This is a maximum of 32 characters with trailing spaces.
		/// </summary>
		string ManufacturersSoftwareVersionCode { get; }

		/// <summary>
		/// Manufacturers Hardware Version as defined by the Manufacturer.
		/// This is a maximum of 32 characters with trailing spaces.
		/// </summary>
		string ManufacturersModelVersion { get; }

		/// <summary>
		/// Manufacturers Model Serial Code.
		/// This is a maximum of 32 characters with trailing spaces.
		/// </summary>
		string ManufacturersModelSerialCode { get; }

		/// <summary>
		/// Denotes NMEA2000 Certification Level
		/// - 0: Not certified
		/// - 1: Basic Certified
		/// - 2: Enhanced Certified
		/// - 3: Reserved for future use.
		/// </summary>
		byte Nmea2000CertificationLevel { get; }

		/// <summary>
		/// Isignificant for Basic and Enhanced certified, default value is 1.
		/// It allows a Load Equivalency Factor less than "1" to be assigned to this device. This number is used by 
		/// the network to determine how many actual micro-Ampere's may be available on the bus, which can differ 
		/// from the theoretical based on Table III.3.
		/// </summary>
		byte LoadEquivalency { get; }

        #endregion
    }
}
