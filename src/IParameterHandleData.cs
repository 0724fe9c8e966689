namespace Welmelio.Pgn
{
	/// <summary>
	/// Interface representing a parameter from PGN 130845
	/// </summary>
	public interface IParameterHandleData
	{
		#region Public Properties

		/// <summary>
		/// Gets a value indicating the type of parameter
		/// </summary>
		byte ParameterType { get; }

		/// <summary>
		/// Gets a value indicating the parameter Id
		/// </summary>
		ushort ParameterId { get; }

		/// <summary>
		/// Gets the name associated with the class
		/// </summary>
		string Name { get; }

		#endregion

		#region Public Methods

		/// <summary>
		/// Parses 4 bytes worth of data to generate a class that represents this parameter
		/// </summary>
		/// <param name="rawData">4 bytes of data</param>
		void ParseBuffer(byte[] rawData);

		/// <summary>
		/// Gets the buffer associated with the parameter
		/// </summary>
		/// <returns>4 byte array representing the paameter contents</returns>
		byte[] GetBuffer();

		#endregion
    }
}
