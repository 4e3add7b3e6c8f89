/*
 * Computes the standard reflected CRC-32 with polynomial 0xEDB88320, as used for PNG chunks, from
 * a 256-entry table built once in the static constructor.
 */
using UnityEngine;

public class CRC32Encoder
{
	
	//定义一个用于计算CRC余式的编码表缓存
	private static int[] CRC32_ENCODING_TABLE;
	
	//通过静态构造函数初始化编码表
	static CRC32Encoder ()
	{
		CRC32_ENCODING_TABLE = new int[256];
		//为了计算出256个余式（任意8比特码的余式），使用的一个双层循环
		for (int i = 0; i < 256; i++) {
			int value = i;
			int j = 8;
			while (--j >= 0) {
				//循环移动比特填充0，直到最大正数值，实现不断地地除以“多项式”的过程，同时不断地获得码值
				if ((value & 1) != 0) {
					// Masking with 0x7FFFFFFF makes the signed right shift act as a logical one.
					value = (int)(0xEDB88320 ^ ((value >> 1) & 0x7FFFFFFF));
				} else {
					value = ((value >> 1) & 0x7FFFFFFF);
				}
			}
		//将获得码值保存到编码表向量缓存，将来使用时只需直接读取缓存中码值即可
			CRC32_ENCODING_TABLE [i] = value;
		}
	}
	
	public static int Encode (byte[] data, int offset, int length)
	{
		//计算出需要获取的数据长度与现有数组长度的最小值
		int dataEnd = Mathf.Min (offset + length, data.Length);
		//CRC-32算法也要求初始的CRC32值的每一位为1
		int crc32 = -1;
		// The end is clamped to data.Length, so a length past the array stops early.
		while (offset < dataEnd) {
			//使用原始码和上一次获得的CRC32值与0xff进行异或运算得到一个新的索引，通过索引获得表中的常量，按位与后将之前的CRC32缓存起来
			crc32 = (CRC32_ENCODING_TABLE [(crc32 ^ data [offset++]) & 0xff] ^ ((crc32 >> 8) & 0x00FFFFFF));
		}
		//CRC-32算法要求最终的CRC32值的每一位取反
		return (int)(crc32 ^ 0xFFFFFFFF);
	}
}
