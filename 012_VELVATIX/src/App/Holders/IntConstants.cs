/*
 * Loads a compressed embedded resource into one shared byte table the first time the type is used,
 * and reads numbers and byte runs from it at offsets the caller gives. The resource name is
 * decoded from Base64 and UTF-8 at run time, and the stream is passed to
 * StreamDecompressor.Decompress. Every reader indexes ResourceBytes directly.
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
    internal class IntConstants{
internal static readonly byte[] ResourceBytes;
internal readonly int FirstOffset;
internal readonly int SecondOffset;
static IntConstants(){
if(ResourceBytes==null){
string base64ResourcePath="UEJTJQ==";
byte[] base64Bytes=Convert.FromBase64String(base64ResourcePath);
base64ResourcePath=Encoding.UTF8.GetString(base64Bytes,0,base64Bytes.Length);
Stream stream=Assembly.GetExecutingAssembly().GetManifestResourceStream(base64ResourcePath);
ResourceBytes=StreamDecompressor.Decompress(97L,stream);
}
}

public IntConstants(){
}
/// <summary>
/// Values are read in the machine's byte order. BitConverter throws if the value would run past the
/// end of the table.
/// </summary>
internal static int ReadInt32(int offset)=> BitConverter.ToInt32(ResourceBytes, offset);

internal static long ReadInt64(int offset)=> BitConverter.ToInt64(ResourceBytes, offset);

internal static float ReadSingle(int offset)=> BitConverter.ToSingle(ResourceBytes, offset);

internal static double ReadDouble(int offset)=> BitConverter.ToDouble(ResourceBytes, offset);

/// <summary>
/// The length prefix is one byte if the top bit is clear (0 to 127). It is two bytes if it starts
/// with binary 10, giving 14 bits, so 0x81 0x2C gives 300. It is four bytes if it starts with 11,
/// giving 30 bits. Destination must be a primitive array with room for that many bytes from index
/// 0.
/// </summary>
internal static void CopyLengthPrefixed(Array destination,int offset){
            int arrayLength = 0;
            if ((ResourceBytes[offset] & 0x80) == 0)
            {
                arrayLength = ResourceBytes[offset];
                offset++;
            }
            else
            if ((ResourceBytes[offset] & 0x40) == 0)
            {
                arrayLength = (ResourceBytes[offset] & ~0x80) << 8;
                arrayLength |= ResourceBytes[offset + 1];
                offset += 2;
            }
            else
            {
                arrayLength = (ResourceBytes[offset] & ~0xC0) << 24;
                arrayLength |= ResourceBytes[offset + 1] << 16;
                arrayLength |= ResourceBytes[offset + 2] << 8;
                arrayLength |= ResourceBytes[offset + 3];
                offset += 4;
            }
            // With a zero length, destination is left untouched.
            if (arrayLength < 1)
            {
                return;
            }
            System.Buffer.BlockCopy(ResourceBytes, offset, destination, 0, arrayLength);
}
}
}
