/*
 * Loads a second compressed embedded resource into a shared table and decodes length-prefixed
 * strings from it. The resource name is decoded from Base64 at run time. Callers pass the offset
 * of a prefix, and that offset keys each message.
 */
using System;
using System.IO;
using System.Reflection;
using System.Net.Sockets;
using System.Text;
using System.Security.Cryptography;
using System.Runtime.CompilerServices;
namespace App.Holders
{
    internal class StringResources{
internal static readonly byte[] StringBytes;
internal readonly int LengthOffset;
static StringResources(){
if(StringBytes==null){
string base64ResourcePath="UEJTJA==";
byte[] base64Bytes=Convert.FromBase64String(base64ResourcePath);
base64ResourcePath=Encoding.UTF8.GetString(base64Bytes,0,base64Bytes.Length);
Stream stream=Assembly.GetExecutingAssembly().GetManifestResourceStream(base64ResourcePath);
StringBytes=StreamDecompressor.Decompress(97L,stream);
}
}

public StringResources(){
            LengthOffset = 0;
}
/// <summary>
/// The prefix uses the same one-, two- or four-byte scheme as IntConstants.CopyLengthPrefixed, and
/// it counts bytes, not characters.
/// </summary>
internal static string ReadString(int offset){
            int length = 0;
            if ((StringBytes[offset] & 0x80) == 0)
            {
                length = StringBytes[offset];
                offset++;
            }
            else
            if ((StringBytes[offset] & 0x40) == 0)
            {
                length = (StringBytes[offset] & ~0x80) << 8;
                length |= StringBytes[offset + 1];
                offset += 2;
            }
            else
            {
                length = (StringBytes[offset] & ~0xC0) << 24;
                length |= StringBytes[offset + 1] << 16;
                length |= StringBytes[offset + 2] << 8;
                length |= StringBytes[offset + 3];
                offset += 4;
            }
            if (length<1)
            {
                return string.Empty;
            }
            // Encoding.Unicode is UTF-16 little-endian, so a prefix of 10 gives a five-character
            // string. Interning makes equal texts share one instance.
            string result = Encoding.Unicode.GetString(StringBytes, offset, length);
            return string.Intern(result);
}
}
}
