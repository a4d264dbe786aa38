/*
 * Exception whose message reports the maxJobs limit of waiting jobs.
 */
using System;

namespace MeldeTo.Util
{
	public class ThreadPoolFullException : Exception
	{
		public ThreadPoolFullException(int maxJobs)
			: base("ThreadPool is full: " + maxJobs + " jobs are already waiting")
		{
		}
	}
}
