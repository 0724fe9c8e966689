using System;

namespace Welmelio.Pgn
{
   /// <summary>
   /// This PGN is to Load the RAM for programming purposes.
   ///
   /// The data like the programming continues with PGN 128002
   /// </summary>
   public class Pgn130818 : IPgn
   {
      #region public enums
      /// <summary>
      /// Enum represents the valid operation current status inside
      /// a Pgn upgrade state - {Pgn64245.UpdateStateNow}
      /// </summary>
      public enum Operation : byte
      {
         /// <summary>
         /// NMEA 2000 version of the CMD_INVALID
         /// </summary>
         Invalid = 0x00,

         /// <summary>
         /// NMEA 2000 version of the LOAD_RAM Command.
         /// </summary>
         LoadRam = 0x04,

         /// <summary>
         /// NMEA 2000 version of the STATUS_OK command.
         /// </summary>
         Ok = 0x34,

         /// <summary>
         /// NMEA 2000 version of the STATUS ERROR command.
         /// </summary>
         Error = 0xF4,
      }
      #endregion

      #region Local members

      /// <summary>
      /// The header is 6 bytes: manufacturing code (2), RAM index (3), and operation (1).
      /// </summary>
      private const int MINPACKET_SIZE_INBYTES = 6;
      /// <summary>
      /// The largest payload is 217 data bytes, so a whole buffer can be at most 223 bytes.
      /// </summary>
      private const int MAXDATAPACKET_SIZE_INBYTES = 217;

      /// <summary>
      /// Intended index of the Manufacturing Code
      /// </summary>
      private const int INDEX_MANUFACTURINGCODE = 0;

      /// <summary>
      /// Index of the Ram Address
      /// </summary>
      private const int INDEX_RAMBUFFERINDEX = 2;

      /// <summary>
      /// Index of the Operation.
      /// </summary>
      private const int INDEX_OPERATION = 5;

      /// <summary>
      /// Index of the data bytes:
      /// </summary>
      private const int INDEX_DATABYTES = 6;

      UInt16 _manufacturingCode;
      /// <summary>
      /// Bounded by the setter only. ParseBuffer stores any 24-bit value without checking.
      /// </summary>
      UInt32 _ramBufferIndex;
      Operation _operation;
      byte[] _dataBytes;

      #endregion

      #region Construction

      public Pgn130818( byte[] bufferToParse )
         : this()
      {
         ParseBuffer( bufferToParse );
      }

      /// <summary>
      /// Constructor
      /// </summary>
      public Pgn130818()
      {
         _dataBytes = new byte[0];
         // A new instance reports Error until it is parsed or set.
         _operation = Operation.Error;
      }

      #endregion

      #region Public Members

      public UInt16 ManufacturingCode
      {
         get
         {
            return _manufacturingCode;
         }
         set
         {
            _manufacturingCode = value;
         }
      }

      /// <summary>
      /// Gets / Sets the RAM buffer index. This must be bewteen 0 and 8191.
      /// </summary>
      public UInt32 RamBufferIndex
      {
         get
         {
            return _ramBufferIndex;
         }
         set
         {
            if( value > 8191 )
               throw new ArgumentOutOfRangeException( "value", "Value must be between 0 and 8191 inclusive" );
            _ramBufferIndex = value;
         }
      }

      /// <summary>
      /// Gets/Sets the Program Operation state.
      /// </summary>
      public Operation ProgramState
      {
         get
         {
            return _operation;
         }
         set
         {
            _operation = value;
         }
      }

      /// <summary>
      /// Gets / Sets the "payload" data excluding the ManufacturinCode, ramBufferIndex and command.
      /// </summary>
      public byte[] DataBytes
      {
         get
         {
            return _dataBytes;
         }
         set
         {
            bool shouldExecute = value != null;
            if( !shouldExecute )
            {
               throw new ArgumentNullException( "value" );
            }

            shouldExecute = value.Length <= MAXDATAPACKET_SIZE_INBYTES;
            if( !shouldExecute )
            {
               throw new ArgumentOutOfRangeException( "value", "buffer must be between 0 and " + MAXDATAPACKET_SIZE_INBYTES + " bytes long inclusive" );
            }

            // Stored by reference. An empty array gives a buffer with only the 6-byte header.
            _dataBytes = value;
         }
      }

      #endregion

      #region IPgn Members

      public uint Pgn
      {
         get
         {
            return 130818;
         }
      }

      public string Name
      {
         get
         {
            return "Reprogramming Data";
         }
      }

      public byte NmeaPriority
      {
         get
         {
            return 7;
         }
      }

      public int MinimumPacketSizeInBytes
      {
         get
         {
            return MINPACKET_SIZE_INBYTES;
         }
      }

      public bool IsFastPackage
      {
         get
         {
            return true;
         }
      }

      public void ParseBuffer( byte[] rawData )
      {
         bool shouldExecute = rawData != null;
         if( !shouldExecute )
         {
            throw new ArgumentNullException( "rawData" );
         }

         // Do a first pass basic ssanity check:
         shouldExecute = rawData.Length >= this.MinimumPacketSizeInBytes;
         if( !shouldExecute )
         {
            throw new ArgumentOutOfRangeException( "rawData", "Buffer must be at least " + this.MinimumPacketSizeInBytes + " bytes in size" );
         }

         // Do an additional check to ensure that the values are not hitting the limit
         shouldExecute = rawData.Length <= ( MAXDATAPACKET_SIZE_INBYTES + MINPACKET_SIZE_INBYTES );
         if( !shouldExecute )
         {
            throw new ArgumentOutOfRangeException( "rawData", "Buffer cannot be larger than " + ( MAXDATAPACKET_SIZE_INBYTES + MINPACKET_SIZE_INBYTES ) + " bytes in size" );
         }

         _manufacturingCode = PgnData.BytesToU16( rawData, INDEX_MANUFACTURINGCODE );
         _ramBufferIndex = PgnData.BytesToU24( rawData, INDEX_RAMBUFFERINDEX );
         // Casts without validation, so bytes not in Operation are kept as unnamed values.
         _operation = (Operation)rawData[INDEX_OPERATION];

         // And copy the rest across:
         _dataBytes = new byte[rawData.Length - INDEX_DATABYTES];
         Buffer.BlockCopy( rawData, INDEX_DATABYTES, _dataBytes, 0, _dataBytes.Length );
      }

      public byte[] GetBuffer()
      {

         // Allocate the buffer to the correct size i.e. payload +  6 bytes
         byte[] buffer = new byte[this.MinimumPacketSizeInBytes + _dataBytes.Length];

         // Build up the header into the buffer first.
         byte[] temp = PgnData.U16ToBytes( _manufacturingCode );
         buffer[INDEX_MANUFACTURINGCODE + 0] = temp[0];
         buffer[INDEX_MANUFACTURINGCODE + 1] = temp[1];

         temp = PgnData.U24ToBytes( _ramBufferIndex );
         buffer[INDEX_RAMBUFFERINDEX + 0] = temp[0];
         buffer[INDEX_RAMBUFFERINDEX + 1] = temp[1];
         buffer[INDEX_RAMBUFFERINDEX + 2] = temp[2];

         buffer[INDEX_OPERATION] = (byte)_operation;

         // copy across the buffer bytes:
         Buffer.BlockCopy( _dataBytes, 0, buffer, INDEX_DATABYTES, _dataBytes.Length );
         return buffer;
      }


      #endregion
   }
}
