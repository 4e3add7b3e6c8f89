/*
 * Rebuilds an indexed-colour PNG using a palette supplied separately, then loads the result into a
 * Texture2D. Both inputs arrive as Base64 strings. The PNG is checked for the standard signature
 * and the indexed colour type. The palette blob is checked for a fixed five-byte header and a
 * big-endian length. The chunk loop walks the PNG chunks in order until it meets PLTE or IEND,
 * copies the supplied colours over the PLTE data, rewrites that chunk's CRC with CRC32Encoder, and
 * hands the patched bytes to LoadImage. Every failed check throws an Exception.
 */
using System;
using UnityEngine;

public class Assistant
{
	//索引颜色类型拥有调色板的png图像处理类

	private const int PLTE = 0x504C5445;
	private const int IEND = 0x49454E44;

	/// <summary>
	/// The palette colours start at byte 7 of the blob and overwrite the PLTE data in place, so
	/// chunk sizes and offsets never change and the lengths must match exactly.
	/// </summary>
	public static Texture2D CreateColourfulTexture2D (string png, string plt)
	{
		//把Base 64字符编码转成字符数组
		byte[] pngData = Convert.FromBase64String (png);                                //转换图像数据
		byte[] pltData = Convert.FromBase64String (plt);                               //转换调色板索引颜色值
		if (!CheckPngData (pngData, 0)) {                                           //检查转换后的图像数组格式是否正确
			throw (new Exception ("PNG图像数据不正确"));
		}
		// Byte 25 is the IHDR colour type in a standard PNG; 3 means palette-indexed pixels.
		if (pngData [25] != 3) {                                                //判断像素数据的类型
			throw (new Exception ("PNG图像数据不是索引色"));
		}
		if (((pltData [0] & 0xFF) != 0x84) || (pltData [1] != 0x50) || (pltData [2] != 0x4C) || (pltData [3] != 0x54) || ((pltData [4] & 0xFF) != 0x07)) {
			throw (new Exception ("调色板数据无效"));
		}                                                     //检查转换后的调色板数据是否正确
		// Bytes 5 and 6 hold the palette length, read big-endian; for example 00 30 gives 48,
		// which passes the next check as 16 RGB entries, while 50 or 771 would throw.
		int plteLength = Read2Bytes (pltData, 5);                                       //获取调色板数据字节长度
		if (plteLength > (256 * 3) || ((plteLength % 3) != 0)) {                        //检查调色板数据格式与图像数据是否匹配
			throw (new Exception ("调色板数据无效"));
		}
		//在查找数据区块之前先跳过PNG头部数据
		int offset = 8;
		//定义一个用来保存数据区块长度的变量
		int chunkLength;
		//定义一个用来保存数据区块类型的变量
		int chunkType;
		//定义一个用来保存CRC32校验值的变量
		long crc32;
		//使用一个循环按顺序读取数据区块
		do {
			//读取数据区块的长度信息
			chunkLength = Read4Bytes (pngData, offset);
			//跳过数据区块的长度字段，读取数据区块的类型
			chunkType = Read4Bytes (pngData, offset + 4);
			//用数据区块的类型判断如何读取该数据区块数据
			switch (chunkType) {
			case PLTE :                                                             //如果是PLTE数据区块
				{
					if (chunkLength != plteLength) {                                       //如果调色闭数据的长度与读到的调色板数据的长度不符
						throw (new Exception ("调色板数据与PNG图像数据不匹配"));             //则提示发生错误
					}
					//用调色板数据替换PLTE数据区块的数据
					Array.Copy (pltData, 7, pngData, offset + 8, plteLength);
					//将最终生成新的校验值写回图像数据
					crc32 = CRC32Encoder.Encode (pngData, offset + 4, chunkLength + 4);
					// Skips the length, type and data fields so the four bytes written below land
					// on this chunk's CRC field, most significant byte first.
					offset += (8 + chunkLength);
					pngData [offset++] = (byte)(crc32 >> 24);
					pngData [offset++] = (byte)(crc32 >> 16);
					pngData [offset++] = (byte)(crc32 >> 8);
					pngData [offset++] = (byte)(crc32);
					break;
				}
			}
			//跳过数据区块的长度字段（4字节）、类型字段（4字节）、数据长度、CRC32校验字段（4字节），以读取PNG图像数据
			offset += (12 + chunkLength);
		}                                                       //如果跳过数据后已经到达需要解析的图片数据最尾部
		while ((offset < pngData.Length) && ((offset < pngData.Length) && (chunkType != PLTE) && (chunkType != IEND)));
		//使用Texture2D.LoadImage 加载图片数据并将其渲染至新的Texture2D
		Texture2D result = new Texture2D (1, 1);
		// LoadImage resizes the 1x1 placeholder to the decoded image's size.
		result.LoadImage (pngData);
		return (result);
	}

	/// <summary>
	/// Requires more than 57 bytes so the read at index 25 stays in range, then checks the
	/// eight-byte PNG signature at offset.
	/// </summary>
	private static bool CheckPngData (byte[] pngData, int offset)
	{
		return (pngData.Length > 57) && ((pngData [offset] & 0xFF) == 0x89)
				&& (pngData [(offset) + 1] == 0x50) && (pngData [(offset) + 2] == 0x4E)
				&& (pngData [(offset) + 3] == 0x47) && (pngData [(offset) + 4] == 0x0D)
				&& (pngData [(offset) + 5] == 0x0A) && (pngData [(offset) + 6] == 0x1A)
				&& (pngData [(offset) + 7] == 0x0A);
	}

	/// <summary>
	/// Big-endian 32-bit read, matching how PNG stores chunk lengths and type codes, so the result
	/// compares directly with PLTE and IEND.
	/// </summary>
	private static int Read4Bytes (byte[] data, int offset)
	{
		return (
			((data [offset    ] & 0xFF) << 24) |
			((data [offset + 1] & 0xFF) << 16) |
			((data [offset + 2] & 0xFF) << 8) |
			(data [offset + 3] & 0xFF)
		);
	}

	private static short Read2Bytes (byte[] data, int offset)
	{
		return ((short)(((data [offset    ] & 0xFF) << 8) |
		(data [offset + 1] & 0xFF)));
	}

}
