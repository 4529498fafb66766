/*
 * Represents one LIS test entry that belongs to a sample and holds a test identifier string and a
 * Parameters set. Every property read or write locks the owning sample's SyncObj, so access here
 * is serialized with any other object that shares that sample's lock. Parameters are cloned both
 * when stored and when read, so callers never hold the stored instance.
 */
using Quavito.Hematology.CommonTypes;
using System;
using System.Globalization;
using System.Threading;

namespace Quavito.Hematology.CoreDomains;

internal class LisTest : EntityObject<string>, ILisTest, IEntityObject<string>
{
	private Parameters parameters = new Parameters();

	private ISample owner;

	private string lisTestId = string.Empty;

	/// <summary>
	/// Uses the owner's lock object instead of keeping its own. The owner is set once in the
	/// constructor and is non-null from then on.
	/// </summary>
	private object SyncObj => owner.SyncObj;

	public ISample Owner
	{
		get
		{
			bool lockTaken = false;
			ISample result;
			try
			{
				Monitor.Enter(SyncObj, ref lockTaken);
				result = owner;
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

	public string LisTestId
	{
		get
		{
			bool lockTaken = false;
			string result;
			try
			{
				Monitor.Enter(SyncObj, ref lockTaken);
				result = lisTestId;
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
				lisTestId = value;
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

	public Parameters Parameters
	{
		get
		{
			bool lockTaken = false;
			Parameters result;
			try
			{
				Monitor.Enter(SyncObj, ref lockTaken);
				// Returns a clone, so changes the caller makes are not seen here until the copy is
				// assigned back through the setter.
				result = (Parameters)parameters.Clone();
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
            if (null == value)
            {
                throw new ArgumentNullException("value");
            }
			bool lockTaken = false;
			try
			{
				Monitor.Enter(SyncObj, ref lockTaken);
				// The incoming value is cloned too, so the caller can keep editing its own
				// instance without affecting the stored parameters.
				parameters = (Parameters)value.Clone();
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

	public LisTest(ISample srcOwner, string id)
		: base(id)
	{
		// By the time these checks run, base(id) has already executed. A null or empty id still
		// ends in ArgumentNullException here.
		if (srcOwner == null)
		{
			throw new ArgumentNullException("srcOwner");
		}
		if (string.IsNullOrEmpty(id))
		{
			throw new ArgumentNullException("id");
		}
		owner = srcOwner;
	}

	public override string ToString()
	{
		return string.Format(CultureInfo.CurrentCulture, "LisTest(Identifier={0},owner= {1},lisTestId is{2})", base.Identifier, owner, lisTestId);
	}
}
