using System;

namespace Welmelio.Pgn
{
   /// <summary>
   /// This class encapsulates a Simnet parameter command handler as an IParameterHandleData instance.
   ///
   /// Construction is via the <see cref="Pgn130845"/> class.
   /// </summary>
   public class ParameterDataGeneric : IParameterHandleData
   {
      /// <summary>
      /// Class constructor
      /// </summary>
      /// <param name="type">Type (may be unknown) - e.g. FF.</param>
      /// <param name="id">ID of the Parameter e.g. control unit status is FF0151</param>
      /// <param name="bufferToUse">8 Byte buffer with details of the parameter.</param>
      public ParameterDataGeneric( byte type, ushort id, byte [] bufferToUse )
      {
         // The buffer is stored by reference, not copied.
         _parameterType = type;
         _parameterId = id;
         _buffer = bufferToUse;
      }

      /// <summary>
      /// Gets the Parameter type. This is represented in the 8 bits above the top 16 bits of the 3 byte param value.
      /// </summary>
      public byte ParameterType
      {
         get
         {
            return _parameterType;
         }
      }

      /// <summary>
      /// Gets the Parameter ID i.e. the lower 16 bits of the PgnParameter.Value
      /// </summary>
      public ushort ParameterId
      {
         get
         {
            return _parameterId;
         }
      }

      /// <summary>
      /// Gets the Name of this parameter - used for debugging purposes
      /// </summary>
      public string Name
      {
         get
         {
            return "Unknown Parameter Data";
         }
      }

      /// <summary>
      /// Parses the specific buffer into props etc. Note that this will change all the proerties of the instance.
      /// </summary>
      /// <param name="rawData">The 8 byte rawData containing the data to parse.</param>
      public void ParseBuffer( byte[] rawData )
      {
         if( rawData == null )
         {
            throw new ArgumentNullException( "rawData" );
         }

         // No length check is made here, and the array is kept by reference.
         _buffer = rawData;
      }

      /// <summary>
      /// Gets an 8 byte buffer with the entire PGN filled in correctly.
      /// </summary>
      /// <returns>8 byte buffer.</returns>
      public byte[] GetBuffer()
      {
         // Returns the stored array itself, so changes by the caller affect this instance.
         return _buffer;
      }

      #region Local Members
      byte[] _buffer;
      byte  _parameterType;
      ushort _parameterId;
      #endregion
   }

}
