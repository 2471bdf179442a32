// Stand-in of the LZMAtools plug-in: packs and unpacks byte arrays in the LZMA format (5 bytes of coder properties, 8 bytes of unpacked size, the packed data), with SharpCompress's LZMA coder.
using System;
using System.IO;
using SharpCompress.Compressors.LZMA;

public static class LZMAtools
{
	public static byte[] CompressByteArrayToLZMAByteArray(byte[] inByteArray)
	{
		MemoryStream packed = new MemoryStream();
		byte[] properties;
		using (LzmaStream lzma = new LzmaStream(new LzmaEncoderProperties(), false, packed))
		{
			lzma.Write(inByteArray, 0, inByteArray.Length);
			properties = lzma.Properties;
		}
		byte[] body = packed.ToArray();
		byte[] result = new byte[13 + body.Length];
		Array.Copy(properties, result, 5);
		BitConverter.GetBytes((long)inByteArray.Length).CopyTo(result, 5);
		Array.Copy(body, 0, result, 13, body.Length);
		return result;
	}

	public static byte[] DecompressLZMAByteArrayToByteArray(byte[] inByteArray)
	{
		byte[] properties = new byte[5];
		Array.Copy(inByteArray, properties, 5);
		long size = BitConverter.ToInt64(inByteArray, 5);
		byte[] result = new byte[size];
		using (MemoryStream input = new MemoryStream(inByteArray, 13, inByteArray.Length - 13))
		using (LzmaStream lzma = new LzmaStream(properties, input, inByteArray.Length - 13, size))
		{
			int offset = 0;
			while (offset < size)
			{
				int read = lzma.Read(result, offset, (int)(size - offset));
				if (read <= 0) throw new InvalidDataException("LZMA data ends early");
				offset += read;
			}
		}
		return result;
	}
}
