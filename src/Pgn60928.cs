using System;

namespace Welmelio.Pgn
{
   /// <summary>
   /// This PGN type contains the ISO Address Claim (NAME) of a node.
   /// </summary>
   public class Pgn60928 : IPgn
   {
      #region Private members

      /// <summary>
      /// Bit 7 of byte 7 carries the self-configurable flag; ParseBuffer reads it into its own
      /// field, and GetBuffer ORs it back in from that field.
      /// </summary>
      private const int SelfConfigurableMask = 0x80;

      /// <summary>
      /// Inically use the highest bit of the Nmea2000UniqueId to indicate compatibility.
      /// </summary>
      private const uint LorneViaNmea2000CompatibilityMask = 0x00100000;

      /// <summary>
      /// Holds the 21-bit unique id. The bits above bit 20 stay clear only because the setter and
      /// ParseBuffer mask them off.
      /// </summary>
      private uint _nmea2000UniqueId;
      private ushort _manufacturingCode;
      /// <summary>
      /// One byte shared by two fields: ECU instance in bits 0-2 and function instance in bits 3-7.
      /// </summary>
      private byte _deviceInstance;
      private byte _isoFunction;
      private byte _deviceClass;
      /// <summary>
      /// System instance sits in bits 0-3 and industry group in bits 4-6. Bit 7 is the
      /// self-configurable flag, which is kept separately in _selfConfigurable.
      /// </summary>
      private byte _systemInstanceAndIndustryGroup;
      private bool _selfConfigurable;

      #endregion

      #region Construction

      /// <summary>
      /// Constructor
      /// </summary>
      /// <param name="bufferToParse"></param>
      public Pgn60928( byte[] bufferToParse ) : this()
      {
         ParseBuffer( bufferToParse );
      }

      /// <summary>
      /// Constructor
      /// </summary>
      public Pgn60928()
      {

      }

      #endregion

      #region Public methods and properties

      /// <summary>
      /// Set / Gets the Nmea2000 Unique ID. This value must be 21 bits in length.
      /// </summary>
      public uint Nmea2000UniqueId
      {
         get
         {
            return _nmea2000UniqueId;
         }
         set
         {
            // Higher bits are dropped without an error, so a value such as 0x200001 is stored as
            // 0x000001.
            _nmea2000UniqueId = ( value & 0x1FFFFF );
         }
      }

      /// <summary>
      /// Gets a value which indicates if the NMEA2000 unique id has a bit set which indicated that the device is
      /// NMEA2000 compatible, with the correct PGNs
      /// </summary>
      public bool LorneViaIsNmea2000Compatible
      {
         get
         {
            // The mask is bit 20, the highest of the 21 id bits, so any id of 0x100000 or above
            // reports true.
            if( ( _nmea2000UniqueId & LorneViaNmea2000CompatibilityMask ) == LorneViaNmea2000CompatibilityMask )
               return true;
            else
               return false;
         }
      }


      /// <summary>
      ///  Set/Gets the manufacturing code. This must be 11 bits in length.
      /// </summary>
      public ushort ManufacturingCode
      {
         get
         {
            return _manufacturingCode;
         }

         set
         {
            // Keeps only 11 bits, so 0x0801 is stored as 0x001. GetBuffer splits these 11 bits
            // across bytes 2 and 3.
            _manufacturingCode = (ushort) ( value & 0x7FF );
         }
      }

      /// <summary>
      /// Gets / Sets the Iso ECU Instance value. This has a maxiumum value of 7 and mimimum of 0.
      /// </summary>
      public byte IsoEcuInstace
      {
         get
         {
            return (byte)( _deviceInstance & 0x07 );
         }

         set
         {
            // Clears only the low three bits, so the function instance in bits 3-7 is left as it
            // was.
            _deviceInstance &= 0xF8;
            _deviceInstance |= (byte)( value & 0x07 );
         }
      }

      /// <summary>
      /// Gets / Sets the Iso Function Instance value. This has a maximum value of 31 and minimum of 0.
      /// </summary>
      public byte IsoFunctionInstance
      {
         get
         {
            return (byte)( _deviceInstance >> 3 );
         }

         set
         {
            // Keeps the ECU instance bits and replaces only the upper five. For example, ECU 5
            // with function 2 gives 0x15.
            _deviceInstance &= 0x07;
            _deviceInstance |= (byte)( ( value & 0x1F ) << 3 );

         }

      }

      /// <summary>
      /// Gets / Sets the Iso function of this node.
      /// </summary>
      public byte IsoFunction
      {
         get
         {
            return _isoFunction;
         }
         set
         {
            _isoFunction = value;
         }
      }

      /// <summary>
      /// Sets / Gets the device class as defined in PGN 59904 Class A,2 of the NMEA2000 Naviagtion standard.
      ///
      /// </summary>
      public byte DeviceClass
      {
         get
         {
            // Byte 6 holds the class in bits 1-7, and bit 0 is dropped when read.
            return (byte)( _deviceClass >> 1 );
         }

         set
         {
            // The value is shifted into bits 1-7, so bit 0 of byte 6 is always written as zero.
            _deviceClass = (byte)( ( value & 0x7F ) << 1 );
         }
      }

      public byte SystemInstance
      {
         get
         {
            return (byte)( _systemInstanceAndIndustryGroup & 0x0F );
         }
         set
         {
            // Clears the low nibble only, so the industry group in bits 4-6 is kept.
            _systemInstanceAndIndustryGroup &= 0xF0;
            _systemInstanceAndIndustryGroup |= (byte)( value & 0x0F );
         }
      }

      public byte IndustryGroup
      {
         get
         {
            return (byte)( _systemInstanceAndIndustryGroup >> 4 & 0x07 );
         }
         set
         {
            // The mask 0x8F keeps the system instance in bits 0-3 and clears only bits 4-6.
            _systemInstanceAndIndustryGroup &= 0x8F;
            _systemInstanceAndIndustryGroup |= (byte)( ( value & 0x07 ) << 4 );
         }

      }

      public bool SelfConfigurable
      {
         get
         {
            return _selfConfigurable;
         }
         set
         {
            _selfConfigurable = value;
         }
      }

      public string FullNameAsHexString
      {
         get
         {
            // Builds the hex string from a fresh encoding, so it always reflects the current
            // property values.
            byte[] buffer = this.GetBuffer();
            return BitConverter.ToString( buffer );
         }
      }

      #endregion

      #region IPgn Members

      public uint Pgn
      {
         get
         {
            return 60928;
         }
      }

      public string Name
      {
         get
         {
            return "ISO Address Claim (NAME)";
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
         // Checks null first, because the length test below would otherwise throw a
         // NullReferenceException.
         bool shouldExecute = rawData != null;
         if( !shouldExecute )
         {
            throw new ArgumentNullException( "rawData" );
         }

         // Longer buffers are accepted, and only the first 8 bytes are read.
         shouldExecute = rawData.Length >= this.MinimumPacketSizeInBytes;
         if( !shouldExecute )
         {
            throw new ArgumentOutOfRangeException( "rawData", "Buffer must be at least " + this.MinimumPacketSizeInBytes + " bytes in size" );
         }

         // The 21-bit id is little-endian: bytes 0 and 1, then the low five bits of byte 2.
         _nmea2000UniqueId = rawData[0];
         _nmea2000UniqueId += (uint)( rawData[1] << 8 );
         _nmea2000UniqueId += (uint)( ( rawData[2] & 0x1F ) << 16 );

         // The manufacturing code takes the top three bits of byte 2 as its low bits and byte 3 as
         // its high eight bits. For example, byte2=0xE0 and byte3=0x01 give 7 + 8 = 15.
         _manufacturingCode = (ushort)( rawData[2] >> 5 );
         _manufacturingCode += (ushort)( rawData[3] << 3 );

         _deviceInstance = rawData[4];

         _isoFunction = rawData[5];

         _deviceClass = rawData[6];

         // Bit 7 is left out here, since _selfConfigurable holds it.
         _systemInstanceAndIndustryGroup = (byte)( rawData[7] & ~SelfConfigurableMask );

         shouldExecute = ( rawData[7] & SelfConfigurableMask ) == SelfConfigurableMask;
         if( shouldExecute )
         {
            _selfConfigurable = true;
         }
         else
         {
            _selfConfigurable = false;
         }
      }

      /// <summary>
      /// Produces the fixed 8-byte NAME layout, the mirror image of ParseBuffer.
      /// </summary>
      public byte[] GetBuffer()
      {
         byte[] buffer = new byte[this.MinimumPacketSizeInBytes];

         buffer[0] = (byte)( _nmea2000UniqueId & 0xFF );
         buffer[1] = (byte)( ( _nmea2000UniqueId >> 8 ) & 0xFF );
         buffer[2] = (byte)( ( _nmea2000UniqueId >> 16 ) & 0x1F );
         buffer[2] |= (byte)( ( _manufacturingCode & 0x07 ) << 5 );
         buffer[3] = (byte)( ( _manufacturingCode & 0x7FF ) >> 3 );
         buffer[4] = _deviceInstance;
         buffer[5] = _isoFunction;
         buffer[6] = _deviceClass;
         buffer[7] = _systemInstanceAndIndustryGroup;

         // Bit 7 comes from the self-configurable flag alone.
         if( _selfConfigurable )
         {
            buffer[7] |= SelfConfigurableMask;
         }

         return buffer;
      }
      #endregion
   }
}
