/*
 * Runs a trace route through BKSystem.Net.TraceRoute and records one TraceRouteHop per hop with
 * its average ping time. The result can be turned into a pipe-separated string and back.
 * DoTraceRoute resets the state under a lock on the instance and subscribes handlers that sum ping
 * durations between HopStarted and HopCompleted. It then runs the trace synchronously. Completed
 * hops collect in an ArrayList, which is copied into the array behind Hops when the run ends.
 * Encode and Decode share the layout host|result|address|time|..., so Decode restores what Encode
 * wrote.
 */
using System;
using System.Text;
using System.Collections;
using BKSystem.Net;



namespace MeldeTo.Util
{
		#region TraceRoute

		/// <summary>
		/// Do TraceRoute to a destination host.
		/// The trace root make several ICMP echo requests (aka PINGs)
		/// to each 'hop' between the current host and the destination host.
		/// </summary>
		public class TraceRoute
		{
			#region Fields
			/// <summary>
			/// The hop handlers overwrite this after every hop, so after a run it shows the last
			/// hop's Success or TimedOut unless an exception set Error.
			/// </summary>
			protected TraceRouteResult _result = TraceRouteResult.NotStarted;
			private string _host;
			private double _pingTotTime = 0;
			private int _pingCount = 0;
			#endregion


			#region Public Properties
			public TraceRouteResult Result
			{
				get { return _result; }
			}
			private ArrayList _hops = new ArrayList();
			/// <summary>
			/// Hops and HopCount read this copy, which is rebuilt only at the end of DoTraceRoute
			/// or Decode, so it stays empty while a trace is running.
			/// </summary>
			private TraceRouteHop[] _hopsArray = new TraceRouteHop[0];
			public string Host
			{
				get { return _host; }
			}

			public TraceRouteHop[] Hops
			{
				get { return _hopsArray; }
			}
			public int HopCount
			{
				get { return _hopsArray.Length; }
			}
			protected System.Exception _error = null;
			public System.Exception Error
			{
				get {return _error; }
			}

			#endregion


			#region Constructor
			public TraceRoute()
			{
			}
			public TraceRoute(string host)
			{
				_host = host;
			}
			#endregion

			#region Methods
			public TraceRouteResult DoTraceRoute(string host)
			{
				return DoTraceRoute(host, -1, -1);
			}
			public TraceRouteResult DoTraceRoute(string host, int maxHops)
			{
				return DoTraceRoute(host, maxHops, -1);
			}

				/// <summary>
				/// Do the trace route to another host.
				/// </summary>
				/// <param name="host">Remote host name or IP address.</param>
				/// <param name="maxHops">Limit the hops between local and remote hosts.</param>
				/// <param name="maxPings">How many ping requests to send to each hop.</param>
				/// <returns>The result from the TraceRoute action.</returns>
			public TraceRouteResult DoTraceRoute(string host, int maxHops, int maxPings)
			{
				lock (this)
				{ 
					_result = TraceRouteResult.NotStarted;
					_host = host;
					_hops = new ArrayList();
					_hopsArray = new TraceRouteHop[0];

					try
					{
						BKSystem.Net.TraceRoute tr = new BKSystem.Net.TraceRoute(host);

						tr.HopStarted += new BKSystem.Net.TraceRoute.HopStartedEventHandler(OnHopStarted);
						tr.PingCompleted +=new BKSystem.Net.TraceRoute.PingCompletedEventHandler(OnPingCompleted);
						tr.HopCompleted += new BKSystem.Net.TraceRoute.HopCompletedEventHandler(OnHopCompleted);
						tr.PingTimedOut +=new BKSystem.Net.TraceRoute.PingTimedOutEventHandler(OnPingTimedOut);
						tr.PingError +=new BKSystem.Net.TraceRoute.PingErrorEventHandler(OnPingError);

						// Zero or negative values, including the -1 passed by the shorter
						// overloads, fall back to three pings per hop.
						if (maxPings > 0) tr.Pings=maxPings;
						else tr.Pings=3;

						_result = TraceRouteResult.Started;
					
						System.Byte ret = 0;
						// A failure inside Run sets only the result, and _error keeps its previous
						// value.
						try  
						{ 
							ret = tr.Run(); 
						}	
						catch (System.Exception)
						{
							_result = TraceRouteResult.Error;
						}
					}
					catch (System.Exception ex)
					{
						_result = TraceRouteResult.Error;
						_error = ex;
					}
					finally
					{ 
						// Convert the arrayList into the TraceRouteHop[] array
						_hopsArray = new TraceRouteHop[_hops.Count];
						// Runs even after an exception, so hops completed before the failure are
						// still exposed.
						_hops.CopyTo(_hopsArray);
					}
					return _result;
				}
			}

			public string Encode()
			{
				StringBuilder sb = new StringBuilder();

				#region Host
				// Fields are joined with '|', so a host or address containing that character would
				// shift the tokens when decoded.
				sb.Append(_host).Append("|");
				sb.Append(_result.ToString());
				#endregion

				#region Hops
				for (int i=0; i< _hopsArray.Length; i++)
				{
					sb.Append("|");
					sb.Append(_hopsArray[i].IPAddress).Append("|");
					sb.Append(_hopsArray[i].Time);
				}
				#endregion

				return sb.ToString();
			}
			public void Decode(string enc)
			{
				string[] toks = enc.Split( new char[] { '|' } );
				// The first two tokens are the host and the result, and a trace with no hops
				// encodes to exactly those two.
				if (toks.Length < 2) throw new System.ArgumentException("Given parameter is not an ancoding for TraceRoute class", enc);


				_host = toks[0];
				_result = (TraceRouteResult) Enum.Parse(typeof(TraceRouteResult), toks[1]);

				_hops = new ArrayList();
				for (int i=2; i< toks.Length; i+=2)
				{
					_hops.Add(new TraceRouteHop(toks[i], int.Parse(toks[(i+1)])));
				}
				_hopsArray = new TraceRouteHop[_hops.Count];
				_hops.CopyTo(_hopsArray);

			}
			#endregion

		#region EventHandlers

			private void OnHopStarted(object sender, HopEventArgs e)
			{
				_pingTotTime = 0;
				_pingCount = 0;
			}
			private void OnPingCompleted(object sender, PingEventArgs e)
			{
					_pingTotTime += e.Duration;
					_pingCount++;
			}
			private void OnPingTimedOut(object sender, PingEventArgs e)
			{
			}

			private void OnPingError(object sender, PingEventArgs e)
			{
			}
			private void OnHopCompleted(object sender, HopEventArgs e)
			{
				string HopAddr;
				// An empty endpoint address is recorded as "?".
				if (e.EndPointIP.Length == 0) HopAddr = "?";
				else HopAddr = e.EndPointIP;

				
				if (_pingCount > 0)
				{
					_result = TraceRouteResult.Success;
					// For example, pings of 10 and 15 ms average to 12.5, which the cast stores as
					// 12.
					double avgMilliSecs = _pingTotTime / (double)_pingCount;
					_hops.Add(new TraceRouteHop(HopAddr, (int) avgMilliSecs));
				}
				else
				{
					_result = TraceRouteResult.TimedOut;
					// -1 marks a hop where no ping completed, because the timeout and error
					// handlers count nothing.
					_hops.Add(new TraceRouteHop(HopAddr, -1));
				}
			}
			#endregion
		}


		#endregion TraceRoute

}
