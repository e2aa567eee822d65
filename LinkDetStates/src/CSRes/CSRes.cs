/*
 * Defines a name-length limit constant, plus a metadata class whose static getters return fixed
 * values for the version number, the library name, a checksum string and a tool version string.
 */
using System;

namespace CSRes
{
    public class CSResMacros
    {
        public const int NSSNPC_MAX_NAME_LEN = 30;
    }

}
namespace CSRes
{
    public class MetaLib 
    {
      public static int getVersion()
      {
      	return 1;
      }
      
      public static String getName()
      {
      	return "CSRes";
      }
      
      public static String getMd5Sum()
      {
      	return "8f886fd79e351754adb7f9935b04ec61";
      }

      public static String getTdrVersion()
      {
      	return "2.6.2, build at 20121220";
      }
    }

}
