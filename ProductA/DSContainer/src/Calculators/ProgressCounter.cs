using System;
using DSContainer.Core;
using DSContainer.Core.Storage;

namespace DSContainer.Calculators
{
	/// <summary>
	/// Provide report for counter progress.
	/// </summary>
	public class ProgressCounter
	{
		public ProgressCounter()
		{
			InitCount(0);
			_progress = null;
			_container = null;
		}
		/// <summary>
		/// The step's container supplies both the row count and the target of progress reports.
		/// </summary>
		public ProgressCounter(ProgressStep step)
		{
			InitCount(step.Container.Count);
			_progress = new ProgressEventHandler(step.OnProgress);
			_container = step.Container;
		}

		public ProgressCounter(Container container)
		{
			InitCount(container.Count);
			_progress = container.ProgressHandler;
			_container = container;
		}

		/// <summary>
		/// A null handler leaves progress unset, so every report succeeds silently.
		/// </summary>
		public ProgressCounter(int totalCount, PercentCompletedDelegate handler)
		{
			InitCount(totalCount);
			_container = null;

			if (null != handler)
			{
				_progress = delegate(Container container, int percent)
					{ return handler(percent); };
			}
		}

		public void InitCount(int totalCount)
		{
			_percentCount = 0;
			_nextRowsPerPercent = 0;
			// One step per 99th of the total; with fewer than 99 rows this is 0 and every call
			// reports.
			_rowsPerPercent = totalCount / 99;
			_totalCount = totalCount;
		}

		/// <summary>
		/// Returns false only when the handler requests a stop; the row index is clamped to between
		/// 0 and the total.
		/// </summary>
		public bool ReportIncrement(int current)
		{
			if (null == _progress)
			{
				//We don't need to report progress
				return true;
			}

			if (current < 0)
			{
				current = 0;
			}

			if (current > _totalCount)
			{
				current = _totalCount;
			}

			if (current >= _nextRowsPerPercent)
			{
				if (_totalCount > 0)
				{
					// E.g. row 50 of 200 reports 25 percent; an empty total reports 100.
					_percentCount = (int)(((double)current * 100) / _totalCount);
				}
				else
				{
					_percentCount = 100;
				}

				if (!_progress(_container, _percentCount))
				{
					return false;
				}

				_nextRowsPerPercent += _rowsPerPercent;
			}
			return true;
		}

		/// <summary>
		/// Forces a final report at the total count, which gives 100 percent.
		/// </summary>
		public bool ReportEnd()
		{
			return ReportIncrement(_totalCount);
		}

		/// <summary>
		/// next milestone step on rows to report next percent of progress
		/// </summary>
		private int _nextRowsPerPercent;

		/// <summary>
		/// percent of operation made by the moment
		/// </summary>
		private int _percentCount;
		/// <summary>
		/// rows count per one percent
		/// </summary>
		private int _rowsPerPercent;
		/// <summary>
		/// total rows count
		/// </summary>
		private int _totalCount;

		private ProgressEventHandler _progress;
		private Container _container;
	}
}
