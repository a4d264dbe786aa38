/*
 * Frames packets into an in-memory buffer rather than a socket, so the exact encoded bytes can be
 * read back as Base64 text or as a new Packet. Write splits the payload into chunks of at most
 * 4095 bytes. Each chunk gets a 3-byte header holding the command character and a big-endian
 * length. Write then records the activity and write times and the last packet written.
 */
using System;
using System.Globalization;
using System.IO;
using System.Net.Sockets;
namespace MeldeTo.ProX.Common.Communication {
	public class ProXMemoryStream : ProXNetworkStream {
		protected MemoryStream _stream = null;

		public ProXMemoryStream() {
			_stream = new System.IO.MemoryStream();
		}

		public string GetStreamContents() {
			byte[] bytes = _stream.ToArray();
			return System.Convert.ToBase64String(bytes);
		}

		public Packet GetStreamPacket() {
			byte[] bytes = _stream.ToArray();
			return new Packet(bytes);
		}

	  public void Write(Packet pkt) {
			// Keep-alive packets with command '.' are not announced. For 'B', 'Y' and 'i' only the
			// command character is printed, not the full packet text.
			if (LogTraffic && pkt.Command != '.') {
				if (pkt.Command == 'B' || pkt.Command == 'Y' || pkt.Command == 'i')
					Console.WriteLine("[" + GetHashCode() + "] sending " + pkt.Command);
				else
					Console.WriteLine("[" + GetHashCode() + "] sending " + pkt.ToString());
			}

			// EncodePacket and the stream write work on this copy, not on pkt.Data itself.
			byte[] packet = new byte[pkt.Data.Length];
			pkt.Data.CopyTo(packet, 0);

			int idata = 0;
			int l_data = 0;
			do {
				byte[] header = new byte[3];
	
				// Example: 8190 bytes gives chunks of 4095 and 4095. The loop then runs once more,
				// because the last chunk was full, and writes a header with length 0. An empty
				// payload writes one header with length 0.
				l_data = Math.Min(pkt.Length - idata, 4095);
				header[0] = (byte) pkt.Command;
				// The high byte comes before the low byte, so 4095 is written as 0x0F then 0xFF.
				header[1] = (byte) (l_data >> 8);
				header[2] = (byte) (l_data % 256);

				_stream.Write(header, 0, header.Length);
        Authenticator.EncodePacket(packet, idata, l_data);
        _stream.Write(packet, idata, l_data);

				idata += l_data;
			} while (idata < pkt.Length || l_data == 4095);

			_stream.Flush();
			_lastActivityTime = _lastWriteTime = System.DateTime.Now;
			_lastWrittenPacket = pkt;

			if (LogTraffic)
				Console.WriteLine("[" + GetHashCode() + "] written " + pkt.ToString());
		}

		public void WriteError(Exception e) {
			WriteError(null, e);
		}

		public void WriteError(string message, Exception e) {
			Write(new Packet(message, e));
		}

		public void WriteDisconnect() {
			Write(Packet.DSC);
		}

		public void WriteNack(int millis) {
			Write(new Packet('*', millis.ToString(NumberFormatInfo.InvariantInfo)));
		}
	}
}
