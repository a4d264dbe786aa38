using System;
using System.Collections;
using System.Threading;
using System.Diagnostics;
using System.Text;
using System.Collections.Generic;

namespace MeldeTo.Util
{
	public class ThreadPool : IDisposable
	{
		//c'tor
		public ThreadPool() : this(string.Empty, DefaultNumberOfThreads, UnlimitedJobs, (System.Diagnostics.EventLog)null) {}
		public ThreadPool(string name) : this(name, DefaultNumberOfThreads, UnlimitedJobs, (System.Diagnostics.EventLog)null) {}
		public ThreadPool(int threadCount) : this(string.Empty, threadCount, UnlimitedJobs, (System.Diagnostics.EventLog)null) {}
		public ThreadPool(string name, int threadCount) : this(name, threadCount, UnlimitedJobs, (System.Diagnostics.EventLog)null) {}
		public ThreadPool(int threadCount, int maxJobs) : this(string.Empty, threadCount, maxJobs, (System.Diagnostics.EventLog)null) {}
		public ThreadPool(string name, int threadCount, int maxJobs) : this(name, threadCount, maxJobs, (System.Diagnostics.EventLog)null) {}
		public ThreadPool(int threadCount, int maxJobs, long preemptionTime) : this(string.Empty, threadCount, maxJobs, preemptionTime, (System.Diagnostics.EventLog)null) {}
		public ThreadPool(string name, int threadCount, int maxJobs, long preemptionTime) : this(name, threadCount, maxJobs, preemptionTime, (System.Diagnostics.EventLog)null) {}
		public ThreadPool(int threadCount, int maxJobs, EventLog log) : this(string.Empty, threadCount, maxJobs, UnlimitedTime, log) {}
		public ThreadPool(string name, int threadCount, int maxJobs, EventLog log) : this(name, threadCount, maxJobs, UnlimitedTime, log) {}

		/// <summary>
		/// All threads start here. Pass UnlimitedJobs (-1) for maxJobs to have no cap. Pass a
		/// preemptionTime of 0 or less to get no preemption thread. The pool closes the EventLog it
		/// is given.
		/// </summary>
		public ThreadPool(string name, int threadCount, int maxJobs, long preemptionTime, EventLog log)
		{
			_name = name;
			if(_name == null)
				_name = string.Empty;
			_log = log;
			_running = true;

			//create threads
			_threadCount = threadCount;
			// The queue's initial capacity is at least 100: maxJobs 20 or -1 gives 100, and 500
			// gives 500.
			_maxJobs = maxJobs;

			//Jobs are threadsafe
			_jobs = new Queue(System.Math.Max(_maxJobs, 100));

			_workers = new Worker[_threadCount];
			for(int i=0; i < _threadCount; i++)
			{
				_workers[i] = new Worker(this, _name + " ThreadPoolWorker " + i);
			}

			//start check alive thread
			_checkAliveThread = new Thread(new ThreadStart(this.DoCheckAlive));
			_checkAliveThread.Name = "Threadpool check alive thread";
			_checkAliveThread.IsBackground = true;
			_checkAliveThread.Start();
	
			//start preemption thread
			_preemptionThreshold = preemptionTime;
			if(_preemptionThreshold > 0)
			{
				_preemptionThread = new Thread(new ThreadStart(this.DoPreemption));
				_preemptionThread.Name = "Threadpool preemption thread";
				_preemptionThread.IsBackground = true;
				_preemptionThread.Start();
			}
		}

		//number of queued jobs
		public int QueuedJobs
		{
			get
			{
				// _jobs is the pool-wide lock and also the monitor that idle workers wait on.
				lock(_jobs)
				{
					return _jobs.Count;
				}
			}
		}

		public string Name
		{
			get { return _name; }
		}

		//d'tor
		~ThreadPool()
		{
			DoCleanup();
		}

		public void Dispose()
		{
			DoCleanup();
			GC.SuppressFinalize(this);
		}

		//stop and cleanup
		private void DoCleanup()
		{
			try
			{
				lock(_jobs)
				{
					//this is important
					if(!_running)
					{
						return;
					}	
					// Cleared under the _jobs lock so Enqueue and Dequeue see the stop. A repeated
					// call returns at the check above.
					_running = false;

					//stop threads
					for(int i=0; i < _threadCount; i++)
					{
						_workers[i].Stop();
						_workers[i] = null;
					}
					_workers = null;

					//stop checkalivethread
					if(_checkAliveThread != null)
					{
						// The interrupt ends the thread's sleep. The catch logs nothing because
						// _running is false, and the loop then exits.
						_checkAliveThread.Interrupt();
					}

					//stop preemption thread
					if(_preemptionThread != null)
					{
						_preemptionThread.Interrupt();
					}

					//Close eventlog
					if(_log != null)
					{
						_log.Close();
					}

					//Release all queued resources
					_jobs.Clear();
					_running = false;
				}
			}
			catch(Exception)
			{
			}
			finally
			{
				// The pool counts as stopped even when a step above throws. Such errors are
				// swallowed.
				_running = false;
			}
		}

		//state
		private bool _running = false;

		//
		// Job handling
		//

		//Enqueue job 
		public void Enqueue(IJob job)
		{
			lock(_jobs)
			{
				if(!_running)
				{
					throw new InvalidOperationException("ThreadPool has already been stopped");
				}
				// Only queued jobs count toward the cap, not running ones. With maxJobs 5 and 5
				// waiting, the sixth call throws.
				if(this._maxJobs != UnlimitedJobs && _jobs.Count >= this._maxJobs)
					throw new ThreadPoolFullException(this._maxJobs);
				_jobs.Enqueue(job);
				// Pulse wakes one waiting worker for each job.
				Monitor.Pulse(_jobs);
			}
		}

		//Dequeue job
		internal IJob Dequeue()
		{
			lock(_jobs)
			{
				// This is a loop because a woken worker may find the job already taken.
				while(_running && _jobs.Count == 0)
				{
					Monitor.Wait(_jobs);
				}
				if(!_running)
				{
					// After a stop, waiting callers get this exception even if jobs were left
					// queued.
					throw new InvalidOperationException("ThreadPool has already been stopped");
				}
				return (IJob) _jobs.Dequeue();
			}
		}


		//
		// stuck thread detection and preemption
		//

		//check for dead threads
		private void DoCheckAlive()
		{
			while(_running)
			{
				try
				{
					//sleep
					System.Threading.Thread.Sleep(CheckAliveRate);

					//check for dead or preempted threads
					lock(_jobs)
					{
						for(int i=0; i < _threadCount; i++)
						{
							// The dead worker and its job are handed to the shared preemption
							// pool. The worker is replaced under the lock, so the slot count stays
							// _threadCount.
							if(!_workers[i].IsAlive)
							{
								Log(EventLogEntryType.Warning, "Found dead thread in ThreadPool.", null);

								//reference to job which this worker was executing
								IJob job = _workers[i].Job;

								//Wait until a preemption thread able to kill this
								//worker thread
								_preemptionPool.Enqueue(new AbortWorker(_workers[i]));

								//execute IJob.Abort
								_preemptionPool.Enqueue(new NotifyJob(job));							

								//Replace the worker thread with a new one
								_workers[i] = new Worker(this, _name +  " ThreadPoolWorker_" + i);
							}						
						}
					}
				}
				catch(Exception e)
				{
					if(_running) Log(EventLogEntryType.Warning, "Error while checking for alive threads", e);
				}
			}
		}
		
		//preempt long lasting threads
		private void DoPreemption()
		{
			while(_running)
			{
				try
				{
					// This shrinks to the shortest time left before any job is due. With a 60000
					// threshold and a job running 45000, it sleeps 15000.
					long sleepTime = _preemptionThreshold;

					//lock jobs while we process
					lock(_jobs)
					{
						//Enumerate threads and check if they are stuck
						for(int i=0; i < _threadCount; i++)
						{
							lock(_workers[i])
							{
								if(_workers[i].Job != null)
								{
									DateTime jobStart = _workers[i].JobStarted;
									long jobRunning = (long) System.DateTime.Now.Subtract(jobStart).TotalMilliseconds;
									if(jobRunning > _preemptionThreshold)
									{
										Log(EventLogEntryType.Warning, "Thread in ThreadPool preempted.", null);

										//reference to job which this worker was executing
										IJob job = _workers[i].Job;

										//Wait until a preemption thread is able to kill
										//this worker thread.
										_preemptionPool.Enqueue(new AbortWorker(_workers[i]));

										//execute IJob.Abort
										_preemptionPool.Enqueue(new NotifyJob(job));							
										
										//Replace the worker thread with a new one
										_workers[i] = new Worker(this, _name +  " ThreadPoolWorker_" + i);
									}
									else
									{
										//sleep till this thread is preempted
										long tillThreadPreemption = _preemptionThreshold - jobRunning;
										if(sleepTime > tillThreadPreemption)
										{
											sleepTime = tillThreadPreemption;
										}
									}
								}
							}
						}
					}
					//sleep on basis of estimated time to stuck thread.
					Thread.Sleep((int) Math.Max(0, sleepTime));
				}
				catch(Exception e)
				{
					if(_running) Log(EventLogEntryType.Warning, "Error while checking for thread preemption", e);
				}
			}
		}



		//
		// eventlog
		//

		//_log
		private EventLog _log = null;
		internal void Log(EventLogEntryType type, string message, Exception e)
		{
			try
			{
				StringBuilder builder = new StringBuilder();
				if(message != null) builder.Append(message);
				if(e != null)
				{
					// When a message is given, e.Message is not added, only a newline and the
					// stack trace.
					if(message != null) builder.Append("\n");
					else builder.Append(e.Message);
					builder.Append(e.StackTrace);
				}

				//An EventLog is not mandatory
				if(_log == null)
				{
					// With no EventLog, entries go to the local syslog, and the entry type is
					// dropped.
					SyslogClient.LocalSyslog.Log(builder.ToString());
				}
				else
				{
					//Caller is responsible of guarding for protexted exceptions
					lock(_log)
					{
						// Source is set on each call, inside the lock, so concurrent writes never
						// mix sources. It names the calling thread.
						_log.Source = this.GetType().FullName + " - " + Thread.CurrentThread.Name;
						_log.WriteEntry(builder.ToString(), type);
					}
				}
			}
			//Dont care for logging problems, caller is responsible.
			catch(Exception)
			{
			}
		}


		//
		// member variables
		//

		// queue of tasks to be completed
		private Queue _jobs;
		// number of threads in pool
		private int _threadCount;
		// max number of jobs in queue
		private int _maxJobs;
		// threads
		private Worker[] _workers;

		private string _name = string.Empty;

		private Thread _checkAliveThread;	
		
		// polling rate for stuck on dead worker threads
		static readonly int CheckAliveRate = 30000;
		/// <summary>
		/// Shared by every pool, with one thread and no queue cap. Abort and notify jobs run here,
		/// and they are themselves preempted after 30000 ms.
		/// </summary>
		static readonly ThreadPool _preemptionPool = new ThreadPool("_preemptionPool", 1, UnlimitedJobs , CheckAliveRate);

		//
		// stuck thread detection and preemption
		//

		//max runtime of a job
		private const long UnlimitedTime = -1;
		/// <summary>
		/// -1 is used as a sentinel for no limit.
		/// </summary>
		private const int UnlimitedJobs = -1;
		private const int DefaultNumberOfThreads = 10;
		private long _preemptionThreshold;

		//the thread detecting dead or preempted threads
		private Thread _preemptionThread;
	}
}
