using System;

namespace Welmelio.Pgn
{
   /// <summary>
   /// This param of PGN allows the changing of the value of specific parameter e.g. the backlight level.
   /// </summary>
   public class Pgn61184 : IPgn
   {
      #region Enums

      /// <summary>
      /// The command action for this PGN. Note If/Else comparisons should be used, i.e. say GetValue is false
      /// and S2tValue is true.
      /// </summary>
      public enum CommandAction
      {
         GetValue = 0,
         SetValue,
      }

      /// <summary>
      /// The parameter id for the first 2 bytes of the parameter values data block.
      /// </summary>
      public enum ParameterId : ushort
      {
         UniqueNumber = 0x100,
         ControlUnitTypeAndStatus = 0x151,
         SoundAndLight = 0x152,
      }

      /// <summary>
      /// This is the event ID for event 152, all events are listed below:
      /// </summary>
      public enum SoundAndLightEventId : byte
      {
         NormalSoundLevel = 1,
         WarningSoundLevel = 2,
         AlarmSoundLevel = 3,
         LowFrequencyTone = 4,
         MediumFrequencyTone = 5,
         HighFrequencyTone = 6,
         KeyPress = 7,
         SoundActivation = 8,
         LightLevel = 9,
         Colour = 10,
      }

      /// <summary>
      /// The parameter type for event 0x151, this is present inside the Parameter value at byte 0.
      /// </summary>
      public enum ControlUnitTypeAndStatusParameterType : byte
      {
         GroupId = 3,
         Reset = 4,
         MasterDeviceId = 6,
         MasterDeviceIdAsWell = 7,
      }

      /// <summary>
      /// The sender unit for event type 0x151, this is present inside the parameter value at byte 2.
      /// </summary>
      public enum ControlUnitTypeAndStatusSenderUnit : byte
      {
         Master = 0,
         OP30   = 1,
      }



      #endregion

      #region Local members and constants

      /// <summary>
      /// Constant: MAsk to use to extract the 3 bits which indicate the "send event"
      /// </summary>
      public const byte ControlUnitSenderShift = 0;

      /// <summary>
      /// Constant: Mask to use to be apply to the result of a right shift by {ControlUnitSenderShift}
      /// </summary>
      public const byte ControlUnitSenderMask = 7;

      /// <summary>
      /// Which bit pos the ControlUnit Type bitfield looks at. This is a shift value and the mask should then be applied
      /// depending on which type needs to be looked at.
      /// </summary>
      public const byte ControlUnitTypeShift = 3;

      /// <summary>
      /// Mask to be used after the control unit type field has been aligned at colum bit position 0.
      /// </summary>
      public const byte ControlUnitTypeMask = 7;

      /// <summary>
      /// Parameter values always occupy bytes 4-7 of the 8-byte frame.
      /// </summary>
      private const int PARAMETERVALUES_LENGTH_INBYTES = 4; /// Byte

      /// <summary>
      /// Bit 7 of byte 3 selects set or get, and bit 6 is always written as 1.
      /// </summary>
      private const byte MASK_SET = 0x80;
      private const byte MASK_RESERVED = 0x40;

      private const int INDEX_MANUFACTURING_CODE = 0;
      private const int INDEX_SIMNET_PARAMETERID = 2;
      private const int INDEX_DATABYTES = 4;

      /// <summary>
      /// A wire layout is used: bytes 0-1 hold the manufacturing code, bytes 2-3 hold a 14-bit
      /// parameter id plus flags, and bytes 4-7 hold the values.
      /// </summary>
      private UInt16 _manufacturingCode;
      private UInt16 _simNetParameterId;
      private CommandAction _commandAction;
      private byte[] _parameterValues;

      #endregion

      #region Construction

      /// <summary>
      /// Class constructor - Parses a buffer into this class.
      /// </summary>
      /// <param name="bufferToParse">Byffer to parse.</param>
      public Pgn61184( byte[] bufferToParse )
         : this()
      {
         ParseBuffer( bufferToParse );
      }

      /// <summary>
      /// Class constructor - <see cref="Pgn61184"/>
      /// </summary>
      public Pgn61184()
      {
         // Starts with four zero bytes, so GetBuffer can run before any values are assigned.
         _parameterValues = new byte[PARAMETERVALUES_LENGTH_INBYTES];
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
      /// Gets / Sets the SimNet parameter ID. This is an enumeration from 0 to 16383 (though 33 is
      /// the only value known to be used).
      /// </summary>
      public UInt16 SimnetParameterId
      {
         get
         {
            return _simNetParameterId;
         }

         set
         {
            // Not masked here. Bits 14-15 of the id share byte 3 with the flag bits when encoded.
            _simNetParameterId = value;
         }
      }

      /// <summary>
      /// Gets / Sets the command to give with this command request
      /// </summary>
      public CommandAction Command
      {
         get
         {
            return _commandAction;
         }

         set
         {
            _commandAction = value;
         }
      }

      /// <summary>
      /// Gets / Sets the parameter values for this command request. 
      /// </summary>
      public byte[] ParameterValues
      {
         get
         {
            return _parameterValues;
         }

         set
         {
            bool shouldExecute = value != null;
            if( !shouldExecute )
            {
               throw new ArgumentNullException( "value" );
            }

            shouldExecute = value.Length == PARAMETERVALUES_LENGTH_INBYTES;
            if( !shouldExecute )
            {
               throw new ArgumentException( "ParameterValues must be exactly " + PARAMETERVALUES_LENGTH_INBYTES + " bytes in length", "value" );
            }

            // Stored as a copy, since ParseBuffer writes into this array in place.
            _parameterValues = (byte[])value.Clone();
         }
      }


      #endregion

      #region IPgn Members

      public uint Pgn
      {
         get
         {
            return 61184;
         }
      }

      public string Name
      {
         get
         {
            return "Parameter Command";
         }
      }

      public byte NmeaPriority
      {
         get
         {
            return 3;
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

         shouldExecute = rawData.Length >= this.MinimumPacketSizeInBytes;
         if( !shouldExecute )
         {
            throw new ArgumentOutOfRangeException( "rawData", "Buffer must be at least " + this.MinimumPacketSizeInBytes + " bytes in size" );
         }

         _manufacturingCode = PgnData.BytesToU16( rawData, INDEX_MANUFACTURING_CODE );
         _simNetParameterId = PgnData.BytesToU16( rawData, INDEX_SIMNET_PARAMETERID );
         // Removes the flag bits in byte 3, such as bit 7 for set and bit 6 reserved, from the id.
         _simNetParameterId &= ( 0x3FFF ); // Clear off the unusued bits:

         // INDEX_DATABYTES - 1 is byte 3, the high byte of the parameter id.
         shouldExecute = ( rawData[INDEX_DATABYTES - 1] & MASK_SET ) == MASK_SET;
         if( shouldExecute )
         {
            _commandAction = CommandAction.SetValue;
         }
         else
         {
            _commandAction = CommandAction.GetValue;
         }

         // Now copy the data across to the buffer:
         _parameterValues[0] = rawData[INDEX_DATABYTES];
         _parameterValues[1] = rawData[INDEX_DATABYTES + 1];
         _parameterValues[2] = rawData[INDEX_DATABYTES + 2];
         _parameterValues[3] = rawData[INDEX_DATABYTES + 3];
      }

      public byte[] GetBuffer()
      {
         // All is set of inside this PGN so ensure that the buffer is fixed at 8 bytes:
         byte[] buffer = new byte[this.MinimumPacketSizeInBytes];

         byte[] temp = PgnData.U16ToBytes( _manufacturingCode );
         buffer[INDEX_MANUFACTURING_CODE + 0] = temp[0];
         buffer[INDEX_MANUFACTURING_CODE + 1] = temp[1];

         temp = PgnData.U16ToBytes( _simNetParameterId );
         buffer[INDEX_SIMNET_PARAMETERID + 0] = temp[0];
         buffer[INDEX_SIMNET_PARAMETERID + 1] = temp[1];

         // Set the reserved bit as per the spec. For reasons not known, these are sent as 01 in the unused bits:
         buffer[INDEX_DATABYTES - 1] |= MASK_RESERVED;

         // Set the command action based on the value:
         if( _commandAction == CommandAction.GetValue )
         {
            // Only bit 7 is cleared. A set id bit 15 would otherwise stay mixed in.
            buffer[INDEX_DATABYTES - 1] &= (byte)( ~MASK_SET & 0xFF );
         }
         else
         {
            buffer[INDEX_DATABYTES - 1] |= MASK_SET;
         }


         // Copy across the parameter values. NOTE: All 4 bytes MUST be assigned correctly:
         buffer[INDEX_DATABYTES + 0] = _parameterValues[0];
         buffer[INDEX_DATABYTES + 1] = _parameterValues[1];
         buffer[INDEX_DATABYTES + 2] = _parameterValues[2];
         buffer[INDEX_DATABYTES + 3] = _parameterValues[3];

         return buffer;
      }



      #endregion
   }
}
