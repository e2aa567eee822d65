/*
 * Splits one packed byte array into named files and hands each to a callback, optionally
 * zlib-decompressing it first. The data starts with a uint32 count, followed by contiguous headers
 * of a 1-byte name length, the name, a uint32 absolute data offset and a uint32 length. Each entry
 * lands in one shared 2 MiB buffer that the next entry reuses, so a callback must copy what it
 * keeps before returning.
 */
using System;
using System.IO.Compression;
using System.Text;

public class ssBigFile
{
  public delegate bool UnpackCallBack( string _fileName, byte[] _fileContent, uint _fileLength );

  public static bool UnPack( byte[] _bigFileContent, UnpackCallBack _unpackCallBack, bool _uncompress = true, bool _failedBreak = false )
  {
    bool successed = true;

    // A null callback or null or empty input returns true without any callback.
    if( _unpackCallBack != null && _bigFileContent != null && _bigFileContent.Length > 0 )
    {
      int offset = 0;
      uint fileCount = BitConverter.ToUInt32( _bigFileContent, offset );
      offset += sizeof( uint );

      byte[] fileContent = new byte[ 2 * 1024 * 1024 ];
      byte[] compressFileContent = null;
      uint resultLength = 0;

      while( fileCount-- > 0 )
      {
        int fileNameLength = _bigFileContent[ offset ];
        offset += 1;
        string fileName = Encoding.Default.GetString( _bigFileContent, offset, fileNameLength );
        // Each header takes 1 + name + 8 bytes, so a 5-byte name advances offset by 14.
        offset += fileNameLength;
        uint dataOffset = BitConverter.ToUInt32( _bigFileContent, offset );
        offset += sizeof( uint );
        uint dataLength = BitConverter.ToUInt32( _bigFileContent, offset );
        offset += sizeof( uint );

        if( _uncompress )
        {
          if( compressFileContent == null ) compressFileContent = new byte[ 1 * 1024 * 1024 ];
          if( dataLength >= ( 1 * 1024 * 1024 ) ) ssLogger.LogErrorFinalDistribution( string.Format( "buffer compressFileContent is not big enough, {0} length is {1}", fileName, dataLength ) );
          Array.Copy( _bigFileContent, dataOffset, compressFileContent, 0, dataLength );
          // Set to the output capacity before the call and read back afterwards as the
          // decompressed length.
          ulong tmpLongLen = ( 2 * 1024 * 1024 );
          zlib.UnCompress( fileContent, ref tmpLongLen, compressFileContent, dataLength );
          if( tmpLongLen <= 0 || tmpLongLen >= ( 2 * 1024 * 1024 ) ) ssLogger.LogErrorFinalDistribution( string.Format( "invalid file size after uncompress {0} {1}", fileName, tmpLongLen ) );
          resultLength = ( uint )tmpLongLen;
        }
        else
        {
          if( dataLength >= ( 2 * 1024 * 1024 ) ) ssLogger.LogErrorFinalDistribution( string.Format( "buffer compressFileContent is not big enough, {0} length is {1}", fileName, dataLength ) );
          Array.Copy( _bigFileContent, dataOffset, fileContent, 0, dataLength );
          resultLength = dataLength;
        }

        // Once any callback fails, the result stays false; _failedBreak then stops the loop, and
        // otherwise the remaining entries are still delivered.
        successed &= _unpackCallBack( fileName, fileContent, resultLength );

        if( _failedBreak && !successed ) break;
      }
    }

    return successed;
  }
}
