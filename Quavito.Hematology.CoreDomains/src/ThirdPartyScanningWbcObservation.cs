/*
 * Holds the WBC observation's list of cell categories for a third-party scanning test. Each access
 * is guarded by the SyncObj lock inherited from the observation base class. Internal code reads
 * and replaces the stored list directly, while public callers get a fresh interface-typed copy.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.CoreDomains;

internal class ThirdPartyScanningWbcObservation : ThirdPartyScanningObservationBase, IThirdPartyScanningWbcObservation, IThirdPartyScanningObservationBase, IEntityObject<string>
{
	private List<ThirdPartyScanningCellCategory> categories = new List<ThirdPartyScanningCellCategory>();

	/// <summary>
	/// Returns and replaces the stored list itself, so edits made through the returned list happen
	/// outside the lock.
	/// </summary>
	internal List<ThirdPartyScanningCellCategory> CategoriesIntenral
	{
		get
		{
			bool lockTaken = false;
			List<ThirdPartyScanningCellCategory> result;
			try
			{
				Monitor.Enter(SyncObj, ref lockTaken);
				result = categories;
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
				categories = value;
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

	public List<IThirdPartyScanningCellCategory> Categories
	{
		get
		{
			bool lockTaken = false;
			List<IThirdPartyScanningCellCategory> result;
			try
			{
				Monitor.Enter(SyncObj, ref lockTaken);
				// Creates a new list on every call; the category objects inside it are shared with
				// the stored list.
				result = (from c in categories
					select c).Cast<IThirdPartyScanningCellCategory>().ToList();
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

	/// <summary>
	/// Passes the owning test and identifier straight to the base class; no list is supplied here,
	/// so categories starts empty.
	/// </summary>
	internal ThirdPartyScanningWbcObservation(ThirdPartyScanningTest srcOwner, string srcIdentifier)
		: base(srcOwner, srcIdentifier)
	{
	}
}
