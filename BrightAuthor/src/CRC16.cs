using System;

namespace BrightAuthor
{
	/// <summary>
	/// The CRC-16 that XModem puts after each block (polynomial 0x1021, starting at 0), which the
	/// player checks a file it receives against.
	/// </summary>
	public static class CRC16
	{
		/// <summary>
		/// The CRC-16 of the first length bytes of data.
		/// </summary>
		public static UInt16 ComputeCRC16(byte[] data, UInt32 length)
		{
			UInt16 crc = 0;
			for (UInt32 i = 0; i < length; i++)
			{
				crc ^= (UInt16)(data[i] << 8);
				for (int bit = 0; bit < 8; bit++)
				{
					crc = (crc & 0x8000) != 0 ? (UInt16)((crc << 1) ^ 0x1021) : (UInt16)(crc << 1);
				}
			}
			return crc;
		}
	}
}
