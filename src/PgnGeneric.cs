using System;

namespace Welmelio.Pgn
{
   /// <summary>
   /// This class represents a generic Pgn class
   /// </summary>
   public class PgnGeneric : IPgn
   {
      #region Local Members

      /// <summary>
      /// Holds whatever array was passed in, by reference and with no length limit.
      /// </summary>
      byte[] _buffer;
      uint _pgn;
      byte _priority;

      #endregion

      #region IPgn Members

      public uint Pgn
      {
         get
         {
            return this._pgn;
         }
      }

      /// <summary>
      /// Implemented explicitly, so Name is reachable only through IPgn.
      /// </summary>
      String IPgn.Name
      {
         get
         {
            return "Unknown";
         }
      }

      public int MinimumPacketSizeInBytes
      {
         get
         {
            // Zero means any non-null buffer is accepted, including an empty one.
            return 0;
         }
      }

      public byte NmeaPriority
      {
         get
         {
            return _priority;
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
         if( rawData == null )
         {
            throw new ArgumentNullException( "rawData" );
         }

         _buffer = rawData;
      }

      public byte[] GetBuffer()
      {
         return _buffer;
      }

      #endregion

      #region Construction

      /// <summary>
      /// Constructor
      /// </summary>
      /// <param name="pgnToUse">PGN to create the class with.</param>
      public PgnGeneric( uint pgnToUse )
         : this( pgnToUse, 1, new byte[]{ } )
      {

      }

      /// <summary>
      /// Constructor
      /// </summary>
      /// <param name="pgnToUse">PGN (as an unsigned int)</param>
      /// <param name="nmeaPriorityToUse">Nmea priority to use for this PGN</param>
      /// <param name="bufferToUse">Buffer to use for this PGN class</param>
      public PgnGeneric( uint pgnToUse, byte nmeaPriorityToUse, byte[] bufferToUse )
      {
         _buffer = bufferToUse;
         _pgn = pgnToUse;
         _priority = nmeaPriorityToUse;
      }

      #endregion
   }
}
