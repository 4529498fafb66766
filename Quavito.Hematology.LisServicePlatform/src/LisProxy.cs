/*
 * Base class for LIS proxies. It provides an exit-work event whose handlers are added and removed
 * without locks, a break-signal flag that is read and cleared atomically, and dispose logic that
 * runs OnClose at most once, whether reached from Dispose or the finalizer.
 */
using System;
using System.Threading;
using Quavito.Hematology.Utility;


namespace Quavito.Hematology.LisServicePlatform
{
	public class LisProxy : LisDebugableObject, ILisProxy
	{
		#region Event Defines

		public event EventHandler LisProxyExitWork
		{
			add
			{
				EventHandler prev, result, next;

				// Retries when another thread swapped the delegate between the read and
				// CompareExchange, so concurrent add calls are not lost.
				do
				{
					prev = lisProxyExitWork;
					next = (EventHandler) Delegate.Combine(prev, value);
					result = Interlocked.CompareExchange(ref lisProxyExitWork, next, prev);
				} while (result != prev);
			}

			remove
			{
				EventHandler prev, result, next;

				do
				{
					prev = lisProxyExitWork;
					next = (EventHandler) Delegate.Remove(prev, value);
					result = Interlocked.CompareExchange(ref lisProxyExitWork, next, prev);
				} while (result != prev);
			}
		}

		#endregion

		#region Properties

		public bool IsDisposed
		{
			get { return isDisposed; }
		}

		public virtual LisStreamState LisState
		{
			get { return LisStreamState.None; }
		}

		public LisErrorCode LastErrorCode { get; protected set; }

		protected object Syncobject
		{
			get { return syncobject; }
		}

		#endregion

		#region Construction

		protected LisProxy(ILisLogger srcLogger)
			: base(srcLogger)
		{
			syncobject = new object();
		}

		~LisProxy()
		{
			Dispose(false);
		}

		#endregion

		#region Methods

		#region From ILisProxy

		public void NotifyBreakSignal()
		{
			Interlocked.Exchange(ref breakingSignal, 1);
		}

		public virtual void Cancel()
		{
		}

		#endregion

		#region From IDisposable

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		#endregion

		protected bool DetectingAndResetBreakSignal()
		{
			// Reads and clears in one atomic step, so each signal is reported to only one caller.
			int exchange = Interlocked.Exchange(ref breakingSignal, 0);
			return exchange != 0;
		}

		protected virtual void OnClose()
		{
		}

		protected virtual void OnLisProxyExitWork()
		{
			try
			{
				// Copied to a local so a concurrent remove cannot null it between the check and
				// the call.
				EventHandler handler = lisProxyExitWork;

				if (handler != null)
				{
					handler(this, EventArgs.Empty);
				}
			}
			catch(Exception exception)
			{
				LisRecorder.RecordInfo(internalLogger, exception);
				
				// Handler exceptions are logged and swallowed unless judged critical, in which
				// case they are rethrown.
				if(ExceptionHelper.IsCritialException(exception))
				{
					throw;
				}
			}
		}

		private void Dispose(bool disposing)
		{
			bool needLock = false;

			try
			{
				// needLock tells the finally block whether the lock was really taken, so Exit runs
				// only after a successful Enter.
				Monitor.Enter(syncobject, ref needLock);

				if (isDisposed)
				{
					return;
				}

				isDisposed = true;
			}
			finally
			{
				if (needLock)
				{
					Monitor.Exit(syncobject);
				}
			}

			// Called outside the lock after isDisposed is set, so any later Dispose or finalizer
			// call returns early and OnClose never runs twice.
			OnClose();
		}

		#endregion

		#region Fields

		private readonly object syncobject;
		private bool isDisposed;
		private int breakingSignal;
		private EventHandler lisProxyExitWork;

		#endregion
	} // class LisProxy
} // namespace Quavito.Hematology.LisServicePlatform
