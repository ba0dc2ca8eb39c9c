/*
 * Carries an upgraded WebSocket connection: incoming buffers are decoded frame by frame, and text
 * goes to Document.Received, while Send encodes the document's text as frames. Bytes of an
 * unfinished frame are kept in Tail and put in front of the next buffer; a close frame hands the
 * connection to a new WebSocketHttpHandler through NextHandler.
 */
using System;

namespace Scot
{
	public class WebSocketMainHandler:WebSocketDataHandler
	{
		WebSocketClient Connection;
		Document Document;
		public bool Mask;

		public WebSocketMainHandler(WebSocketClient connection,Document document)
		{
			Connection = connection;
			Document=document;
			Document.OnCreate(this);
		}

		public override void Send(object sender,string data)
		{
			// Only the owning document may send; other senders are ignored.
			if (sender != Document)
				return;
			byte[] d = WebSocketFrame.Encode(data,Mask);
			Connection.Send(d);
		}

		byte[] Tail=null;
		public override void Process(byte[] buffer,int size)
		{
			byte[] process;
			if (Tail != null)
			{
				process = new byte[Tail.Length + buffer.Length];
				Tail.CopyTo(process, 0);
				buffer.CopyTo(process, Tail.Length);
				size += Tail.Length;
				Tail = null;
			}
			else
				process = buffer;
			for (int pos = 0; pos < size; )
			{
				object data = WebSocketFrame.Decode(process, ref pos, size);
				if (data is string)
				{
					Document.Received(data.ToString());
				}
				if (data is CloseMsg)
				{
					Close();
					return;
				}
				if (data == null)
				{
					Tail = process.SubArray(pos, size - pos);
					return;
				}
			}
		}

		public override void Close()
		{
			NextHandler = new WebSocketHttpHandler(Connection);
			Connected = false;
			Debug.Emit("WSClose" + (Tail == null ? "null" : Tail.Length.ToString()));
		}
	}
}
