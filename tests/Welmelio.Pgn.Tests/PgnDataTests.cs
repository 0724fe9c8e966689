/*
 * Checks the little-endian 16- and 24-bit reads and writes in PgnData and their argument checks.
 */
using System;
using Xunit;

namespace Welmelio.Pgn.Tests
{
   public class PgnDataTests
   {
      [Fact]
      public void BytesToU16AndU24ReadLittleEndianUpToTheLastWholeValue()
      {
         byte[] data = { 0x01, 0x02, 0x03, 0x04 };

         // Index 2 reads 0x03 then 0x04 as 0x0403, and U24ToBytes keeps only the low three bytes
         // of 0x01030201.
         Assert.Equal( 0x0403, PgnData.BytesToU16( data, 2 ) );
         Assert.Equal( 0x040302u, PgnData.BytesToU24( data, 1 ) );
         Assert.Equal( data[..2], PgnData.U16ToBytes( 0x0201 ) );
         Assert.Equal( data[..3], PgnData.U24ToBytes( 0x01030201 ) );
      }

      [Fact]
      public void BytesToU16AndU24RefuseNullAndIndexesOutOfBounds()
      {
         byte[] data = { 0x01, 0x02, 0x03, 0x04 };

         Assert.Throws<ArgumentNullException>( () => PgnData.BytesToU16( null, 0 ) );
         Assert.Throws<ArgumentOutOfRangeException>( () => PgnData.BytesToU16( data, -1 ) );
         // Index 3 leaves one byte for a 16-bit read and index 2 leaves only two for a 24-bit
         // read, so both throw.
         Assert.Throws<ArgumentOutOfRangeException>( () => PgnData.BytesToU16( data, 3 ) );
         Assert.Throws<ArgumentNullException>( () => PgnData.BytesToU24( null, 0 ) );
         Assert.Throws<ArgumentOutOfRangeException>( () => PgnData.BytesToU24( data, -1 ) );
         Assert.Throws<ArgumentOutOfRangeException>( () => PgnData.BytesToU24( data, 2 ) );
      }
   }
}
