/*
 * Holds the state of a third-party scanning test: the signing operator and time, a result comment,
 * an extra mode number, four observation objects (WBC, RBC, PLT, other) and a list of scanning
 * frames. Every read and write is wrapped in Monitor.Enter/Exit on the inherited SyncObj, so this
 * state is serialized with anything else using that lock. Internal members expose the concrete
 * observation and frame types to code in this assembly that builds the test. Public members return
 * the same observations typed as interfaces, and return frame lists as new lists.
 */
using Quavito.Hematology.CommonTypes;
using System;
using System.Linq;
using System.Threading;
using System.Collections.Generic;

namespace Quavito.Hematology.CoreDomains;

internal class ThirdPartyScanningTest : Test, IThirdPartyScanningTest, ITest, IEntityObject<string>, ICriticalCheckRuleProcessAdapter, IReexamRuleProcessAdapter, IRuleProcessDataAccessor
{
	/// <summary>
	/// Stored by reference. The FramesInternal setter replaces it with whatever list the caller
	/// passes, including null.
	/// </summary>
	private List<ThirdPartyScanningFrame> frames = new List<ThirdPartyScanningFrame>();

	private string signOperator = string.Empty;

	/// <summary>
	/// Null until SignTime is assigned.
	/// </summary>
	private DateTime? signTime;

	private string resultComment = string.Empty;

	private ThirdPartyScanningWbcObservation thirdPartyScanningWbcObservation;

	private ThirdPartyScanningRbcObservation thirdPartyScanningRbcObservation;

	private ThirdPartyScanningPltObservation thirdPartyScanningPltObservation;

	private ThirdPartyScanningOtherObservation thirdPartyScanningOtherObservation;

	private int scanningModeExtraNumber;

	public string SignOperator
	{
		get
		{
			// The lockTaken flag makes the finally block call Exit only if Enter actually acquired
			// the lock, even when Enter itself is interrupted by an exception.
			bool lockTaken = false;
			string result;
			try
			{
				Monitor.Enter(SyncObj, ref lockTaken);
				result = signOperator;
			}
			finally
			{
				if (lockTaken)
				{
					Monitor.Exit(SyncObj);
				}
			}
			return result;
		}
		internal set
		{
			bool lockTaken = false;
			try
			{
				Monitor.Enter(SyncObj, ref lockTaken);
				signOperator = value;
			}
			finally
			{
				if (lockTaken)
				{
					Monitor.Exit(SyncObj);
				}
			}
		}
	}

	public DateTime? SignTime
	{
		get
		{
			bool lockTaken = false;
			DateTime? result;
			try
			{
				Monitor.Enter(SyncObj, ref lockTaken);
				result = signTime;
			}
			finally
			{
				if (lockTaken)
				{
					Monitor.Exit(SyncObj);
				}
			}
			return result;
		}
		internal set
		{
			bool lockTaken = false;
			try
			{
				Monitor.Enter(SyncObj, ref lockTaken);
				signTime = value;
			}
			finally
			{
				if (lockTaken)
				{
					Monitor.Exit(SyncObj);
				}
			}
		}
	}

	public string ResultComment
	{
		get
		{
			bool lockTaken = false;
			string result;
			try
			{
				Monitor.Enter(SyncObj, ref lockTaken);
				result = resultComment;
			}
			finally
			{
				if (lockTaken)
				{
					Monitor.Exit(SyncObj);
				}
			}
			return result;
		}
		internal set
		{
			bool lockTaken = false;
			try
			{
				Monitor.Enter(SyncObj, ref lockTaken);
				resultComment = value;
			}
			finally
			{
				if (lockTaken)
				{
					Monitor.Exit(SyncObj);
				}
			}
		}
	}

    public int ScanningModeExtraNumber
    {
        get
        {
            bool lockTaken = false;
            int result;
            try
            {
                Monitor.Enter(SyncObj, ref lockTaken);
                result = scanningModeExtraNumber;
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(SyncObj);
                }
            }
            return result;
        }
        internal set
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter(SyncObj, ref lockTaken);
                scanningModeExtraNumber = value;
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(SyncObj);
                }
            }
        }
    }

	/// <summary>
	/// Gives assembly-internal code the concrete WBC observation to fill in. The setter can replace
	/// it, including with null.
	/// </summary>
	internal ThirdPartyScanningWbcObservation ThirdPartyScanningWbcObservationInternal
	{
		get
		{
			bool lockTaken = false;
			ThirdPartyScanningWbcObservation result;
			try
			{
				Monitor.Enter(SyncObj, ref lockTaken);
				result = thirdPartyScanningWbcObservation;
			}
			finally
			{
				if (lockTaken)
				{
					Monitor.Exit(SyncObj);
				}
			}
			return result;
		}
		set
		{
			bool lockTaken = false;
			try
			{
				Monitor.Enter(SyncObj, ref lockTaken);
				thirdPartyScanningWbcObservation = value;
			}
			finally
			{
				if (lockTaken)
				{
					Monitor.Exit(SyncObj);
				}
			}
		}
	}

	internal ThirdPartyScanningRbcObservation ThirdPartyScanningRbcObservationInternal
	{
		get
		{
			bool lockTaken = false;
			ThirdPartyScanningRbcObservation result;
			try
			{
				Monitor.Enter(SyncObj, ref lockTaken);
				result = thirdPartyScanningRbcObservation;
			}
			finally
			{
				if (lockTaken)
				{
					Monitor.Exit(SyncObj);
				}
			}
			return result;
		}
		set
		{
			bool lockTaken = false;
			try
			{
				Monitor.Enter(SyncObj, ref lockTaken);
				thirdPartyScanningRbcObservation = value;
			}
			finally
			{
				if (lockTaken)
				{
					Monitor.Exit(SyncObj);
				}
			}
		}
	}

	internal ThirdPartyScanningPltObservation ThirdPartyScanningPltObservationInternal
	{
		get
		{
			bool lockTaken = false;
			ThirdPartyScanningPltObservation result;
			try
			{
				Monitor.Enter(SyncObj, ref lockTaken);
				result = thirdPartyScanningPltObservation;
			}
			finally
			{
				if (lockTaken)
				{
					Monitor.Exit(SyncObj);
				}
			}
			return result;
		}
		set
		{
			bool lockTaken = false;
			try
			{
				Monitor.Enter(SyncObj, ref lockTaken);
				thirdPartyScanningPltObservation = value;
			}
			finally
			{
				if (lockTaken)
				{
					Monitor.Exit(SyncObj);
				}
			}
		}
	}

	internal ThirdPartyScanningOtherObservation ThirdPartyScanningOtherObservationInternal
	{
		get
		{
			bool lockTaken = false;
			ThirdPartyScanningOtherObservation result;
			try
			{
				Monitor.Enter(SyncObj, ref lockTaken);
				result = thirdPartyScanningOtherObservation;
			}
			finally
			{
				if (lockTaken)
				{
					Monitor.Exit(SyncObj);
				}
			}
			return result;
		}
		set
		{
			bool lockTaken = false;
			try
			{
				Monitor.Enter(SyncObj, ref lockTaken);
				thirdPartyScanningOtherObservation = value;
			}
			finally
			{
				if (lockTaken)
				{
					Monitor.Exit(SyncObj);
				}
			}
		}
	}

	/// <summary>
	/// Returns the same object as ThirdPartyScanningWbcObservationInternal, typed as its interface
	/// rather than copied. It is null until the internal setter assigns one.
	/// </summary>
	public IThirdPartyScanningWbcObservation ThirdPartyScanningWbcObservation
	{
		get
		{
			bool lockTaken = false;
			IThirdPartyScanningWbcObservation result;
			try
			{
				Monitor.Enter(SyncObj, ref lockTaken);
				result = thirdPartyScanningWbcObservation;
			}
			finally
			{
				if (lockTaken)
				{
					Monitor.Exit(SyncObj);
				}
			}
			return result;
		}
	}

	public IThirdPartyScanningRbcObservation ThirdPartyScanningRbcObservation
	{
		get
		{
			bool lockTaken = false;
			IThirdPartyScanningRbcObservation result;
			try
			{
				Monitor.Enter(SyncObj, ref lockTaken);
				result = thirdPartyScanningRbcObservation;
			}
			finally
			{
				if (lockTaken)
				{
					Monitor.Exit(SyncObj);
				}
			}
			return result;
		}
	}

	public IThirdPartyScanningPltObservation ThirdPartyScanningPltObservation
	{
		get
		{
			bool lockTaken = false;
			IThirdPartyScanningPltObservation result;
			try
			{
				Monitor.Enter(SyncObj, ref lockTaken);
				result = thirdPartyScanningPltObservation;
			}
			finally
			{
				if (lockTaken)
				{
					Monitor.Exit(SyncObj);
				}
			}
			return result;
		}
	}

	public IThirdPartyScanningOtherObservation ThirdPartyScanningOtherObservation
	{
		get
		{
			bool lockTaken = false;
			IThirdPartyScanningOtherObservation result;
			try
			{
				Monitor.Enter(SyncObj, ref lockTaken);
				result = thirdPartyScanningOtherObservation;
			}
			finally
			{
				if (lockTaken)
				{
					Monitor.Exit(SyncObj);
				}
			}
			return result;
		}
	}

	public List<IThirdPartyScanningFrame> ThirdPartyScanningWbcFrames
	{
		get
		{
			bool lockTaken = false;
			List<IThirdPartyScanningFrame> result;
			try
			{
				Monitor.Enter(SyncObj, ref lockTaken);
				// Builds a new list on each call, so adding or removing items in the result does
				// not change frames, although the frame objects themselves are shared. Yields null
				// when frames has been set to null.
				result = ((frames != null) ? (from f in frames.Cast<IThirdPartyScanningFrame>()
					select f).ToList() : null);
			}
			finally
			{
				if (lockTaken)
				{
					Monitor.Exit(SyncObj);
				}
			}
			return result;
		}
	}

	internal List<ThirdPartyScanningFrame> FramesInternal
	{
		get
		{
			bool lockTaken = false;
			List<ThirdPartyScanningFrame> result;
			try
			{
				Monitor.Enter(SyncObj, ref lockTaken);
				// Shallow copy: list membership belongs to the caller, but the frame instances are
				// the stored ones.
				result = frames.ToList();
			}
			finally
			{
				if (lockTaken)
				{
					Monitor.Exit(SyncObj);
				}
			}
			return result;
		}
		set
		{
			bool lockTaken = false;
			try
			{
				Monitor.Enter(SyncObj, ref lockTaken);
				// Keeps the caller's list itself, not a copy. Later changes the caller makes to
				// that list show up in frames without passing through this lock.
				frames = value;
			}
			finally
			{
				if (lockTaken)
				{
					Monitor.Exit(SyncObj);
				}
			}
		}
	}

	internal ThirdPartyScanningTest(ISample srcOwner, string id)
		: base(srcOwner, id)
	{
	}

	/// <summary>
	/// Looks up frames by identifier in the order given by ids and casts each match to T. An id
	/// with no matching frame produces null, which the where clause drops. A repeated id returns
	/// the same frame twice. Example: with frames a and b and ids [a, x, a], the result is [a, a].
	/// A T the frames cannot be cast to raises InvalidCastException, and a null ids list raises
	/// ArgumentNullException from Select.
	/// </summary>
	internal List<T> GetFrames<T>(List<string> ids)
	{
		bool lockTaken = false;
		List<T> result;
		try
		{
			Monitor.Enter(SyncObj, ref lockTaken);
			// FirstOrDefault scans frames once per id, so the work grows with the number of ids
			// times the number of frames. When two frames share an Identifier, only the first is
			// ever returned.
			result = (from f in (from id in ids
					select frames.FirstOrDefault((ThirdPartyScanningFrame f) => f.Identifier == id)).Cast<T>()
				where f != null
				select f).ToList();
		}
		finally
		{
			if (lockTaken)
			{
				Monitor.Exit(SyncObj);
			}
		}
		return result;
	}
}
