using System;
using System.Diagnostics;
using System.Threading;

namespace MeldeTo.Util
{
	/// <summary>
	/// One thread of a ThreadPool: takes jobs from the pool and runs them one after another. The
	/// running job and its start time are read by the pool (under lock on the worker) to preempt it.
	/// </summary>
	internal class Worker
	{
		private ThreadPool _pool;
		private Thread _thread;
		private IJob _job;
		private DateTime _jobStarted;
		private bool _running = true;

		public Worker(ThreadPool pool, string threadName)
		{
			_pool = pool;
			_thread = new Thread(new ThreadStart(this.Run));
			_thread.Name = threadName;
			_thread.IsBackground = true;
			_thread.Start();
		}

		public bool IsAlive
		{
			get { return _thread.IsAlive; }
		}

		public IJob Job
		{
			get { return _job; }
		}

		public DateTime JobStarted
		{
			get { return _jobStarted; }
		}

		/// <summary>
		/// Ends the loop after the current job; the job itself is asked to stop, and an idle
		/// worker is woken from its wait.
		/// </summary>
		public void Stop()
		{
			_running = false;
			lock(this)
			{
				if(_job != null)
					_job.Stop();
				else
					_thread.Interrupt();
			}
		}

		/// <summary>
		/// Kills the thread, whatever it is doing.
		/// </summary>
		internal void Abort()
		{
			_running = false;
			_thread.Abort();
		}

		private void Run()
		{
			while(_running)
			{
				IJob job;
				try
				{
					job = _pool.Dequeue();
				}
				catch(Exception)
				{
					// the pool was stopped, or Stop woke this idle worker
					break;
				}
				lock(this)
				{
					_job = job;
					_jobStarted = DateTime.Now;
				}
				try
				{
					job.Execute();
				}
				catch(ThreadAbortException)
				{
					throw;
				}
				catch(Exception e)
				{
					_pool.Log(EventLogEntryType.Error, "Job failed in ThreadPool.", e);
				}
				finally
				{
					lock(this)
					{
						_job = null;
					}
				}
			}
		}
	}

	/// <summary>
	/// Run in the preemption pool: kills the thread of a worker that the pool gave up on.
	/// </summary>
	internal class AbortWorker : IJob
	{
		private Worker _worker;

		public AbortWorker(Worker worker)
		{
			_worker = worker;
		}

		public void Execute()
		{
			_worker.Abort();
		}

		public void OnThreadPreempted()
		{
		}

		public void Stop()
		{
		}
	}

	/// <summary>
	/// Run in the preemption pool: tells a job that its thread was preempted.
	/// </summary>
	internal class NotifyJob : IJob
	{
		private IJob _job;

		public NotifyJob(IJob job)
		{
			_job = job;
		}

		public void Execute()
		{
			// a worker found dead may have had no job
			if(_job != null)
				_job.OnThreadPreempted();
		}

		public void OnThreadPreempted()
		{
		}

		public void Stop()
		{
		}
	}
}
