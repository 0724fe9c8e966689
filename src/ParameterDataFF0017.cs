using System;

namespace Welmelio.Pgn
{
   /// <summary>
   /// This class represents a PgnParameter version of the SimNet 17FF00 command. This class is used by the command
   /// pgnFF through its attached ParameterData and has the parameter id 17. This is used to transfer theserial number
   /// over the network between SimNet 2000 and 3GP devices.
   /// </summary>
   public class ParameterDataFF0017 : IParameterHandleData
   {
      #region Local Members
      /// <summary>
      /// The value is kept to 20 bits by the setter and by ParseBuffer, which masks byte 2 to its
      /// low nibble.
      /// </summary>
      private UInt32 _serialNumber;
      #endregion

      #region Construction

      /// <summary>
      /// Class constructor. Note - this is designed to be used by <see cref="Pgn130845"/>
      /// </summary>
      /// <param name="payLoad">8 Byte buffer representing the payloqad to parse.</param>
      public ParameterDataFF0017( byte[] payLoad )
      {
         ParseBuffer( payLoad );
      }

      /// <summary>
      /// Class constructor
      /// </summary>
      public ParameterDataFF0017()
      {
         // Initialise to Zero - Serial numbers are 0 - 1048575
         _serialNumber = 0;
      }

      /// <summary>
      /// Gets / Sets the serial number i.e. US32. This is capped at being a 20 bit value since the upper value 
      /// 12 bits in the buffer are reserved for other purpsosed.
      /// </summary>
      public UInt32 SerialNumber
      {
         get
         {
            return _serialNumber;
         }
         set
         {
            // The mask gives 0-1048575. For example, 0x123456 becomes 0x23456.
            _serialNumber = value & 0xFFFFF;
         }
      }

      #endregion

      #region IParameterHandleData Members

      public byte ParameterType
      {
         get
         {
            return 0xFF;
         }
      }

      public ushort ParameterId
      {
         get
         {
            return 0x17;
         }
      }

      public string Name
      {
         get
         {
            return "Serial Number";
         }
      }

      public void ParseBuffer( byte[] rawData )
      {
         bool shouldExecute = rawData != null;
         if( !shouldExecute )
         {
            throw new ArgumentNullException( "rawData" );
         }

         // Exactly 4 bytes, matching the parameter-value block of Pgn61184.
         shouldExecute = rawData.Length == 4;
         if( !shouldExecute )
         {
            throw new ArgumentException( "RawData must be 4 bytes in length", "rawData" );
         }

         _serialNumber = rawData[0];
         _serialNumber += (UInt32)( rawData[1] << 8 );
         // The upper nibble of byte 2 and all of byte 3 are ignored.
         _serialNumber += (UInt32)( ( rawData[2] & 0xF ) << 16 );
      }

      public byte[] GetBuffer()
      {
         byte[] buffer = new byte[4];

         buffer[0] = (byte)( _serialNumber & 0xFF );
         buffer[1] = (byte)( ( _serialNumber >> 8 ) & 0xFF );
         buffer[2] = (byte)( ( _serialNumber >> 16 ) & 0xF );
         // Byte 3 and the upper nibble of byte 2 always go out as zero.
         buffer[3] = 0;

         return buffer;
      }

      #endregion
   }

}
