/*
 * Checks fast-packet splitting and joining. A FastPacketBuilder made from a filled PGN cuts its
 * buffer into eight-byte frames, and another builder, made from a PGN number or an empty instance,
 * takes the frames back through AddBuffer, which returns null until the packet is whole. The tests
 * cover the frame layout, frames arriving out of order, dropping the last frame's fill, reuse for
 * a second packet, and refusing single-frame PGNs and frames of the wrong length.
 */
using System;
using Xunit;

namespace Welmelio.Pgn.Tests
{
   public class FastPacketBuilderTests
   {
      static Pgn130845 MakeSerialNumberReply()
      {
         Pgn130845 pgn = new Pgn130845();
         pgn.ManufacturingCode = PgnData.DefaultManufacturingCode;
         pgn.DestinationAddress = 0x23;
         pgn.CommandFlag = Pgn130845.Command.ValueReply;
         pgn.Infomation = new ParameterDataFF0017 { SerialNumber = 0x23456 };
         return pgn;
      }

      [Fact]
      public void SplitsAPgnIntoFramesAndJoinsThemBack()
      {
         byte[][] frames = new FastPacketBuilder( MakeSerialNumberReply() ).GetFastPackageBuffers();

         Assert.Equal( 3, frames.Length );
         Assert.All( frames, frame => Assert.Equal( 8, frame.Length ) );
         // Frame 0 holds counter 0, total size 14 and the first six bytes (code 0x9F41 low byte
         // first, then address 0x23). Frames 0 and 1 carry 6 + 7 bytes, which leaves one byte for
         // frame 2, so frame 2 is counter 2, that byte and six 0xFF fill bytes.
         Assert.Equal( new byte[] { 0, 14, 0x41, 0x9F, 0x23, 0, 0, 0 }, frames[0] );
         Assert.Equal( new byte[] { 2, 0x00, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF }, frames[2] );

         FastPacketBuilder builder = new FastPacketBuilder( 130845u );
         Assert.Null( builder.AddBuffer( frames[0] ) );
         Assert.Null( builder.AddBuffer( frames[1] ) );
         Pgn130845 joined = Assert.IsType<Pgn130845>( builder.AddBuffer( frames[2] ) );

         Assert.Equal( 0x23, joined.DestinationAddress );
         Assert.Equal( Pgn130845.Command.ValueReply, joined.CommandFlag );
         Assert.Equal( 0x23456u, Assert.IsType<ParameterDataFF0017>( joined.Infomation ).SerialNumber );
      }

      [Fact]
      public void FramesOutOfOrderCompleteOnlyOnceFrameZeroGivesTheSize()
      {
         byte[][] frames = new FastPacketBuilder( MakeSerialNumberReply() ).GetFastPackageBuffers();
         FastPacketBuilder builder = new FastPacketBuilder( new Pgn130845() );

         // Frames 2 and 1 are held until frame 0 supplies the size, and the joined buffer must
         // equal the source byte for byte.
         Assert.Null( builder.AddBuffer( frames[2] ) );
         Assert.Null( builder.AddBuffer( frames[1] ) );
         IPgn joined = builder.AddBuffer( frames[0] );

         Assert.Equal( MakeSerialNumberReply().GetBuffer(), joined.GetBuffer() );
      }

      static byte[][] ReprogrammingDataFrames( byte fill )
      {
         Pgn130818 pgn = new Pgn130818();
         pgn.DataBytes = new byte[] { fill, 1, 2, 3, 4, 5, 6, 7, 8, 9 };
         return new FastPacketBuilder( pgn ).GetFastPackageBuffers();
      }

      [Fact]
      public void JoinedPacketLeavesOutTheLastFramesPadding()
      {
         byte[][] frames = ReprogrammingDataFrames( 0 );
         Assert.Equal( 3, frames.Length );
         // The size 16 is the six header bytes of Pgn130818 plus ten data bytes. The three frames
         // carry 6 + 7 + 7 = 20 slots, so four of them are fill that the join must cut off.
         Assert.Equal( 16, frames[0][1] );

         FastPacketBuilder builder = new FastPacketBuilder( 130818u );
         builder.AddBuffer( frames[0] );
         builder.AddBuffer( frames[1] );
         Pgn130818 joined = Assert.IsType<Pgn130818>( builder.AddBuffer( frames[2] ) );

         Assert.Equal( new byte[] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9 }, joined.DataBytes );
      }

      [Fact]
      public void BuilderStartsEachPacketAfresh()
      {
         FastPacketBuilder builder = new FastPacketBuilder( 130818u );
         foreach( byte[] frame in ReprogrammingDataFrames( 0xAA ) )
         {
            builder.AddBuffer( frame );
         }

         byte[][] next = ReprogrammingDataFrames( 0xBB );
         // After a packet completes, a new frame 0 starts over, and the first data byte 0xBB shows
         // nothing is kept from the 0xAA packet.
         Assert.Null( builder.AddBuffer( next[0] ) );
         Assert.Null( builder.AddBuffer( next[1] ) );
         Pgn130818 joined = Assert.IsType<Pgn130818>( builder.AddBuffer( next[2] ) );

         Assert.Equal( 0xBB, joined.DataBytes[0] );
      }

      [Fact]
      public void RefusesSingleFramePgns()
      {
         // PGNs 60928 and 130306 are refused whether they are given by number or by instance.
         Assert.Throws<IsNotAFastPacketException>( () => new FastPacketBuilder( 60928u ) );
         Assert.Throws<IsNotAFastPacketException>( () => new FastPacketBuilder( new Pgn130306() ) );
      }

      [Fact]
      public void AddBufferTakesOnlyEightByteFrames()
      {
         FastPacketBuilder builder = new FastPacketBuilder( 126996u );

         Assert.Throws<ArgumentNullException>( () => builder.AddBuffer( null ) );
         Assert.Throws<ArgumentOutOfRangeException>( () => builder.AddBuffer( new byte[7] ) );
         Assert.Throws<ArgumentOutOfRangeException>( () => builder.AddBuffer( new byte[9] ) );
      }
   }
}
