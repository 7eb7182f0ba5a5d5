// Stand-in for Amib.Threading's SmartThreadPool: a small working thread pool with only the members
// BrightAuthor's FileUploadService2 calls. Work items run on up to MaxWorkerThreads threads, highest
// priority first; a thread idle for IdleTimeout milliseconds ends while more than MinWorkerThreads remain.
using System;
using System.Collections.Generic;
using System.Threading;
using Amib.Threading.Internal;

namespace Amib.Threading
{
	public delegate void ThreadInitializationHandler();

	public delegate void ThreadTerminationHandler();

	public enum WorkItemPriority
	{
		Lowest,
		BelowNormal,
		Normal,
		AboveNormal,
		Highest
	}

	public class STPStartInfo
	{
		public int IdleTimeout { get; set; } = 60 * 1000;
		public int MinWorkerThreads { get; set; } = 0;
		public int MaxWorkerThreads { get; set; } = 25;
		public bool EnableLocalPerformanceCounters { get; set; }
	}

	public interface ISTPPerformanceCountersReader
	{
		long WorkItemsQueued { get; }
	}

	public class SmartThreadPool : IDisposable
	{
		[ThreadStatic]
		private static SmartThreadPool _currentPool;

		private readonly STPStartInfo _startInfo;
		private readonly object _lock = new object();
		private readonly Queue<Action>[] _queues = new Queue<Action>[5];
		private int _queued;
		private int _threads;
		private int _inUse;
		private bool _shutdown;

		public SmartThreadPool(STPStartInfo startInfo)
		{
			_startInfo = startInfo;
			for (int i = 0; i < _queues.Length; i++)
				_queues[i] = new Queue<Action>();
			PerformanceCountersReader = new LocalSTPInstancePerformanceCounters(this);
		}

		public event ThreadInitializationHandler OnThreadInitialization;
		public event ThreadTerminationHandler OnThreadTermination;

		/// <summary>
		/// Threads running a work item now.
		/// </summary>
		public int InUseThreads
		{
			get { lock (_lock) return _inUse; }
		}

		public ISTPPerformanceCountersReader PerformanceCountersReader { get; private set; }

		internal long QueuedCount
		{
			get { lock (_lock) return _queued; }
		}

		public void QueueWorkItem<T>(Action<T> action, T arg, WorkItemPriority priority)
		{
			lock (_lock)
			{
				if (_shutdown)
					throw new InvalidOperationException("SmartThreadPool has been shut down.");

				_queues[(int)priority].Enqueue(() => action(arg));
				_queued++;
				Monitor.PulseAll(_lock);

				if (_threads - _inUse < _queued && _threads < Math.Max(1, _startInfo.MaxWorkerThreads))
				{
					_threads++;
					new Thread(Work) { IsBackground = true, Name = "SmartThreadPool" }.Start();
				}
			}
		}

		/// <summary>
		/// Waits until no work item is queued or running. Like the original, it refuses to be
		/// called from one of the pool's own threads, where it would wait for itself.
		/// </summary>
		public void WaitForIdle()
		{
			if (_currentPool == this)
				throw new NotSupportedException("WaitForIdle cannot be called from a thread of its own SmartThreadPool.");

			lock (_lock)
			{
				while (_queued > 0 || _inUse > 0)
					Monitor.Wait(_lock);
			}
		}

		/// <summary>
		/// Drops the queued work items; the running ones finish.
		/// </summary>
		public void Cancel()
		{
			lock (_lock)
			{
				ClearQueues();
			}
		}

		/// <summary>
		/// Drops the queued work items, lets the threads end after their current item and waits up to
		/// millisecondsTimeout for them. Running items are never aborted, whatever forceAbort says.
		/// </summary>
		public void Shutdown(bool forceAbort, int millisecondsTimeout)
		{
			lock (_lock)
			{
				_shutdown = true;
				ClearQueues();

				DateTime deadline = DateTime.UtcNow.AddMilliseconds(millisecondsTimeout);
				while (_threads > 0 && _currentPool != this)
				{
					int left = (int)(deadline - DateTime.UtcNow).TotalMilliseconds;
					if (left <= 0 || !Monitor.Wait(_lock, left))
						break;
				}
			}
		}

		public void Dispose()
		{
			Shutdown(false, 0);
		}

		private void ClearQueues()
		{
			foreach (Queue<Action> queue in _queues)
				queue.Clear();
			_queued = 0;
			Monitor.PulseAll(_lock);
		}

		private void Work()
		{
			_currentPool = this;
			OnThreadInitialization?.Invoke();
			try
			{
				while (true)
				{
					Action item = null;
					lock (_lock)
					{
						while (_queued == 0 && !_shutdown)
						{
							if (!Monitor.Wait(_lock, Math.Max(1, _startInfo.IdleTimeout)) && _queued == 0 && _threads > _startInfo.MinWorkerThreads)
								break;
						}

						if (_queued == 0 || _shutdown)
						{
							_threads--;
							Monitor.PulseAll(_lock);
							return;
						}

						for (int p = _queues.Length - 1; item == null; p--)
						{
							if (_queues[p].Count > 0)
								item = _queues[p].Dequeue();
						}
						_queued--;
						_inUse++;
					}

					try
					{
						item();
					}
					catch (Exception)
					{
						// As in the original, a work item's exception stays with that item.
					}
					finally
					{
						lock (_lock)
						{
							_inUse--;
							Monitor.PulseAll(_lock);
						}
					}
				}
			}
			finally
			{
				OnThreadTermination?.Invoke();
			}
		}
	}
}

namespace Amib.Threading.Internal
{
	/// <summary>
	/// The pool's counters, read as they stand.
	/// </summary>
	public sealed class LocalSTPInstancePerformanceCounters : ISTPPerformanceCountersReader
	{
		private readonly SmartThreadPool _pool;

		internal LocalSTPInstancePerformanceCounters(SmartThreadPool pool)
		{
			_pool = pool;
		}

		public long WorkItemsQueued
		{
			get { return _pool.QueuedCount; }
		}
	}
}
