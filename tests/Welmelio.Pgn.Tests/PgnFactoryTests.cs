/*
 * Checks that PgnFactory maps each known PGN number to its class and falls back to PgnGeneric for
 * others. It also checks that buffers shorter than each class's minimum size are refused.
 */
using System;
using Xunit;

namespace Welmelio.Pgn.Tests
{
   public class PgnFactoryTests
   {
      [Theory]
      [InlineData( 59904u, typeof( Pgn59904 ) )]
      [InlineData( 60928u, typeof( Pgn60928 ) )]
      [InlineData( 61184u, typeof( Pgn61184 ) )]
      [InlineData( 65325u, typeof( Pgn65325 ) )]
      [InlineData( 65332u, typeof( Pgn65332 ) )]
      [InlineData( 126996u, typeof( Pgn126996 ) )]
      [InlineData( 130306u, typeof( Pgn130306 ) )]
      [InlineData( 130818u, typeof( Pgn130818 ) )]
      [InlineData( 130845u, typeof( Pgn130845 ) )]
      public void GetPgnMakesTheClassForTheNumber( uint number, Type expected )
      {
         IPgn pgn = PgnFactory.GetPgn( number );

         Assert.IsType( expected, pgn );
         Assert.Equal( number, pgn.Pgn );
      }

      [Fact]
      public void GetPgnAndParseFallsBackToPgnGenericKeepingTheRawBuffer()
      {
         byte[] received = { 1, 2, 3 };

         // 127250 has no class here, so the generic result keeps the number, reports the name
         // Unknown and returns the received bytes unchanged.
         IPgn pgn = PgnFactory.GetPgnAndParse( 127250, received );

         Assert.IsType<PgnGeneric>( pgn );
         Assert.Equal( 127250u, pgn.Pgn );
         Assert.Equal( "Unknown", pgn.Name );
         Assert.Equal( received, pgn.GetBuffer() );
      }

      [Theory]
      [InlineData( 127250u )]
      [InlineData( 59904u )]
      [InlineData( 60928u )]
      [InlineData( 61184u )]
      [InlineData( 65325u )]
      [InlineData( 65332u )]
      [InlineData( 126996u )]
      [InlineData( 130306u )]
      [InlineData( 130818u )]
      [InlineData( 130845u )]
      public void GetPgnAndParseRefusesNullAndTooShortBuffers( uint number )
      {
         Assert.Throws<ArgumentNullException>( () => PgnFactory.GetPgnAndParse( number, null ) );

         // Each class states its own minimum size. One byte fewer must throw, while a buffer of
         // exactly that length must parse. A minimum of zero skips both checks.
         int minimum = PgnFactory.GetPgn( number ).MinimumPacketSizeInBytes;
         if( minimum > 0 )
         {
            Assert.Throws<ArgumentOutOfRangeException>( () => PgnFactory.GetPgnAndParse( number, new byte[minimum - 1] ) );
            PgnFactory.GetPgnAndParse( number, new byte[minimum] );
         }
      }

      [Fact]
      public void Pgn130818RefusesMoreThan217DataBytes()
      {
         // Six header bytes plus 217 data bytes is the largest Pgn130818 buffer that parses, and
         // one more data byte throws.
         PgnFactory.GetPgnAndParse( 130818, new byte[6 + 217] );

         Assert.Throws<ArgumentOutOfRangeException>( () => PgnFactory.GetPgnAndParse( 130818, new byte[6 + 218] ) );
      }
   }
}
