/*
 * Base for connection handlers that are fed raw buffers through Process and pull CRLF-terminated
 * lines from them with ReadLn. NextHandler starts as the handler itself, and the main handler
 * replaces it on close. A line split across two buffers is kept in LastBuffer, which Process
 * leaves in place, and completed from the next buffer.
 */
using System;
using System.Text;

namespace Scot
{
	public abstract class WebSocketDataHandler
	{
		public WebSocketDataHandler NextHandler;
		byte[] LastBuffer = null;

		byte[] LineBuffer;
		int Size;
		int Pos;
		public bool Connected;

		public WebSocketDataHandler() { NextHandler = this; Connected = true; }

		public virtual void Process(byte[] buffer, int size)
		{
			LineBuffer = buffer;
			Size = size;
			Pos = 0;
		}

		public virtual void Send(object sender, string data)
		{
		}

		public virtual void Close()
		{
		}

		protected bool ReadLn(out string line)
		{
			if (Pos >= Size)
			{
				line = "";
				return false;
			}

			// A carriage return that ended the last read and a line feed that starts this one.
			if (LastBuffer != null && LastBuffer[LastBuffer.Length - 1] == 13 && LineBuffer[Pos] == 10)
			{
				line = Encoding.UTF8.GetString(LastBuffer, 0, LastBuffer.Length - 1);
				LastBuffer = null;
				Pos++;
				return true;
			}

			// Stops one byte short so a CR in the final byte is carried over; leftover "GE"
			// followed by "T /\r\n" gives length 3 + 2, the line "GET /".
			for (int x = Pos; x < Size - 1; x++)
			{
				if (LineBuffer[x] == 13 && LineBuffer[x + 1] == 10)
				{
					byte[] buf;
					int start = Pos;
					int length = x - Pos;
					if (LastBuffer != null)
					{
						buf = new byte[LastBuffer.Length + Size - Pos];
						Buffer.BlockCopy(LastBuffer, 0, buf, 0, LastBuffer.Length);
						Buffer.BlockCopy(LineBuffer, Pos, buf, LastBuffer.Length, Size - Pos);
						start = 0;
						length += LastBuffer.Length;
						LastBuffer = null;
					}
					else
						buf = LineBuffer;
					line = Encoding.UTF8.GetString(buf, start, length);
					Pos = x + 2;
					return true;
				}
			}

			// A line may span at most two buffers. Returning null with false means more data is
			// needed, unlike "" when the buffer is used up.
			if (LastBuffer != null)
				throw new Exception("Too Long Line");
			LastBuffer = new byte[Size - Pos];
			Buffer.BlockCopy(LineBuffer, Pos, LastBuffer, 0, LastBuffer.Length);
			line = null;
			return false;
		}
	}

}
