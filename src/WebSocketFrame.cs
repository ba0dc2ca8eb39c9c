/*
 * Reads and writes single WebSocket frames in the RFC 6455 layout: a header byte, a 7-bit length
 * with 16- or 64-bit extensions, an optional 4-byte mask, then the payload. Decode returns the
 * text of a complete frame, a CloseMsg for a close frame or an oversized length, or null while the
 * frame is incomplete. Encode writes one final text frame.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Scot
{
	class CloseMsg
	{

	}

	class WebSocketFrame
	{
		static Random Random = new Random();

		/// <summary>
		/// from moves past the frame only on success; on null it stays put, so the caller can retry
		/// from the same spot once more bytes arrive.
		/// </summary>
		public static object Decode(byte[] data, ref int from, int to)
		{
			if (to < from + 2)
				return null;
			int length = data[from + 1] & 127;
			int start = from + 2;
			switch (length)
			{
			case 126:
				if (to < start + 2)
					return null;
				length = data[from + 2] * 256 + data[from + 3];
				start += 2;
				break;
			case 127:
				if (to < start + 8)
					return null;
				// Lengths are held in an int, so a 64-bit length of 2^31 or more is treated as a
				// close and all bytes are consumed.
				if (data[from + 2] != 0 || data[from + 3] != 0 || data[from + 4] != 0 || data[from + 5] != 0 || data[from + 6] > 127)
				{
					from = to;
					return new CloseMsg();
				}
				length = ((data[from + 6] * 256 + data[from + 7]) * 256 + data[from + 8]) * 256 + data[from + 9];
				start += 8;
				break;
			}
			byte[] mask = null;
			if (data[from + 1] > 127)
			{
				if (to < start + 4)
					return null;
				mask = data.SubArray(start, 4);
				start += 4;
			}
			if ((long)length + start <= to)
			{
				if (mask != null)
				{
					// Unmasks the payload in place, which changes the caller's buffer.
					for (int x = 0; x < length; x++)
						data[x + start] ^= mask[x & 3];
				}
				if (data[from] == 0x88)
				{
					from = length + start;
					return new CloseMsg();
				}
				from = length + start;
				return Encoding.UTF8.GetString(data, start, length);
			}
			return null;
		}

		public static byte[] Encode(string data, bool addMask)
		{
			byte[] d = Encoding.UTF8.GetBytes(data);
			byte[] mask = new byte[4];
			int size = 2;
			if (addMask)
			{
				Random.NextBytes(mask);
				size += 4;
			}
			byte[] res;
			// A 300-byte payload takes the 126 branch: res[2] is 1 and res[3] is 44, since 256 +
			// 44 = 300.
			if (d.Length <= 125)
			{
				res = new byte[size + d.Length];
				res[1] = (byte)((addMask ? 128 : 0) + d.Length);
			}
			else if (d.Length < 65536)
			{
				size += 2;
				res = new byte[size + d.Length];
				res[1] = (byte)((addMask ? 128 : 0) + 126);
				res[2] = (byte)((d.Length >> 8) & 255);
				res[3] = (byte)(d.Length & 255);
			}
			else
			{
				size += 8;
				res = new byte[size + d.Length];
				res[1] = (byte)((addMask ? 128 : 0) + 127);
				res[2] = 0;
				res[3] = 0;
				res[4] = 0;
				res[5] = 0;
				res[6] = (byte)((d.Length >> 24) & 255);
				res[7] = (byte)((d.Length >> 16) & 255);
				res[8] = (byte)((d.Length >> 8) & 255);
				res[9] = (byte)((d.Length) & 255);
			}
			// 129 marks a final text frame.
			res[0] = 129;
			if (addMask)
			{
				for (int x = 0;x<4;x++)
					res[x + size-4] = mask[x];
				for (int x = 0; x < d.Length; x++)
					res[size + x] = (byte)(d[x] ^ mask[x&3]);
			}
			else
				d.CopyTo(res, size);
			return res;
		}
	}
}
