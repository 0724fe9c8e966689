/*
 * Defines a base exception for PGN handling and one subclass, which FastPacketBuilder's
 * constructors throw when the given PGN does not report itself as a fast packet.
 */
using System;

namespace Welmelio.Pgn
{
   /// <summary>
   /// Base Pgn Exception class
   /// </summary>
   [Serializable()]
   public class PgnException : Exception
   {
      public PgnException() : base() { }
      public PgnException( string message ) : base( message ) { }
      public PgnException( string message, Exception innerException ) : base( message, innerException ) { }
      /// <summary>
      /// Serialization constructor, used with the Serializable attribute so a serialized exception
      /// can be rebuilt.
      /// </summary>
      protected PgnException( System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context ) : base( info, context ) { }
   }

   /// <summary>
   /// Deriving from PgnException lets callers catch every PGN error with one handler.
   /// </summary>
   [Serializable()]
   public class IsNotAFastPacketException : PgnException
   {
      public IsNotAFastPacketException() : base() { }
      public IsNotAFastPacketException( string message ) : base( message ) { }
      public IsNotAFastPacketException( string message, Exception innerException ) : base( message, innerException ) { }
      protected IsNotAFastPacketException( System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context ) : base( info, context ) { }
   }
}
