/*
 * Packages data into packets made of a one-byte command character and a byte payload, and turns
 * those payloads back into strings, DataSets or queries. Each constructor picks the command from
 * what it encodes: NUL-joined UTF-8 text, exception details, DataSet XML (compressed above a size
 * limit), compressed binary-serialized queries, or raw bytes from a configuration, array or
 * stream. Every constructor ends in Initialize, which stores a copy of the payload. The readers
 * GetStrings, GetDataSet and GetQuery undo these encodings and check the command byte first.
 */
#region Using directives

using System;
using System.IO;
using System.Data;
using System.Text;
using System.Xml;
using System.Runtime.Serialization.Formatters.Binary;
using Xceed.Compression;
using MeldeTo.ProX.Common.Db;
using MeldeTo.ProX.Common.Data;

#endregion

namespace MeldeTo.ProX.Common.Communication {
	public class Packet {

		private static string _registerMe;

		public static readonly byte ReleasedProtocolVersion;
		public static readonly byte ProtocolVersion;

		/// <summary>
		/// Size limit in bytes for serialized DataSet XML: a 3000-byte document is compressed and
		/// sent as 'Y', while one of exactly 2048 bytes is sent as 'I', because the test is
		/// strictly greater.
		/// </summary>
		public static readonly int MaxDataSetLength;

		//Singletons, used as constants
		public static readonly Packet HB;
		public static readonly Packet ACK;
		public static readonly Packet PING;

		public static readonly Packet DSC;
		public static readonly Packet SD;
	
		private byte _cmd;
		private byte[] _data;

		public char Command {
			get {
				return (char)_cmd;
			}
		}

		public byte[] Data {
			get {
				return _data;
			}
		}

		public int Length {
			get {
				return _data.Length;
			}
		}

		/// <summary>
		/// Runs before any member of this class is first used, so the compression licence key is
		/// set before any packet compresses or decompresses. Each singleton has an empty payload
		/// and is one instance shared by every caller.
		/// </summary>
		static Packet() {
			_registerMe =     "XXXXX-XXXXX-XXXXX-XXXX";
			Xceed.Compression.Licenser.LicenseKey = _registerMe;
            
			ReleasedProtocolVersion = 56;
			ProtocolVersion = 57;

			MaxDataSetLength = 2048;
			HB =   new Packet('.');
			ACK =  new Packet('O');
			PING = new Packet('P');
			DSC =  new Packet('X');
			SD =   new Packet('j');
        }

		public Packet(System.Exception e) : this(null, e) {
		}

		private string[] _strings = null;
		/// <summary>
		/// Payload is three NUL-separated fields: the message (or e.Message when message is null),
		/// the exception's full type name, and its stack trace, so GetStrings returns them in that
		/// order.
		/// </summary>
		public Packet(string message, System.Exception e) {
			StringBuilder exceptionString = new StringBuilder();
            
			exceptionString.Append(message == null ? e.Message : message).Append("\0");
			exceptionString.Append(e.GetType().FullName).Append("\0");
			exceptionString.Append(e.StackTrace);

			// Malformed-packet errors get command 'f'; every other exception gets 'E'.
			if(e is MeldeTo.ProX.Common.Data.MalformedPacketException) {
				Initialize((byte)'f', Encoding.UTF8.GetBytes(exceptionString.ToString()));
			} else {
				Initialize((byte)'E', Encoding.UTF8.GetBytes(
					exceptionString.ToString()));
			}    
		}

		public Packet(char cmd, string data) {
			Initialize((byte)cmd, Encoding.UTF8.GetBytes(data));
		}
        
		/// <summary>
		/// Puts NUL only between elements, not after the last: {"a","b"} becomes "a\0b". An empty
		/// array gives an empty payload, which GetStrings reads back as one empty string.
		/// </summary>
		public Packet(char cmd, string[] data) {
			StringBuilder sb = new StringBuilder();

			for(int i=0; i < data.Length; i++) {
				if(i > 0)
					sb.Append('\0');
				sb.Append(data[i]);
			}
			Initialize((byte)cmd, Encoding.UTF8.GetBytes(sb.ToString()));
		}

		public Packet(char cmd) : this(cmd, new byte[0]) {
		}

		public Packet(byte cmd, byte[] data) : this((char)cmd, data) { 
		}

		/// <summary>
		/// Raw bytes with no command given default to 'B'.
		/// </summary>
		public Packet(byte[] data) : this('B', data) {
		}

		public Packet(char cmd, byte[] data) {
			Initialize((byte)cmd, data);
		}
	
		public Packet(DataSet ds) {
			MemoryStream ms = new MemoryStream();

			// The schema is written with the data so that GetDataSet can rebuild the column types.
			ds.WriteXml(ms, XmlWriteMode.WriteSchema);

			byte[] dsString = ms.ToArray();
			if(dsString.Length > MaxDataSetLength) {
				dsString = QuickCompression.Compress(dsString, CompressionMethod.Deflated, CompressionLevel.Lowest);
				Initialize((byte)'Y', dsString);
			} else {    // smaller than 2k, no need to compress
				Initialize((byte)'I', dsString);
			}
		}

		public Packet(Query query) : this(query, false) {}
		
		/// <summary>
		/// The query is always compressed, whatever its size; isCommand selects 'y', otherwise 'q'.
		/// </summary>
		public Packet(Query query, bool isCommand) {
			MemoryStream str = new MemoryStream();
			BinaryFormatter bf = new BinaryFormatter();
			bf.Serialize(str, new QuerySurrogate(query));

			byte[] binaryQuery = str.ToArray();
			binaryQuery = QuickCompression.Compress(binaryQuery, CompressionMethod.Deflated, CompressionLevel.Lowest);
			if(isCommand) { 
				Initialize((byte)'y', binaryQuery);
			}
			else {
				Initialize((byte)'q', binaryQuery);
			}
		}

		public Packet(Query query, bool isCommand, bool isReporting) {
			MemoryStream str = new MemoryStream();
			BinaryFormatter bf = new BinaryFormatter();
			bf.Serialize(str, new QuerySurrogate(query));

			byte[] binaryQuery = str.ToArray();
			binaryQuery = QuickCompression.Compress(binaryQuery, CompressionMethod.Deflated, CompressionLevel.Lowest);
			// isCommand takes precedence over isReporting, and reporting queries use 'Y', which
			// GetQuery also accepts.
			if(isCommand) { 
				Initialize((byte)'y', binaryQuery);
			} else if(isReporting) {
				Initialize((byte)'Y', binaryQuery);
			} else {
				Initialize((byte)'q', binaryQuery);
			}
		}	

		public Packet(ClientConfiguration cfg) {
			Initialize((byte)'B', cfg.Bytes);
		}

		public Packet(Stream fin) : this('B', fin) {
		}
        
		/// <summary>
		/// Sizes the buffer from fin.Length, which requires a stream that reports its length. It
		/// loops because Read may return fewer bytes than requested, and a zero-byte read before
		/// the buffer is full throws.
		/// </summary>
		public Packet(char cmd, Stream fin) {
			int len = (int)fin.Length;
			byte[] data = new byte[len];
			int index = 0;
			while(index < len) {
				int cnt = fin.Read(data, index, len - index);
				if(cnt == 0) throw new IOException("Unexpected end of file");
				index += cnt;
			}
			Initialize((byte)cmd, data);
		}

		/// <summary>
		/// Copies the payload so that later changes to the caller's array do not reach this packet.
		/// </summary>
		private void Initialize(byte cmd, byte[] data) {
			_cmd = cmd;
			_data = new byte[data.Length];
			data.CopyTo(_data, 0);
		}

		/// <summary>Deflates packet data</summary>
		public void Deflate() {
			// Replaces _data in place, so calling this on a shared singleton changes that packet
			// for every user.
			_data = QuickCompression.Compress(_data, CompressionMethod.Deflated, CompressionLevel.Lowest);
		}

		/// <summary>Inflates packet data</summary>
		public void Inflate() {
			_data = QuickCompression.Decompress(_data, CompressionMethod.Deflated);
		}
        
		/// <summary>Returns packet data for textual commands as an array of strings</summary>
		public string[] GetStrings() { 
			// The split is done once and the same array is returned on later calls.
			if(_strings == null) {
				_strings = Encoding.UTF8.GetString(_data, 0, _data.Length).Split('\0');
			}
			return _strings;
		}

		public DataSet GetDataSet() {
			// 'I' holds plain XML; 'Y' holds deflated XML, which is decompressed before it is
			// read.
			if(_cmd != 'I' && _cmd != 'Y')
				throw new ArgumentException("Packet must be an I or Y packet: " + ToString());
            
			byte[] dataSet;
			if(_cmd == 'I') {
				dataSet = _data;
			} else {
				dataSet = QuickCompression.Decompress(_data, CompressionMethod.Deflated);
			}

			MemoryStream str = new MemoryStream(dataSet);
			DataSet ds = new DataSet();
			XmlReaderSettings settings = new XmlReaderSettings();
			settings.DtdProcessing = DtdProcessing.Prohibit;
			settings.XmlResolver = null;
			settings.CheckCharacters = false;	// packet text in the rows holds '\0' separators
			using(XmlReader reader = XmlReader.Create(str, settings)) {
				ds.ReadXml(reader);
			}
            
			return ds;
		}

		public Query GetQuery() {
			if(_cmd != 'q' && _cmd != 'y' && _cmd != 'Y')
				throw new ArgumentException("Packet must be a 'q', 'y' or 'Y' packet: " + ToString());
			// Every query packet kind was compressed when built, so the payload is always
			// decompressed first.
			byte[] query = QuickCompression.Decompress(_data, CompressionMethod.Deflated);
			MemoryStream str = new MemoryStream(query);
			BinaryFormatter bf = new BinaryFormatter();
			QuerySurrogate qs = (QuerySurrogate)bf.Deserialize(str);
			return qs.GetQuery();
		}

		public Stream ToStream() {
			return new MemoryStream(_data);
		}

		public override string ToString() {
			StringBuilder sb = new StringBuilder();
			sb.Append("===\n");
			sb.Append("Command: ").Append((char)_cmd).Append("\n");
			sb.Append("Length: ").Append(_data.Length).Append("\n");
			sb.Append("Data:\n");
			// Kinds that carry compressed binary, plus '|', are shown as a placeholder. Text
			// payloads print with each NUL shown as "<*>" followed by a line break.
			if(_cmd != 'q' && _cmd != 'y' 
				&& _cmd != 'Y' && _cmd != '|') {
				sb.Append(Encoding.UTF8.GetString(_data, 0, _data.Length).Replace("\0", "<*>\n"));
			} else {
				sb.Append("<BINARY DATA>\n");
			}
			sb.Append("<eop>\n===\n");
			return sb.ToString();
		}
	}
}
