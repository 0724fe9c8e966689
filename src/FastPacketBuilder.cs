using System.Collections.Generic;
using System;

namespace Welmelio.Pgn
{
   /// <summary>
   /// Class is used to build a fast package PGN up from the component one of Bytes (max 8 bytes) and then
   /// return a generic PGN class wrapper for it.
   /// </summary>
   public class FastPacketBuilder
   {
      /// <summary>
      /// Byte 0 of every frame is the frame index, and frame 0 also carries the total byte count in
      /// byte 1.
      /// </summary>
      private const int INDEX_FRAGMENTINDEX = 0;
      private const int INDEX_PACKETSIZE_INBYTES = 1;

      /// <summary>
      /// Initial value for an unknown buffer size. This value is used because once we know
      /// the size of the buffer we can determine when it is completed, and this is useful
      /// for the <see cref="AddFragment"/> method.
      /// </summary>
      private const byte BUFFER_UNKNOWNSIZE = 255;

      /// <summary>
      /// The same IPgn instance is filled and returned each time a packet completes, so callers
      /// share one object.
      /// </summary>
      private IPgn _pgn;
      /// <summary>
      /// 255 marks "size not yet known" until frame 0 arrives. A real total of 255 bytes cannot be
      /// told apart from that marker.
      /// </summary>
      private byte _bufferSizeInBytes;
      /// <summary>
      /// Indexed by frame number. Missing frames are held as empty arrays until they arrive.
      /// </summary>
      private List<byte[]> _fragments;

      /// <summary>
      /// Constructor
      /// </summary>
      /// <param name="pgnToMake">The PGN to track when building the fast packet.</param>
      public FastPacketBuilder( uint pgnToMake )
      {
         _bufferSizeInBytes = BUFFER_UNKNOWNSIZE;
         _fragments = new List<byte[]>();
         // An unknown PGN gives a PgnGeneric, which reports IsFastPackage false, so the check
         // below throws for it.
         _pgn = PgnFactory.GetPgn( pgnToMake );

         if( !_pgn.IsFastPackage )
         {
            throw new IsNotAFastPacketException();
         }
      }

      /// <summary>
      /// Constructor
      /// </summary>
      /// <param name="pgnToUse">The PGN to use to build the fast packet.</param>
      public FastPacketBuilder( IPgn pgnToUse )
      {
         _bufferSizeInBytes = BUFFER_UNKNOWNSIZE;
         _fragments = new List<byte[]>();
         // A null argument fails on the property access below with a NullReferenceException.
         _pgn = pgnToUse;

         if( !_pgn.IsFastPackage )
         {
            throw new IsNotAFastPacketException();
         }
      }

      /// <summary>
      /// Gets the PGN within this fast packet builder class.
      /// </summary>
      public uint Pgn
      {
         get
         {
            return _pgn.Pgn;
         }
      }

      /// <summary>
      /// Adds a buffer to this FastPackageBuilder. If the buffer passed is the last fragment then the
      /// returned IPgn will be populated with the full data buffer, otherwise a null value is returned.
      /// 
      /// </summary>
      /// <param name="buffer">Buffer fragment to add. This MUST be exactly 8 bytes in length.</param>
      /// <returns>A populated IPgn, or null if there are still fragments to be sent, or an
      /// internal error occured on building the payload.
      /// </returns>
      public IPgn AddBuffer( byte[] buffer )
      {
         // Stays null while frames are still outstanding.
         IPgn pgn = null;

         bool shouldExecute = buffer != null;
         if( !shouldExecute )
         {
            throw new ArgumentNullException( "buffer" );
         }

         // Every frame must be exactly 8 bytes. Shorter CAN frames are rejected rather than
         // padded.
         shouldExecute = buffer.Length == PgnData.DefaultPayloadInBytes;

         if( !shouldExecute )
         {
            throw new ArgumentOutOfRangeException( "buffer",
               "buffer must be exactly " + PgnData.DefaultPayloadInBytes + " bytes in size"
               );
         }

         // Once AddFragment reports complete, the frames are handed on and cleared for the next
         // packet.
         shouldExecute = AddFragment( buffer );
         if( shouldExecute )
         {
            // All fragments are accounted for so now yuo have the entire payload buffer.
            // So, assemble it and pass off to the IPgn representation:
            List<byte> fullBuffer = new List<byte>();

            // Now add all bytes from each fragment until there are no fragments left:
            foreach( byte[] fragment in _fragments )
            {
               // Fragments are joined in frame order, padding in the last frame included.
               fullBuffer.AddRange( fragment );
            }

            // Only the bytes frame 0 declares belong to the packet, so the padding is cut off:
            byte[] packet = fullBuffer.GetRange( 0, _bufferSizeInBytes ).ToArray();

            // Start the next packet afresh:
            _fragments.Clear();
            _bufferSizeInBytes = BUFFER_UNKNOWNSIZE;

            // Now add the full buffer to the IPgn class and return it as a data type:
            _pgn.ParseBuffer( packet );
            pgn = _pgn;
         }

         return pgn;
      }

      /// <summary>
      /// Obtains all of the fast packet buffers.
      /// </summary>
      /// <returns>Array of complete buffer of 8 byts which are used to transmit the original PGN.</returns>
      public byte[][] GetFastPackageBuffers()
      {
         // Splits the PGN's buffer into 8-byte frames. Frame 0 carries 6 data bytes and later
         // frames carry 7, so 20 bytes become frames of 6+7+7.
         List<byte[]> buffers = new List<byte[]>();

         // First obtain the buffer from the PGN:
         byte[] originalBuffer = _pgn.GetBuffer();

         // Sets the index into the original buffer:
         int index = 0;

         // Sets the fast packet index:
         int fastPacketIndex = 0;

         while( index < originalBuffer.Length )
         {
            // Unused trailing bytes are filled with 0xFF. This reuses BUFFER_UNKNOWNSIZE only
            // because it has the same value.
            byte[] buffer = new byte[PgnData.DefaultPayloadInBytes];

            // It is safe to default the payload to 0xFF i.e. NA for all unused fields:
            for( int i = 0; i < buffer.Length; i++ )
            {
               buffer[i] = BUFFER_UNKNOWNSIZE;
            }

            // The data offset is 2 in frame 0 and 1 afterwards.
            int bufferIndex;
            int countToCopy;

            // Determine if this is the first packet, which means it has the size value within:
            if( fastPacketIndex == 0 )
            {
               // Contains the Fast Packet index, and number of bytes:
               buffer[INDEX_PACKETSIZE_INBYTES] = (byte)originalBuffer.Length;
               bufferIndex = 2;
            }
            else
            {
               bufferIndex = 1;
            }

            // The count is clipped below so the last frame does not read past the source.
            countToCopy = PgnData.DefaultPayloadInBytes - bufferIndex;

            // Check for a "when shorter than 6" situation:
            if( ( countToCopy + index ) > originalBuffer.Length )
            {
               // For a 3-byte payload, frame 0 copies 3 bytes and leaves bytes 5-7 as 0xFF.
               countToCopy = originalBuffer.Length - index;
            }

            // The index:
            buffer[INDEX_FRAGMENTINDEX] = (byte)fastPacketIndex;

            // Copy the elements of the original byte array into the destination array.
            Buffer.BlockCopy( originalBuffer, index, buffer, bufferIndex, countToCopy );

            // Add the buffer as a new buffer:
            buffers.Add( buffer );

            // Update the index:
            index += countToCopy;

            // Update the fastpacket counter:
            fastPacketIndex++;
         }

         // Convert to an array:
         return buffers.ToArray();
      }

      #region Build the fast packet internally

      /// <summary>
      /// Adds the specific fragment to this fast packet.
      /// </summary>
      /// <param name="rawData">BUffer to parse IN BYTES. NOTE: It MUST be exactly 8 bytes in length.
      /// </param>
      /// <returns>True if the fast package is completed, false if not.</returns>
      private bool AddFragment( byte[] rawData )
      {
         // Obtain the index:
         int fragmentIndex = rawData[INDEX_FRAGMENTINDEX];

         // The fragment buffer MUST fit into an array of 7 bytes maximum i.e. the rest of the 8 bye
         // message is the header. So pre-alocate this here:
         byte[] bufferFragment = null;
         // Frame 0 is the only place the total size is learned, so completion cannot be detected
         // before it arrives.
         bool shouldExecute = fragmentIndex == 0;
         if( shouldExecute )
         {
            // Index is Zero so this has both the index and the size value within. Read the Size value
            // and then 6 bytes from index value of two.
            bufferFragment = new byte[6];
            // Data in frame 0 starts at offset 2, just after the size byte.
            Buffer.BlockCopy( rawData, INDEX_PACKETSIZE_INBYTES + 1, bufferFragment, 0, 6 );
            _bufferSizeInBytes = rawData[INDEX_PACKETSIZE_INBYTES];
         }
         else
         {
            // Index is not Zero so there is no buffer size value in here. Read 7 bytes from index value of one.
            bufferFragment = new byte[7];
            // INDEX_PACKETSIZE_INBYTES is 1 here, which is the data offset for frames after 0.
            Buffer.BlockCopy( rawData, INDEX_PACKETSIZE_INBYTES, bufferFragment, 0, 7 );
         }

         // Now add the fragment in the correct place.
         while( fragmentIndex >= _fragments.Count )
         {
            // Grows the list so an out-of-order frame can be placed at its index. A duplicate
            // frame simply overwrites the earlier one.
            _fragments.Add( new byte[0] );
         }

         _fragments[fragmentIndex] = bufferFragment;

         // Return the flag that indicates if the packet is full
         return this.TestIsComplete();
      }

      /// <summary>
      /// Tests if the packet is completed, i.e. all fragments are received.
      /// </summary>
      /// <returns>True if the package is completed, false if not.</returns>
      private bool TestIsComplete()
      {
         // If the packet size is unknown then it's not going to be able to be completed, so return false:
         bool bRetVal = false;

         // Gather the rawData size to a temporary value:
         if( _bufferSizeInBytes != BUFFER_UNKNOWNSIZE )
         {
            // Counts bytes, not frames, so a gap filled by an empty placeholder still counts as
            // zero. Enough later frames can then report completion with data missing.
            int bytesGathered = 0;
            foreach( byte[] buffer in _fragments )
            {
               bytesGathered += buffer.Length;
            }

            // Check if there is enough rawData to be received as per the packet header:
            bool shouldExecute = bytesGathered >= _bufferSizeInBytes;
            if( shouldExecute )
            {
               bRetVal = true;
            }
         }

         return bRetVal;
      }

      #endregion
   }

}
