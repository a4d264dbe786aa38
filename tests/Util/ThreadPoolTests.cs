/*
 * Tests MeldeTo.Util.ThreadPool with a Job that runs a delegate and sets an event when the pool
 * preempts it. Queued jobs run on workers named after the pool, a job that overstays is preempted
 * while the next job still runs, and enqueuing onto a full queue throws.
 */
using System;
using System.Collections;
using System.Threading;
using MeldeTo.Util;
using Xunit;

namespace Tests.Util
{
	public class ThreadPoolTests
	{
		// Runs an action as a job; tells when it was preempted.
		class Job : IJob
		{
			public ThreadStart Work;
			/// <summary>
			/// OnThreadPreempted sets this event, so a test can wait for the pool to cut the job
			/// short.
			/// </summary>
			public ManualResetEvent Preempted = new ManualResetEvent(false);
			public void Execute() { Work(); }
			public void OnThreadPreempted() { Preempted.Set(); }
			public void Stop() {}
		}

		[Fact]
		public void RunsQueuedJobsOnItsWorkers()
		{
			ArrayList threads = ArrayList.Synchronized(new ArrayList());
			// Six jobs go to a pool built with "t" and 2; the wait ends once all six have
			// signalled.
			CountdownEvent done = new CountdownEvent(6);
			using(MeldeTo.Util.ThreadPool pool = new MeldeTo.Util.ThreadPool("t", 2))
			{
				for(int i = 0; i < 6; i++)
				{
					Job job = new Job();
					job.Work = delegate { threads.Add(Thread.CurrentThread.Name); done.Signal(); };
					pool.Enqueue(job);
				}
				Assert.True(done.Wait(5000));
			}
			foreach(string name in threads)
				Assert.StartsWith("t ThreadPoolWorker ", name);
		}

		[Fact]
		public void PreemptsAJobThatOverstaysAndGoesOn()
		{
			bool finished = false;
			ManualResetEvent next = new ManualResetEvent(false);
			// With these arguments the pool must preempt the 20-second job within the 10-second
			// wait below.
			using(MeldeTo.Util.ThreadPool pool = new MeldeTo.Util.ThreadPool("p", 1, -1, 300))
			{
				Job slow = new Job();
				slow.Work = delegate { Thread.Sleep(20000); finished = true; };
				pool.Enqueue(slow);
				Assert.True(slow.Preempted.WaitOne(10000));
				Job quick = new Job();
				quick.Work = delegate { next.Set(); };
				pool.Enqueue(quick);
				Assert.True(next.WaitOne(5000));
			}
			// The slow job never reached the line after its sleep.
			Assert.False(finished);
		}

		[Fact]
		public void ThrowsWhenTheQueueIsFull()
		{
			ManualResetEvent release = new ManualResetEvent(false);
			ManualResetEvent started = new ManualResetEvent(false);
			using(MeldeTo.Util.ThreadPool pool = new MeldeTo.Util.ThreadPool(1, 1))
			{
				Job busy = new Job();
				// Keeps the only worker busy, so the next job has to wait in the queue.
				busy.Work = delegate { started.Set(); release.WaitOne(); };
				pool.Enqueue(busy);
				Assert.True(started.WaitOne(5000));
				Job waiting = new Job();
				waiting.Work = delegate {};
				pool.Enqueue(waiting);
				// With one job already waiting, a second enqueue throws ThreadPoolFullException.
				Assert.Throws<ThreadPoolFullException>(delegate { pool.Enqueue(waiting); });
				// Releases the busy job before the pool is disposed.
				release.Set();
			}
		}
	}
}
