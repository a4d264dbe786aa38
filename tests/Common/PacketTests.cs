/*
 * Exercises the packet layer over real loopback sockets. Long payloads are split into encoded
 * chunks of 4095 bytes, and data sets travel as packets that keep their relations. An error packet
 * surfaces as an exception from Read. A RemoteDataStorage sends a query to a thread acting as the
 * server and gets a data set back. Connect pairs a plain client Socket with a server-side
 * ProXNetworkStream.
 */
using System;
using System.Data;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using MeldeTo.ProX.Common.Communication;
using MeldeTo.ProX.Common.Data;
using MeldeTo.ProX.Common.Db;
using MeldeTo.ProX.Common.Db.User;
using Xunit;

namespace Tests.Common
{
	public class PacketTests
	{
		// Connects a raw client socket to a ProXNetworkStream on the server side of a loopback pair.
		private static Socket Connect(out ProXNetworkStream server)
		{
			// Port 0 lets the system pick a free port, which is read back from LocalEndpoint.
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			Socket client = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
			// Connect completes before AcceptSocket because the listener queues the pending
			// connection. The listener is stopped once that one socket is accepted.
			client.Connect(IPAddress.Loopback, ((IPEndPoint) listener.LocalEndpoint).Port);
			server = new ProXNetworkStream(listener.AcceptSocket());
			listener.Stop();
			return client;
		}

		private static byte[] Slice(byte[] data, int offset, int length)
		{
			byte[] part = new byte[length];
			Array.Copy(data, offset, part, 0, length);
			return part;
		}

		[Fact]
		public void LongPayloadsTravelInEncodedChunksOf4095Bytes()
		{
			byte[] payload = new byte[9000];
			for (int i = 0; i < payload.Length; i++)
				payload[i] = (byte) (i % 251);

			ProXMemoryStream memory = new ProXMemoryStream();
			memory.Write(new Packet('B', payload));
			byte[] wire = memory.GetStreamPacket().Data;
			// 4095 + 4095 + 810 bytes, each chunk behind [cmd][len hi][len lo]
			Assert.Equal(9000 + 3 * 3, wire.Length);
			// The second header sits at 3 + 4095 = 4098 with length 0x0FFF = 4095. The third sits
			// at 4098 + 3 + 4095 = 8196 with length 0x032A = 810, the rest of the 9000 bytes.
			Assert.Equal(new byte[] { (byte) 'B', 0x0F, 0xFF }, Slice(wire, 4098, 3));
			Assert.Equal(new byte[] { (byte) 'B', 0x03, 0x2A }, Slice(wire, 8196, 3));
			byte[] chunk = Slice(wire, 3, 4095);
			// On the wire the chunk differs from the payload. Applying EncodePacket to the wire
			// chunk gives the payload back.
			Assert.NotEqual(Slice(payload, 0, 4095), chunk);
			Authenticator.EncodePacket(chunk, 0, chunk.Length);
			Assert.Equal(Slice(payload, 0, 4095), chunk);

			ProXNetworkStream server;
			Socket client = Connect(out server);
			ProXNetworkStream sender = new ProXNetworkStream(client);
			try
			{
				// Bytes sent through the raw client socket are expected to come out of the server
				// stream as one packet holding all 9000 bytes.
				client.Send(wire);
				Assert.Equal(payload, server.Read().Data);

				// a multiple of 4095 ends with an empty chunk, which the reader must consume
				byte[] exact = Slice(payload, 0, 2 * 4095);
				sender.Write(new Packet('B', exact));
				// The heartbeat must be read next with command '.'. That shows the empty chunk
				// closing the 8190-byte packet was consumed and not taken as the next packet.
				sender.Write(Packet.HB);
				Assert.Equal(exact, server.Read().Data);
				Assert.Equal('.', server.Read().Command);
			}
			finally
			{
				sender.Dispose();
				server.Dispose();
			}
		}

		[Fact]
		public void LargeDataSetTravelsCompressedWithItsRelations()
		{
			DataSet ds = new DataSet();
			DataTable user = ds.Tables.Add("user");
			user.Columns.Add("userid");
			DataTable param = ds.Tables.Add("param");
			param.Columns.Add("userid");
			param.Columns.Add("pvalue");
			ds.Relations.Add("UserParam", user.Columns[0], param.Columns[0]);
			for (int i = 0; i < 60; i++)
			{
				user.Rows.Add(new object[] { "user" + i });
				param.Rows.Add(new object[] { "user" + i, "value" + i });
			}
			// An empty data set is expected to get command 'I', and this 60-row set with a
			// relation gets 'Y'.
			Assert.Equal('I', new Packet(new DataSet()).Command);
			Packet packet = new Packet(ds);
			Assert.Equal('Y', packet.Command);

			ProXNetworkStream server;
			ProXNetworkStream sender = new ProXNetworkStream(Connect(out server));
			try
			{
				sender.Write(packet);
				DataSet back = server.Read().GetDataSet();
				Assert.Equal(60, back.Tables["user"].Rows.Count);
				// Reading the child row through UserParam shows the relation survived the trip.
				// User row 42 owns "value42".
				Assert.Equal("value42", back.Tables["user"].Rows[42].GetChildRows("UserParam")[0]["pvalue"]);

				// an error packet comes out of Read as the exception the other end wrote
				sender.WriteError(new MalformedPacketException("bad record"));
				Exception e = Assert.Throws<MalformedPacketException>(delegate { server.Read(); });
				Assert.Contains("bad record", e.Message);
			}
			finally
			{
				sender.Dispose();
				server.Dispose();
			}
		}

		[Fact]
		public void QueryTravelsToTheServerWithItsParametersAndItsDataSetComesBack()
		{
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			string commands = "";
			// The server thread reads exactly three packets. For each it records the command and
			// answers with a one-row user table built from the query's user and department ids.
			Thread server = new Thread(delegate()
			{
				ProXNetworkStream stream = new ProXNetworkStream(listener.AcceptSocket());
				try
				{
					for (int i = 0; i < 3; i++)
					{
						Packet packet = stream.Read();
						RemoveUser received = (RemoveUser) packet.GetQuery();
						commands += packet.Command;
						stream.Write(new Packet(Query.CreateDataSet("user", "userid", received.UserId + "@" + received.DepartmentId)));
					}
				}
				finally
				{
					stream.Dispose();
				}
			});
			server.Start();

			RemoveUser query = new RemoveUser();
			query.UserId = "anna";
			query.DepartmentId = "north";
			RemoteDataStorage db = new RemoteDataStorage("127.0.0.1", ((IPEndPoint) listener.LocalEndpoint).Port);
			try
			{
				// The three calls are expected to send commands q, y and Y in that order, going by
				// the final assert.
				Assert.Equal("anna@north", db.ExecuteQuery(query).Tables["user"].Rows[0][0]);
				Assert.Equal("anna@north", db.ExecuteCommand(query).Tables["user"].Rows[0][0]);
				Assert.Equal("anna@north", db.ExecuteReportingQuery(query).Tables["user"].Rows[0][0]);
			}
			finally
			{
				// Join must come before the assert on commands, so that all three commands have
				// been recorded.
				db.Dispose();
				server.Join();
				listener.Stop();
			}
			Assert.Equal("qyY", commands);
		}
	}
}
