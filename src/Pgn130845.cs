using System;
using System.Collections.Generic;
using System.Reflection;

namespace Welmelio.Pgn
{
	/// <summary>
	/// Class for parsing the ParameterHandle Pgn
	/// </summary>
	public class Pgn130845 : IPgn
	{

        #region Public Enumerables

        /// <summary>
        /// Required Klk value when sending a parameter
        /// </summary>
        /// <remarks>Effctively read and write command</remarks>
	    public enum Command : byte
        {
            /// <summary>
            /// Usd when reading a value
            /// </summary>
            GetValue = 0,      

            /// <summary>
            /// Used when writing a value
            /// </summary>
            SetValue = 1,  

            /// <summary>
            /// Used when replying to getValue or setValue
            /// </summary>    
            ValueReply = 2,    

            /// <summary>
            /// Unknown
            /// </summary>   
            Unknown = 3
	    }

        #endregion

        #region Private Declarations

        /// <summary>
        /// Offsets into the 14-byte payload; the manufacturing code and parameter id each take two
        /// bytes, so index 1 and index 8 are their high bytes.
        /// </summary>
        private const int IndexManufacturingCode = 0;
        private const int IndexDestinationAddress = 2;
        private const int IndexDestinationInstance = 3;
        private const int IndexDataUserGroup = 4;
        private const int IndexParameterChangeStamp = 5;
        private const int IndexParameterType = 6;
        private const int IndexParameterId = 7;
        private const int IndexCommandFlag = 9;
        private const int IndexParameterData = 10;

        /// <summary>
        /// Built once per process and keyed by simple class name, so the lookup below only finds
        /// classes named by the ParameterDataTTIIII pattern.
        /// </summary>
        private static Dictionary<string, Type> _allParameterClasses;

        private IParameterHandleData _information;
        private ushort _manufacturingCode;
        private byte _destinationAddress;
        private byte _destinationInstance;
        private byte _dataUserGroup;
        private byte _parameterChangeStamp;
        private Command _commandFlag;

        #endregion

        #region Constructors and Destructors

        static Pgn130845()
        {
            _allParameterClasses = new Dictionary<string, Type>();
            var assembly = Assembly.GetExecutingAssembly();
            // GetTypes includes non-public types, so any class in this assembly implementing
            // IParameterHandleData is registered, not only exported ones.
            Type[] allTypes = assembly.GetTypes();

            foreach (var type in allTypes)
            {
                if (type.IsClass)
                {
                    if (null != type.GetInterface("IParameterHandleData"))
                    {
                        // Add throws on a duplicate name, so two such classes with the same simple
                        // name in different namespaces would make the type initializer fail.
                        _allParameterClasses.Add(type.Name, type);
                    }
                }
            }
        }

        /// <summary>
        /// Default Constructor
        /// </summary>
        /// <param name="bufferToParse">The buffer to parse</param>
        public Pgn130845(byte[] bufferToParse) : this()
        {
            ParseBuffer(bufferToParse);
        }

        /// <summary>
        /// Default Constructor
        /// </summary>
        public Pgn130845()
        { 
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the parameter inforamtion.
        /// </summary>
        public IParameterHandleData Infomation { get => _information; set => _information = value; }

        /// <summary>
        /// Gets or sets the manufacturers code
        /// </summary>
        public ushort ManufacturingCode { get => _manufacturingCode; set => _manufacturingCode = value; }

        /// <summary>
        /// Gets or sets the destination address
        /// </summary>
        public byte DestinationAddress { get => _destinationAddress; set => _destinationAddress = value; }

        /// <summary>
        /// Gets or sets hte destination devices for multiple parameter instances
        /// </summary>
        public byte DestinationInstance { get => _destinationInstance; set => _destinationInstance = value; }

        /// <summary>
        /// Gets or sets the user group
        /// </summary>
        public byte DataUserGroup { get => _dataUserGroup; set => _dataUserGroup = value; }

        /// <summary>
        /// Gets or sets the change stamp
        /// </summary>
        public byte ParameterChangeStamp { get => _parameterChangeStamp; set => _parameterChangeStamp = value; }

        /// <summary>
        /// Gets or sets the command flag
        /// </summary>
        public Command CommandFlag { get => _commandFlag; set => _commandFlag = value; }

        /// <summary>
        /// Gets the pnf associtaed with this Class
        /// </summary>
        public uint Pgn { get => 0x0001FF1D; }

        /// <summary>
        /// Gets the name associated with this pgn
        /// </summary>
        public string Name { get => "Parameter Handle"; }

        /// <summary>
        /// Gets the NMEA2000 priority to use when sending this pgn
        /// </summary>
        public byte NmeaPriority { get => 0x03; }


        /// <summary>
        /// Gets the minimum packet size in bytes that this Pgn uses when sending or receiving data
        /// </summary>
        public int MinimumPacketSizeInBytes { get => 14; }

        /// <summary>
        /// Gets a value indicating whether the PGN uses fast packets or single packets
        /// </summary>
        /// <remarks></remarks>
        public bool IsFastPackage { get => true; }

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

            _manufacturingCode = PgnData.BytesToU16(rawData, IndexManufacturingCode);
            _destinationAddress = rawData[IndexDestinationAddress];
            _destinationInstance = rawData[IndexDestinationInstance];
            _dataUserGroup = rawData[IndexDataUserGroup];
            _parameterChangeStamp = rawData[IndexParameterChangeStamp];

            byte parameter = rawData[IndexParameterType];
            ushort id = PgnData.BytesToU16(rawData,IndexParameterId);

            // A command byte of 3 or above, or any undefined value, is stored as Unknown, so the
            // original byte is not kept.
            if (Enum.IsDefined(typeof(Command),rawData[IndexCommandFlag]))
            {
                _commandFlag = (Command)rawData[IndexCommandFlag];
            }
            else
            {
                _commandFlag = Command.Unknown;
            }

            // Only bytes 10 to 13 are handed on; any bytes past the minimum length are ignored.
            byte[] parameterData = new byte[4];

            parameterData[0] = rawData[IndexParameterData];
		    parameterData[1] = rawData[IndexParameterData + 1];
		    parameterData[2] = rawData[IndexParameterData + 2];
		    parameterData[3] = rawData[IndexParameterData + 3];

            _information = GetParameterClassFromRawData(parameter, id, parameterData);
        }


        /// <summary>
        /// Gets the buffer to send
        /// </summary>
        /// <returns>Byte Array containing the data to send</returns>
        public byte[] GetBuffer()
        {
            byte[] rawData = new byte[MinimumPacketSizeInBytes];
            byte[] work = PgnData.U16ToBytes(_manufacturingCode);

            rawData[IndexManufacturingCode] = work[0];
            rawData[IndexManufacturingCode + 1] = work[1];
            rawData[IndexDestinationAddress] = _destinationAddress;
            rawData[IndexDestinationInstance] = _destinationInstance;
            rawData[IndexDataUserGroup] = _dataUserGroup;
            rawData[IndexParameterChangeStamp] = _parameterChangeStamp;
            // Requires Infomation to be set first; type and id come from the parameter object, not
            // from the values parsed earlier.
            rawData[IndexParameterType] = _information.ParameterType;
            work = PgnData.U16ToBytes(_information.ParameterId);
            rawData[IndexParameterId] = work[0];
            rawData[IndexParameterId + 1] = work[1];
            rawData[IndexCommandFlag] = (byte)_commandFlag;

            // The parameter's GetBuffer must return at least 4 bytes; only the first 4 are copied.
            work = _information.GetBuffer();
            rawData[IndexParameterData] = work[0];
            rawData[IndexParameterData + 1] = work[1];
            rawData[IndexParameterData + 2] = work[2];
            rawData[IndexParameterData + 3] = work[3];

            return rawData;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Parses a raw data feed and returns the corresponding class representing the parameter information
        /// </summary>
        /// <param name="type">The parameter type</param>
        /// <param name="id">The parameter id</param>
        /// <param name="payLoad">The data payload</param>
        /// <returns>An IParameterHandleData representing the parameter</returns>
        private IParameterHandleData GetParameterClassFromRawData(byte type, ushort id, byte[] payLoad)
        {
            Type parType;
            // The name is the type as 2 hex digits followed by the id as 4, so type 255 and id 22
            // give "ParameterDataFF0016".
            string parName = string.Format("ParameterData{0:X2}{1:X4}", type, id);

            if (_allParameterClasses.TryGetValue(parName, out parType))
            {
                Assembly assembly = Assembly.GetExecutingAssembly();
                // Needs a public parameterless constructor; the 4 bytes are parsed afterwards
                // rather than passed to a constructor.
                IParameterHandleData result = (IParameterHandleData)assembly.CreateInstance(parType.ToString());
                result.ParseBuffer(payLoad);
                return result;
            }

            // Pairs with no matching class still round-trip as a generic value holding the raw
            // type, id and bytes.
            return new ParameterDataGeneric(type, id, payLoad);
        }

		#endregion
	}
}
