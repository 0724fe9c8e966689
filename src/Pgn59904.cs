using System;

namespace Welmelio.Pgn
{
   /// <summary>
   /// Calss represents a PGN for an ISO Request.
   /// </summary>
   public class Pgn59904 : IPgn
   {
      #region Local members

      private uint _pgnRequested;

      #endregion

      #region Construction

      /// <summary>
      /// Constructor
      /// </summary>
      /// <param name="bufferToParse">Buffer to parse - this is the underlying source of the class</param>
      public Pgn59904( byte[] bufferToParse ) : this()
      {
         // Reads three bytes little-endian into the requested PGN.
         ParseBuffer( bufferToParse );
      }

      /// <summary>
      /// Constructor - <see cref="Pgn59904"/>
      /// </summary>
      public Pgn59904()
         : this( 0 )
      {
      }

      /// <summary>
      /// Constructor -  <see cref="Pgn59904"/>
      /// </summary>
      /// <param name="pgnToRequest">PGN to request.</param>
      public Pgn59904( uint pgnToRequest )
      {
         _pgnRequested = pgnToRequest;
      }


      #endregion

      #region Public members and properties

      /// <summary>
      /// Gets / Sets the PGN Requested.
      /// </summary>
      public uint PgnRequested
      {
         get
         {
            return _pgnRequested;
         }
         set
         {
            _pgnRequested = value;
         }
      }

      #endregion

      #region IPgn Members

      public uint Pgn
      {
         get
         {
            return 59904;
         }
      }

      public string Name
      {
         get
         {
            return "Iso Request";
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
            // Only three bytes are needed, so the frame is shorter than the usual 8 bytes.
            return 3;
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

         // Parse the first 3 transmitted US8 values into the one big value, PGN requested:
         _pgnRequested = rawData[0];
         _pgnRequested += (uint)( rawData[1] << 8 );
         // Bytes beyond index 2 are ignored.
         _pgnRequested += (uint)( rawData[2] << 16 );
      }

      public byte[] GetBuffer()
      {
         // Transmit the requested PGN over the 3 US8 values reserved for it:
         byte[] buffer = new byte[this.MinimumPacketSizeInBytes];
         buffer[0] = (byte)( _pgnRequested & 0xFF );
         buffer[1] = (byte)( ( _pgnRequested >> 8 ) & 0xFF );
         // Only 24 bits go out, so bits above 23 of PgnRequested are lost.
         buffer[2] = (byte)( ( _pgnRequested >> 16 ) & 0xFF );

         return buffer;
      }

      #endregion
   }
}
