using System;

namespace Welmelio.Pgn
{
   /// <summary>
   /// Class contains data related to the PGN standard. The NMEA2000 PGN standard is taken as the
   /// default.
   ///
   /// This class is not a base class for any PGNs, so no inheritance is expected
   /// </summary>
   public static class PgnData
   {
      #region NMEA2000 Defaults:

      /// <summary>
      /// Constant value for the broadcast address, this is used for broadcasting hence has no destination.
      /// </summary>
      public const byte BroadcastAddress = 0xFF;

      /// <summary>
      /// If a PGN is using a manufacturing code then this should be set to be the "false" value
      /// </summary>
      public const UInt16 DefaultManufacturingCode = 0x9F41; /// According to CAN spec (software developers manual.pdf) page 19.

      /// <summary>
      /// Default  PGN payload size is 8 bytes for NMEA2000
      /// </summary>
      public const byte DefaultPayloadInBytes = 8; /// Byte

      /// <summary>
      /// Default maximumx size of a fast package.
      /// </summary>
      public const int FastPacketMaximumCount = 256;

      /// <summary>
      /// Default maximum size of a fast packet in bytes.
      /// </summary>
      public const int FastPacketMaximumSizeInBytes = 1791; /// Bytes

      #endregion
      #region Type conversion facilities on the physical packets

      /// <summary>
      /// Converst a U16bit value to a byte buffer.
      /// </summary>
      /// <param name="toConvert">UInt16 to convert.</param>
      /// <returns>2 byte array containing the converted bytes.</returns>
      public static byte[] U16ToBytes( UInt16 toConvert )
      {
         // Little-endian order: the low byte comes first.
         byte[] result = new byte[2];
         result[0] = (byte)( toConvert & 0xFF );
         result[1] = (byte)( toConvert >> 8 );

         return result;
      }

      /// <summary>
      /// Converts an U16 value into an array of bytes. Index
      /// </summary>
      /// <param name="array">array of bytes.</param>
      /// <param name="index">Index to start extracting from.</param>
      /// <returns>Returns an UInt16 from the array of bytes.</returns>
      public static UInt16 BytesToU16( byte[] array, int index )
      {
         UInt16 result;
         bool shouldExecute = array != null;
         if( !shouldExecute )
            throw new ArgumentNullException( "array" );

         shouldExecute = index >= 0;
         if( !shouldExecute )
            throw new ArgumentOutOfRangeException( "index" );

         // Two bytes are needed from index, so the last valid index is Length-2.
         shouldExecute = index <= array.Length - 2;
         if( !shouldExecute )
            throw new ArgumentOutOfRangeException( "index" );

         result = array[index];
         // Little-endian, so bytes {0x41,0x9F} give 0x9F41.
         result += (UInt16)( array[index + 1] * 0x100 );

         return result;
      }

      /// <summary>
      /// Converts 3 bytes of data into a sigle unsigned integer value.
      /// </summary>
      /// <param name="array">Array to convert</param>
      /// <param name="index">index within the array to start converting from, this must be before the last value
      /// in the array as there must be 3 bytes to work with form that point on.
      /// </param>
      /// <returns>Value as an unsigned integer.</returns>
      public static UInt32 BytesToU24( byte[] array, int index )
      {
         UInt32 result;
         bool shouldExecute = array != null;
         if( !shouldExecute )
            throw new ArgumentNullException( "array" );

         shouldExecute = index >= 0;
         if( !shouldExecute )
            throw new ArgumentOutOfRangeException( "index" );

         // Three bytes are needed, so the last valid index is Length-3.
         shouldExecute = index <= array.Length - 3;
         if( !shouldExecute )
            throw new ArgumentOutOfRangeException( "index" );

         // Little-endian, so {0x01,0x02,0x03} gives 0x030201.
         result = array[index];
         result += (UInt32)( array[index + 1] << 8 );
         result += (UInt32)( array[index + 2] << 16 );

         return result;
      }

      /// <summary>
      /// Converts a UInt32 value down to 3 bytes i.e. U24.
      /// </summary>
      /// <param name="toConvert">Value to convert.</param>
      /// <returns>3 byte array with the details of the UInt24 encoded inside.</returns>
      public static byte[] U24ToBytes( UInt32 toConvert )
      {
         byte[] result = new byte[3];
         // Bits above 23 are dropped, so 0x01000000 encodes as zeros.
         result[0] = (byte)( toConvert & 0xFF );
         result[1] = (byte)( ( toConvert >> 8 ) & 0xFF );
         result[2] = (byte)( ( toConvert >> 16 ) & 0xFF );

         return result;
      }

      #endregion
   }

}
