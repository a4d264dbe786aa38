/*
 * Declares an incremental checksum over a buffer slice, chained through previousChecksum.
 */
namespace Xceed.Utils.Streams
{
  internal interface IChecksumAlgorithm
  {
    uint CalculateChecksum( uint previousChecksum, byte[] buffer, int offset, int count );
  }
}
