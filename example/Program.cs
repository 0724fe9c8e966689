/*
 * Builds a product-information PGN with a model id and serial code, splits it into fast-packet
 * frames and prints each frame as hex. It then feeds the frames in order to a second builder set
 * up for PGN 126996 and prints the fields of the PGN that builder joins. Finally it parses an
 * eight-byte ISO address claim through PgnFactory and prints every decoded field.
 */
using System;
using Welmelio.Pgn;

namespace Welmelio.Pgn.Example
{
   /// <summary>
   /// Short example: sends a product information as fast-packet frames, joins them again, and
   /// decodes an ISO address claim.
   /// </summary>
   public static class Program
   {
      public static void Main()
      {
         Pgn126996 product = new Pgn126996();
         product.ManufacturersModelId = "Wind Sensor";
         product.ManufacturersModelSerialCode = "SN-004711";

         byte[][] frames = new FastPacketBuilder( product ).GetFastPackageBuffers();
         FastPacketBuilder builder = new FastPacketBuilder( 126996 );
         IPgn received = null;
         foreach( byte[] frame in frames )
         {
            Console.WriteLine( BitConverter.ToString( frame ) );
            received = builder.AddBuffer( frame );
         }

         // AddBuffer returns null until the frame that completes the packet arrives, so this cast
         // relies on the loop ending on that last frame.
         Pgn126996 joined = (Pgn126996)received;
         Console.WriteLine( joined.Name + ": model id '" + joined.ManufacturersModelId +
            "', serial code '" + joined.ManufacturersModelSerialCode + "'" );

         Pgn60928 claim = (Pgn60928)PgnFactory.GetPgnAndParse( 60928, new byte[] { 0x39, 0x30, 0x20, 0xE8, 0x15, 0x82, 0x3C, 0xC0 } );
         Console.WriteLine( claim.Name + ": unique id " + claim.Nmea2000UniqueId +
            ", manufacturing code " + claim.ManufacturingCode +
            ", ECU instance " + claim.IsoEcuInstace + ", function instance " + claim.IsoFunctionInstance +
            ", function " + claim.IsoFunction + ", class " + claim.DeviceClass +
            ", industry group " + claim.IndustryGroup + ", system instance " + claim.SystemInstance +
            ", self-configurable " + claim.SelfConfigurable );
      }
   }
}
