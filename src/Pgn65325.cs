using System;

namespace Welmelio.Pgn
{
   /// <summary>
   /// This class represents the Pgn Reprogramming Control.  The data which is pushed into this state is consumed
   /// by the PgnReprogrammingData class.
   /// </summary>
   public class Pgn65325 : IPgn
   {
      #region Enums

      /// <summary>
      /// Enum represents the valid operation states for the upgrade of a sim device over SimNet. This is because the
      /// Nmea2000 values are different from the SimNet/SimNetLight ones.
      /// </summary>
      public enum Operation : byte
      {
         /// <summary>
         /// NMEA 2000 version of the Unknown command. Invalid value.
         /// </summary>
         Invalid = 0x00,


         /// <summary>
         /// NMEA 2000 version of the CMD_READ command.
         /// </summary>
         Read = 0x01,


         /// <summary>
         /// NMEA 2000 version of the BLANK_CHECK command.
         /// </summary>
         BlankCheck = 0x02,


         /// <summary>
         /// NMEA 2000 version of the ERASE_SECTOR command.
         /// </summary>
         EraseSector = 0x03,


         /// <summary>
         /// NMEA 2000 version of the LOAD_RAM Command.
         /// </summary>
         LoadRam = 0x04,


         /// <summary>
         /// NMEA 2000 version of the WRITE_SECTOR command.
         /// </summary>
         Write = 0x05,


         /// <summary>
         /// NMEA 2000 version of the RESET Command.
         /// </summary>
         Reset = 0x06,


         /// <summary>
         /// NMEA 2000 pseudo state value - NOT USED ON THE WIRE.
         /// </summary>
         Unknown = 0xFF,
      }

      #endregion

      #region Local Memebers

      /// <summary>
      /// Two trailing data bytes fill bytes 6-7 of the 8-byte frame.
      /// </summary>
      private const int DATABYTES_LENGTH_INBYTES = 2; /// Byte

      private const int INDEX_MANUFACTURING_CODE = 0;
      private const int INDEX_FLASHORRAM_ADDRESS = 2;
      private const int INDEX_OPERATION = 5;
      private const int INDEX_DATABYTES = 6;

      private byte[] _dataBytes;
      private Operation _operation;
      private UInt16 _manufacturingCode;
      private UInt32 _flashOrRamBufferAddress;

      #endregion

      #region Construction

      /// <summary>
      /// Class constructor - Parses a buffere into this class.
      /// </summary>
      /// <param name="bufferToParse">Byffer to parse.</param>
      public Pgn65325( byte[] bufferToParse )
         : this()
      {
         ParseBuffer( bufferToParse );
      }

      /// <summary>
      /// Class constructor - <see cref="Pgn65325"/>
      /// </summary>
      public Pgn65325()
      {
         _dataBytes = new byte[DATABYTES_LENGTH_INBYTES];
      }

      #endregion

      #region Public properties

      /// <summary>
      /// Gets / Sets the Manufacturing Code for this PGN.
      /// </summary>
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
      /// Gets / Sets the RAM or FLASH address as represented by the 21st bit in the first 3 bytes of the data
      /// within the X.
      /// </summary>
      public UInt32 FlashOrRamBufferAddress
      {
         get
         {
            return _flashOrRamBufferAddress;
         }

         set
         {
            // Not masked. GetBuffer emits only the low 24 bits.
            _flashOrRamBufferAddress = value;
         }
      }

      /// <summary>
      /// Gets / Sets the programming state. Note that the NMEA2000 programming states are defined at {Programming...}.
      /// </summary>
      public Operation ProgrammingState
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
      /// Extra bytes for commands that need additional data, e.g. when changing state (like an erase) pass along the number of sectors to hit.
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
            shouldExecute = value.Length == DATABYTES_LENGTH_INBYTES;
            if( !shouldExecute )
            {
               throw new ArgumentException( "DataBytes must be exactly " + DATABYTES_LENGTH_INBYTES + " bytes in length", "value" );
            }

            // Stored as a copy, since ParseBuffer writes into this array in place.
            _dataBytes = (byte[])value.Clone();
         }
      }

      #endregion

      #region IPgn Members

      public uint Pgn
      {
         get
         {
            return 65325;
         }
      }

      public string Name
      {
         get
         {
            return "Reprogramming Control";
         }
      }

      public byte NmeaPriority
      {
         get
         {
            return 6;
         }
      }

      public int MinimumPacketSizeInBytes
      {
         get
         {
            return 8;
         }
      }

      public bool IsFastPackage
      {
         get
         {
            return false;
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

         _manufacturingCode = PgnData.BytesToU16( rawData, INDEX_MANUFACTURING_CODE );
         _flashOrRamBufferAddress = rawData[INDEX_FLASHORRAM_ADDRESS];
         _flashOrRamBufferAddress += (UInt32)( rawData[INDEX_FLASHORRAM_ADDRESS + 1] ) << 8;
         _flashOrRamBufferAddress += (UInt32)( rawData[INDEX_FLASHORRAM_ADDRESS + 2] ) << 16;
         // Enum.ToObject accepts undefined bytes without an error.
         _operation = (Operation)Enum.ToObject( typeof( Operation ), rawData[INDEX_OPERATION] );
         // Writes into the existing array, so DataBytes references taken earlier change with it.
         _dataBytes[0] = rawData[INDEX_DATABYTES];
         _dataBytes[1] = rawData[INDEX_DATABYTES + 1];
      }

      public byte[] GetBuffer()
      {
         byte[] buffer = new byte[this.MinimumPacketSizeInBytes];

         byte[] temp = PgnData.U16ToBytes( _manufacturingCode );
         buffer[INDEX_MANUFACTURING_CODE] = temp[0];
         buffer[INDEX_MANUFACTURING_CODE + 1] = temp[1];

         buffer[INDEX_FLASHORRAM_ADDRESS] = (byte)( _flashOrRamBufferAddress & 0xFF );
         buffer[INDEX_FLASHORRAM_ADDRESS + 1] = (byte)( ( _flashOrRamBufferAddress >> 8 ) & 0xFF );
         buffer[INDEX_FLASHORRAM_ADDRESS + 2] = (byte)( ( _flashOrRamBufferAddress >> 16 ) & 0xFF );

         buffer[INDEX_OPERATION] = (byte)_operation;

         buffer[INDEX_DATABYTES] = _dataBytes[0];
         buffer[INDEX_DATABYTES + 1] = _dataBytes[1];

         return buffer;
      }

      #endregion
   }
}
