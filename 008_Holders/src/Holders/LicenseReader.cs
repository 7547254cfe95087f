/*
 * Turns a stream holding a small header and a payload into a byte array, optionally DES-decrypting
 * and then deflate-decompressing the payload. ParseLicense does the work. ReadLicense runs it
 * under a shared lock because both intermediate MemoryStreams are static and reused by every call.
 * ReadLicenseWithFallback retries the parse outside the lock if the locked attempt throws.
 * GetPublicKeyToken supplies the second 8-byte DES value when the stream stores zeros there.
 */
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Security.Cryptography;

namespace Holders;

internal sealed class LicenseReader
{
	private static readonly object syncRoot;

	/// <summary>
	/// Sentinel int.MaxValue means the decrypt buffer is sized from the input length rather than a
	/// fixed capacity.
	/// </summary>
	private static readonly int decryptCapacity;

	/// <summary>
	/// Sentinel int.MinValue means the inflate buffer is sized at twice the input length.
	/// </summary>
	private static readonly int inflateCapacity;

	/// <summary>
	/// Shared by every parse, so concurrent parses must go through the lock in ReadLicense.
	/// </summary>
	private static readonly MemoryStream decryptedStream;

	private static readonly MemoryStream inflatedStream;

	static LicenseReader()
	{
		decryptedStream = null;
		inflatedStream = null;
		decryptCapacity = int.MaxValue;
		inflateCapacity = int.MinValue;
		decryptedStream = InstanceHolder0822.Call(0);
		inflatedStream = InstanceHolder0822.Call(0);
		syncRoot = InstanceHolder1242.Call();
	}

	private static byte[] GetPublicKeyToken(Assembly assembly)
	{
		try
		{
			string text = OutlineTracer.Invoke(assembly);
			int num = HeightField.Invoke(text, "PublicKeyToken=");
			if (num < 0)
			{
				num = HeightField.Invoke(text, "publickeytoken=");
			}
			if (num < 0)
			{
				return null;
			}
			// 15 is the length of the "PublicKeyToken=" marker, so num now points at the first
			// token character.
			num += 15;
			// A token written as "null" means the assembly name carries no token, so nothing is
			// returned.
			if (FontMetrics.Invoke(text, num) == 'n' || FontMetrics.Invoke(text, num) == 'N')
			{
				return null;
			}
			// The token is 16 hex digits, parsed as one 64-bit value and turned into bytes by the
			// next two calls.
			string value = InstanceHolder0812.Invoke(text, num, 16);
			long value2 = InstanceHolder05.Call(value, System.Globalization.NumberStyles.HexNumber);
			byte[] array = InstanceHolder31.Call(value2);
			InstanceHolder030.Call(array);
			return array;
		}
		catch
		{
		}
		// A failure while reading or parsing the name also ends here with null.
		return null;
	}

	internal static byte[] ReadLicense(Stream stream)
	{
		// The lock keeps two callers from writing into the same static buffers at once.
		lock (syncRoot)
		{
			return ParseLicense(97L, stream);
		}
	}

	internal static byte[] ReadLicenseWithFallback(long id, Stream stream)
	{
		try
		{
			return ReadLicense(stream);
		}
		catch
		{
			// If the locked parse throws, the same parse is tried once more without the lock.
			return ParseLicense(97L, stream);
		}
	}

	internal static byte[] ParseLicense(long id, object source)
	{
		Stream stream = source as Stream;
		Stream stream2 = stream;
		MemoryStream memoryStream = null;
		// The first three values read from the header are skipped; only the fourth holds the
		// flags.
		for (int i = 1; i < 4; i++)
		{
			_ = InstanceHolder145.Invoke(stream);
		}
		ushort num = (ushort)InstanceHolder145.Invoke(stream);
		// Flags are stored complemented: a stored 0xFFFD becomes 0x0002, selecting decryption
		// only.
		num = (ushort)(~num);
		// Bit 2 selects decryption and bit 8 selects decompression; when both are set, decryption
		// runs first and its output feeds the inflater.
		if ((num & 2) != 0)
		{
			DESCryptoServiceProvider dESCryptoServiceProvider = InstanceHolder16.Call();
			byte[] array = new byte[8];
			_ = NameResolver.Invoke(stream, array, 0, 8);
			InstanceHolder1102.Invoke(dESCryptoServiceProvider, array);
			byte[] array2 = new byte[8];
			_ = NameResolver.Invoke(stream, array2, 0, 8);
			bool flag = true;
			byte[] array3 = array2;
			foreach (byte b in array3)
			{
				if (b != 0)
				{
					flag = false;
					break;
				}
			}
			// An all-zero second 8-byte value is replaced by the token of the assembly that
			// InstanceHolder1122 returns.
			if (flag)
			{
				array2 = GetPublicKeyToken(InstanceHolder1122.Call());
			}
			InstanceHolder062.Invoke(dESCryptoServiceProvider, array2);
			if (decryptedStream == null)
			{
				if (decryptCapacity == int.MaxValue)
				{
					InstanceHolder031.Invoke(decryptedStream, (int)InstanceHolder1182.Invoke(stream));
				}
				else
				{
					InstanceHolder031.Invoke(decryptedStream, decryptCapacity);
				}
			}
			FrameReader.Invoke(decryptedStream, 0L);
			ICryptoTransform cryptoTransform = ShapeCatalog.Invoke(dESCryptoServiceProvider);
			int num2 = SelfHolder08.Invoke(cryptoTransform);
			_ = MailSpooler.Invoke(cryptoTransform);
			byte[] array4 = new byte[MailSpooler.Invoke(cryptoTransform)];
			byte[] array5 = new byte[SelfHolder08.Invoke(cryptoTransform)];
			long num3 = (int)IntReader.Invoke(stream);
			// Whole blocks are transformed while more than one block remains; with 8-byte blocks
			// and 20 bytes left, two blocks pass here and the last 4 bytes go to the final call.
			for (; num3 + num2 < InstanceHolder1182.Invoke(stream); PrinterQueue.Invoke(decryptedStream, array4, 0, ClipboardHost.Invoke(cryptoTransform, array5, 0, num2, array4, 0)), num3 += num2)
			{
				_ = NameResolver.Invoke(stream, array5, 0, num2);
			}
			_ = NameResolver.Invoke(stream, array5, 0, (int)((long)InstanceHolder1182.Invoke(stream) - num3));
			byte[] array6 = SelfHolder14.Invoke(cryptoTransform, array5, 0, (int)((long)InstanceHolder1182.Invoke(stream) - num3));
			PrinterQueue.Invoke(decryptedStream, array6, 0, array6.Length);
			stream2 = decryptedStream;
			FrameReader.Invoke(stream2, 0L);
			memoryStream = decryptedStream;
		}
		if ((num & 8) != 0)
		{
			if (inflatedStream == null)
			{
				if (inflateCapacity == int.MinValue)
				{
					InstanceHolder031.Invoke(inflatedStream, (int)InstanceHolder1182.Invoke(stream2) * 2);
				}
				else
				{
					InstanceHolder031.Invoke(inflatedStream, inflateCapacity);
				}
			}
			FrameReader.Invoke(inflatedStream, 0L);
			DeflateStream deflateStream = InstanceHolder0432.Call(stream2, CompressionMode.Decompress);
			// Reading stops at the first read shorter than the 1000-byte buffer, not only at an
			// empty read.
			int num4 = 1000;
			byte[] array7 = new byte[num4];
			int num5;
			do
			{
				num5 = NameResolver.Invoke(deflateStream, array7, 0, num4);
				if (num5 > 0)
				{
					PrinterQueue.Invoke(inflatedStream, array7, 0, num5);
				}
			}
			while (num5 >= num4);
			memoryStream = inflatedStream;
		}
		// memoryStream holds the last stage applied; with neither flag set, the bytes from stream2
		// are copied out unchanged.
		if (memoryStream != null)
		{
			return InstanceHolder27.Invoke(memoryStream);
		}
		byte[] array8 = new byte[InstanceHolder1182.Invoke(stream2) - IntReader.Invoke(stream2)];
		int num6 = NameResolver.Invoke(stream2, array8, 0, array8.Length);
		return array8;
	}
}
