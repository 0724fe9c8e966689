namespace Welmelio.Pgn
{
	/// <summary>
	/// Interface that all supported PGN objects must inherit from.
	/// </summary>
	public interface IPgn
	{
		#region Public Properties

		/// <summary>
		/// Gets a value indicating the pgn this class has implemented
		/// </summary>
		uint Pgn { get; }

		/// <summary>
		/// Gets the name of the class
		/// </summary>
		string Name { get; }

		/// <summary>
		/// Gets a value indicating the NMEA2000 Priority that should use when sending this pgn
		/// </summary>
		byte NmeaPriority { get; }


		/// <summary>
		/// Gets a value indicating the minimum packet size this pgn expects when parsing and sending data
		/// </summary>
		/// <remarks>In some cases PGN's are allowed to exceed the minimun</remarks>
		int MinimumPacketSizeInBytes { get; }

		/// <summary>
		/// Gets a value indicating whether the PGN uses fast packets or single packets
		/// </summary>
		/// <remarks></remarks>
		bool IsFastPackage { get; }

		#endregion

		#region Public Methods

		/// <summary>
		/// Parses the buffer constructing the class contents
		/// </summary>
		/// <param name="rawData">The buffer to parse</param>
		void ParseBuffer(byte[] rawData);

		/// <summary>
		/// Gets the buffer associated with the content of this class
		/// </summary>
		/// <returns>An array of bytes containin the contents of the class</returns>
		byte[] GetBuffer();

		#endregion
	}
}
