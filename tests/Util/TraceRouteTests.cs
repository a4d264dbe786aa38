/*
 * Runs a trace route to loopback and expects a single hop back at 127.0.0.1. It checks that Encode
 * and Decode round-trip host, result and hop times, and that Decode refuses text without a result.
 */
using System;
using MeldeTo.Util;
using Xunit;

namespace Tests.Util
{
	public class TraceRouteTests
	{
		[Fact]
		public void TracesLoopbackAndRoundTripsItsEncoding()
		{
			TraceRoute tr = new TraceRoute();
			Assert.Equal(TraceRouteResult.Success, tr.DoTraceRoute("127.0.0.1", -1, 2));
			Assert.Equal(1, tr.HopCount);
			Assert.Equal("127.0.0.1", tr.Hops[0].IPAddress);
			Assert.True(tr.Hops[0].Time >= 0);

			TraceRoute copy = new TraceRoute();
			copy.Decode(tr.Encode());
			Assert.Equal("127.0.0.1", copy.Host);
			Assert.Equal(TraceRouteResult.Success, copy.Result);
			Assert.Equal(tr.Hops[0].Time, copy.Hops[0].Time);
			// Re-encoding the decoded copy yields the original text.
			Assert.Equal(tr.Encode(), copy.Encode());
		}

		[Fact]
		public void DecodeRejectsTextWithoutAResult()
		{
			Assert.Throws<ArgumentException>(delegate { new TraceRoute().Decode("host-only"); });
		}
	}
}
