using System;
using System.Collections.Generic;
using System.Reflection;

namespace Welmelio.Pgn
{
   /// <summary>
   /// This publci static class provides a factory to create the <see cref="IPgn"/> instances. The
   /// PGN class would normally support NMEA2000 - SimNetLight protocol. However,if the
   /// class does not exist for the provided PGN then <see cref="PgnGeneric"/> is returned.
   /// </summary>
   public static class PgnFactory
   {
      #region Local Members

      /// <summary>
      /// Maps a class name such as "Pgn60928" to its type. It is built lazily, with no locking,
      /// and only set once it is full.
      /// </summary>
      static Dictionary<string, Type> _allPgns;

      #endregion

      #region Public class methods

      /// <summary>
      /// Creates the appropriate PGN class by using the PGN as a key.
      /// </summary>
      /// <param name="pgnToCreate">PGN to create.</param>
      /// <returns>IPgn interface which represents the actual <see cref="IPgn"/> class. Otherwise a
      /// <see cref="PgnGeneric"/> instance is returned if not valid.
      /// </returns>
      public static IPgn GetPgn( uint pgnToCreate )
      {
         // Concurrent first calls may each run BuildClassList; each builds its own full list.
         if( _allPgns == null )
         {
            BuildClassList();
         }

         Type type;
         string keyToFind;
         Assembly exe;

         // Lookup depends on naming: only classes named "Pgn" plus the number are found.
         keyToFind = "Pgn" + pgnToCreate;
         if( _allPgns.TryGetValue( keyToFind, out type ) )
         {
            exe = Assembly.GetExecutingAssembly();
            // CreateInstance uses the parameterless constructor, so every registered PGN class
            // needs one. PgnGeneric has none, but is never looked up by this key.
            return (IPgn)exe.CreateInstance( type.ToString() );
         }
         else
         {
            // Unknown numbers fall back to PgnGeneric, which has priority 1 and an empty buffer.
            return new PgnGeneric( pgnToCreate );
         }
      }

      /// <summary>
      /// Obtains the appropriate PGN class, by using the PGN as the key, and parses the buffer
      /// into it. The caller would typically use this method to parse unknown data received
      /// from a PGN over the wire.
      /// </summary>
      /// <param name="pgnToCreate">PGN as an unsigned into to obtaion the class for.</param>
      /// <param name="dataToParse">The buffer of data to parse into the class.</param>
      /// <returns>Never null unless an assert is raised.
      /// </returns>
      public static IPgn GetPgnAndParse( uint pgnToCreate, byte[] dataToParse )
      {
         IPgn pgn = GetPgn( pgnToCreate );
         // This throws the class's own exceptions for null or short data; for unknown PGNs it only
         // rejects null.
         pgn.ParseBuffer( dataToParse );

         return pgn;
      }

      #endregion

      #region Private class members and methods

      /// <summary>
      /// One-off class list generator.
      /// </summary>
      private static void BuildClassList()
      {
         Dictionary<string, Type> allPgns = new Dictionary<string, Type>();

         Assembly exe;
         Type[] allTypes;

         exe = System.Reflection.Assembly.GetExecutingAssembly();
         allTypes = exe.GetTypes();

         // Create a dictionary so that the GetPgn( x ) method can run faster.
         foreach( Type typeLoop in allTypes )
         {
            // Must be a class which inherits from IPgn to be across this version.
            if( typeLoop.IsClass )
            {
               // Matched by interface name, so an unrelated interface also named "IPgn" would also
               // qualify.
               if( typeLoop.GetInterface( "IPgn" ) != null )
               {
                  // Add throws if two IPgn classes in the assembly share a simple name.
                  allPgns.Add( typeLoop.Name, typeLoop );
               }
            }
         }

         _allPgns = allPgns;
      }

      #endregion
   }
}
