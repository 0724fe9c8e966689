/*
 * Checks each PGN class against hand-built buffers. PgnFactory.GetPgnAndParse turns a number and
 * bytes into the matching class, and each test then reads the decoded fields. The Received helper
 * also requires GetBuffer to give back the exact input. Further cases cover Pgn60928 setters that
 * share byte 7, status codes in wind data, the choice of parameter-data class inside Pgn130845,
 * and the four-byte rule for parameter data.
 */
using System;
using System.Text;
using Xunit;

namespace Welmelio.Pgn.Tests
{
   /// <summary>
   /// Each PGN class decodes a received buffer into its fields and encodes them back into the same
   /// bytes.
   /// </summary>
   public class PgnClassTests
   {
      /// <summary>
      /// Fails unless re-encoding reproduces the input, so every field in the test data must
      /// survive a full decode and encode. IsAssignableFrom lets a caller ask for an interface such
      /// as IProductInformation.
      /// </summary>
      static T Received<T>( uint number, byte[] buffer )
      {
         IPgn pgn = PgnFactory.GetPgnAndParse( number, buffer );
         Assert.Equal( buffer, pgn.GetBuffer() );
         return Assert.IsAssignableFrom<T>( pgn );
      }

      [Fact]
      public void Pgn59904IsoRequest()
      {
         Pgn59904 pgn = Received<Pgn59904>( 59904, new byte[] { 0x14, 0xF0, 0x01 } );

         Assert.Equal( 126996u, pgn.PgnRequested );
      }

      [Fact]
      public void Pgn60928IsoAddressClaim()
      {
         // The asserts trace as follows. Bytes 0-2 read low byte first give 0x203039: its low 21
         // bits are 12345, and its top bit plus 0xE8 * 8 gives 1857. Byte 0x15 splits into ECU
         // instance 5 and function instance 2. Byte 0x3C shifted right once gives class 30. Byte
         // 0xC9 holds system instance 9 in its low nibble, industry group 4 above that, and the
         // self-configurable bit on top.
         byte[] name = { 0x39, 0x30, 0x20, 0xE8, 0x15, 0x82, 0x3C, 0xC9 };

         Pgn60928 pgn = Received<Pgn60928>( 60928, name );

         Assert.Equal( 12345u, pgn.Nmea2000UniqueId );
         Assert.Equal( 1857, pgn.ManufacturingCode );
         Assert.Equal( 5, pgn.IsoEcuInstace );
         Assert.Equal( 2, pgn.IsoFunctionInstance );
         Assert.Equal( 130, pgn.IsoFunction );
         Assert.Equal( 30, pgn.DeviceClass );
         Assert.Equal( 9, pgn.SystemInstance );
         Assert.Equal( 4, pgn.IndustryGroup );
         Assert.True( pgn.SelfConfigurable );
         Assert.Equal( "39-30-20-E8-15-82-3C-C9", pgn.FullNameAsHexString );
      }

      [Fact]
      public void Pgn60928IndustryGroupKeepsTheSystemInstance()
      {
         Pgn60928 pgn = new Pgn60928();
         pgn.SystemInstance = 9;
         pgn.IndustryGroup = 4;

         Assert.Equal( 9, pgn.SystemInstance );
         // Setting the industry group after the system instance must keep the low nibble, so byte
         // 7 becomes 0x40 | 0x09 = 0x49 with bit 7 clear.
         Assert.Equal( 0x49, pgn.GetBuffer()[7] );
      }

      [Fact]
      public void Pgn60928SelfConfigurableFalseClearsAParsedBit7()
      {
         // 0xC0 parses as self-configurable with industry group 4. Clearing the flag leaves 0x40,
         // and the hex name string must show the change too.
         Pgn60928 pgn = new Pgn60928( new byte[] { 1, 2, 3, 4, 5, 6, 7, 0xC0 } );
         pgn.SelfConfigurable = false;

         Assert.Equal( 0x40, pgn.GetBuffer()[7] );
         Assert.EndsWith( "40", pgn.FullNameAsHexString );
      }

      [Theory]
      [InlineData( 0xC0, Pgn61184.CommandAction.SetValue )]
      [InlineData( 0x40, Pgn61184.CommandAction.GetValue )]
      public void Pgn61184ParameterCommand( byte flags, Pgn61184.CommandAction command )
      {
         // The two flag bytes differ only in bit 7, which picks set or get. The code 0x9F41 is
         // read low byte first, and the last four bytes are the parameter values.
         Pgn61184 pgn = Received<Pgn61184>( 61184, new byte[] { 0x41, 0x9F, 0x21, flags, 1, 2, 3, 4 } );

         Assert.Equal( 0x9F41, pgn.ManufacturingCode );
         Assert.Equal( 0x21, pgn.SimnetParameterId );
         Assert.Equal( command, pgn.Command );
         Assert.Equal( new byte[] { 1, 2, 3, 4 }, pgn.ParameterValues );
      }

      [Fact]
      public void Pgn65325ReprogrammingControl()
      {
         // Bytes 2-4 read low byte first give address 0x021000, byte 5 (3) gives EraseSector, and
         // the remaining two bytes are data.
         Pgn65325 pgn = Received<Pgn65325>( 65325, new byte[] { 0x41, 0x9F, 0x00, 0x10, 0x02, 0x03, 0x02, 0x00 } );

         Assert.Equal( 0x9F41, pgn.ManufacturingCode );
         Assert.Equal( 0x021000u, pgn.FlashOrRamBufferAddress );
         Assert.Equal( Pgn65325.Operation.EraseSector, pgn.ProgrammingState );
         Assert.Equal( new byte[] { 2, 0 }, pgn.DataBytes );
      }

      [Fact]
      public void Pgn65332RemoteControl()
      {
         // Bytes 0x13, 0x01 give 0x0113 = 275, and byte 2 is the destination. Byte 3 (0xF3) alone
         // carries the product, message type, enabled and selected flags and control type asserted
         // below, and the last four bytes are data.
         Pgn65332 pgn = Received<Pgn65332>( 65332, new byte[] { 0x13, 0x01, 0x05, 0xF3, 9, 8, 7, 6 } );

         Assert.Equal( 275, pgn.ManufacturingCode );
         Assert.Equal( 5, pgn.DestinationAddress );
         Assert.Equal( Pgn65332.ProductCode.ControlUnit, pgn.Product );
         Assert.Equal( Pgn65332.MessageType.Select, pgn.Message );
         Assert.True( pgn.Enabled );
         Assert.True( pgn.Selected );
         Assert.Equal( Pgn65332.ControlType.RemoteControl, pgn.Control );
         Assert.Equal( new byte[] { 9, 8, 7, 6 }, pgn.DataBytes );
      }

      [Fact]
      public void Pgn126996ProductInformation()
      {
         // The 134 bytes are two 16-bit values, four 32-byte ASCII strings padded with spaces, and
         // two single bytes. 0x0834 is 2100 and 0x04D2 is 1234. The padding must be trimmed on
         // decode and restored on encode for the round trip to hold.
         byte[] buffer = new byte[134];
         buffer[0] = 0x34;
         buffer[1] = 0x08;
         buffer[2] = 0xD2;
         buffer[3] = 0x04;
         Encoding.ASCII.GetBytes( "Wind Sensor".PadRight( 32 ) + "1.2.3".PadRight( 32 ) + "Rev B".PadRight( 32 ) + "SN-004711".PadRight( 32 ) ).CopyTo( buffer, 4 );
         buffer[132] = 1;
         buffer[133] = 2;

         IProductInformation pgn = Received<IProductInformation>( 126996, buffer );

         Assert.Equal( 2100, pgn.Nmea2000DatabaseVersion );
         Assert.Equal( 1234, pgn.NmeaManufacturersProductCode );
         Assert.Equal( "Wind Sensor", pgn.ManufacturersModelId );
         Assert.Equal( "1.2.3", pgn.ManufacturersSoftwareVersionCode );
         Assert.Equal( "Rev B", pgn.ManufacturersModelVersion );
         Assert.Equal( "SN-004711", pgn.ManufacturersModelSerialCode );
         Assert.Equal( 1, pgn.Nmea2000CertificationLevel );
         Assert.Equal( 2, pgn.LoadEquivalency );
      }

      [Fact]
      public void Pgn130306WindData()
      {
         // Speed 0x04D2 = 1234 reads as 12.34 m/s and angle 0x7AB8 = 31416 reads as 3.1416 rad, so
         // the units are 0.01 m/s and 0.0001 rad.
         Pgn130306 pgn = Received<Pgn130306>( 130306, new byte[] { 7, 0xD2, 0x04, 0xB8, 0x7A, 0xFA, 0xFF, 0xFF } );

         Assert.Equal( 7, pgn.Sid );
         Assert.Equal( Pgn130306.DataStatus.Ok, pgn.WindSpeedStatus );
         Assert.Equal( 12.34f, pgn.WindSpeedInMetresPerSecond );
         Assert.Equal( Pgn130306.DataStatus.Ok, pgn.WindAngleStatus );
         Assert.Equal( 3.1416f, pgn.WindAngleInRadians );
         Assert.Equal( Pgn130306.WindReference.Apparent, pgn.Reference );
      }

      [Fact]
      public void Pgn130306ReadsStatusCodesAndUndefinedReferences()
      {
         // Raw 0xFFFF and 0xFFFE map to NotAvailable and OutOfRange. Reference byte 0xFC comes
         // back as Unknown and re-encodes as 0xFF, so this test skips the round-trip check in
         // Received.
         IPgn received = PgnFactory.GetPgnAndParse( 130306, new byte[] { 7, 0xFF, 0xFF, 0xFE, 0xFF, 0xFC, 0xFF, 0xFF } );
         Pgn130306 pgn = Assert.IsType<Pgn130306>( received );

         Assert.Equal( Pgn130306.DataStatus.NotAvailable, pgn.WindSpeedStatus );
         Assert.Equal( Pgn130306.DataStatus.OutOfRange, pgn.WindAngleStatus );
         Assert.Equal( Pgn130306.WindReference.Unknown, pgn.Reference );
         Assert.Equal( new byte[] { 7, 0xFF, 0xFF, 0xFE, 0xFF, 0xFF, 0xFF, 0xFF }, pgn.GetBuffer() );
      }

      [Fact]
      public void Pgn130818ReprogrammingData()
      {
         // Bytes 2-4 (0x000100) give index 256, byte 5 (4) gives LoadRam, and every byte after the
         // six-byte header is data.
         Pgn130818 pgn = Received<Pgn130818>( 130818, new byte[] { 0x41, 0x9F, 0x00, 0x01, 0x00, 0x04, 0xAA, 0xBB, 0xCC } );

         Assert.Equal( 0x9F41, pgn.ManufacturingCode );
         Assert.Equal( 256u, pgn.RamBufferIndex );
         Assert.Equal( Pgn130818.Operation.LoadRam, pgn.ProgramState );
         Assert.Equal( new byte[] { 0xAA, 0xBB, 0xCC }, pgn.DataBytes );
      }

      /// <summary>
      /// Builds a 14-byte Pgn130845 buffer: code 0x9F41, destination 0x23, the values 1, 2 and 3
      /// that the tests read back as destination instance, data user group and change stamp, then
      /// type and id, two fixed bytes, and four data bytes copied in from index 10.
      /// </summary>
      static byte[] ParameterHandle( byte type, byte id, params byte[] data )
      {
         byte[] buffer = { 0x41, 0x9F, 0x23, 1, 2, 3, type, id, 0x00, 0x02, 0, 0, 0, 0 };
         data.CopyTo( buffer, 10 );
         return buffer;
      }

      [Fact]
      public void Pgn130845ParameterHandleWithNmea2000UniqueId()
      {
         // Type 0xFF with id 0x16 selects ParameterDataFF0016, whose four bytes read low byte
         // first give 0x013039.
         Pgn130845 pgn = Received<Pgn130845>( 130845, ParameterHandle( 0xFF, 0x16, 0x39, 0x30, 0x01, 0x00 ) );

         Assert.Equal( 0x9F41, pgn.ManufacturingCode );
         Assert.Equal( 0x23, pgn.DestinationAddress );
         Assert.Equal( 1, pgn.DestinationInstance );
         Assert.Equal( 2, pgn.DataUserGroup );
         Assert.Equal( 3, pgn.ParameterChangeStamp );
         Assert.Equal( Pgn130845.Command.ValueReply, pgn.CommandFlag );
         Assert.Equal( 0x013039u, Assert.IsType<ParameterDataFF0016>( pgn.Infomation ).Nmea2000UniqueId );
      }

      [Fact]
      public void Pgn130845ParameterHandleWithSerialNumber()
      {
         Pgn130845 pgn = Received<Pgn130845>( 130845, ParameterHandle( 0xFF, 0x17, 0x56, 0x34, 0x02, 0x00 ) );

         Assert.Equal( 0x23456u, Assert.IsType<ParameterDataFF0017>( pgn.Infomation ).SerialNumber );
      }

      [Fact]
      public void Pgn130845KeepsAParameterWithNoClassAsParameterDataGeneric()
      {
         // Type 0x01 with id 0x42 has no class of its own, so ParameterDataGeneric keeps the type,
         // the id and the raw bytes.
         Pgn130845 pgn = Received<Pgn130845>( 130845, ParameterHandle( 0x01, 0x42, 9, 8, 7, 6 ) );

         ParameterDataGeneric data = Assert.IsType<ParameterDataGeneric>( pgn.Infomation );
         Assert.Equal( 0x01, data.ParameterType );
         Assert.Equal( 0x42, data.ParameterId );
         Assert.Equal( new byte[] { 9, 8, 7, 6 }, data.GetBuffer() );
      }

      [Fact]
      public void ParameterDataTakesExactlyFourBytes()
      {
         // Both three and five bytes are refused, so the length must be exactly four.
         Assert.Throws<ArgumentException>( () => new ParameterDataFF0016( new byte[3] ) );
         Assert.Throws<ArgumentException>( () => new ParameterDataFF0017( new byte[5] ) );
         Assert.Throws<ArgumentNullException>( () => new ParameterDataFF0016( null ) );
         Assert.Throws<ArgumentNullException>( () => new ParameterDataFF0017( null ) );
      }
   }
}
