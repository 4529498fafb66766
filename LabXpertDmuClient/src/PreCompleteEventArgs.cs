/*
 * Carries a pending choice, plus a start and end for a date range, to PreCompleteChoose
 * subscribers. A subscriber may cancel the choice, and for the Current choice its Tips text is
 * shown to the user.
 */
using System;
using System.ComponentModel;

namespace LabXpertDmuClient
{
	public class PreCompleteEventArgs : CancelEventArgs
	{
		private SelectResult select;

		private DateTime start;

		private DateTime end;

		private string tips = string.Empty;

		public string Tips
		{
			get
			{
				return tips;
			}
			set
			{
				tips = value;
			}
		}

		public SelectResult Select
		{
			get
			{
				return select;
			}
		}

		public DateTime Start
		{
			get
			{
				return start;
			}
			set
			{
				start = value;
			}
		}

		public DateTime End
		{
			get
			{
				return end;
			}
			set
			{
				end = value;
			}
		}

		public PreCompleteEventArgs(SelectResult srcSelect)
			: base(false)
		{
			select = srcSelect;
		}
	}
}
