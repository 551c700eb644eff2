/*
 * Static extension helpers used across the library. They sum download sizes, unpack a one-entry
 * zip held in memory, match comma-separated cell tags, and read and parse XML child elements with
 * the invariant culture. They also combine tasks so that the first fault or cancellation decides
 * the outcome, and split a sequence into runs of neighbouring items. The XML readers build on each
 * other: ChildBoolValue calls the generic ChildValue, which in turn calls the string ChildValue.
 */
using Zalvedor.Nautical.Ucsx.Client;
using Zalvedor.Nautical.Ucsx.Download;
using Zalvedor.Nautical.Ucsx.Model;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace Zalvedor.Nautical.Ucsx
{
    public static class Extensions
    {
        public static void DebugLog(string format, params object[] args)
        {
        }

        public static long TotalBytesSize(this IEnumerable<DownloadItem> downloads)
        {
            // An empty sequence sums to zero, so a download list with no items reports zero total
            // bytes.
            return downloads.Sum(d => d.BytesSize);
        }
        public static byte[] UnzipSingleFile(this byte[] zipFile)
        {
            using (var ms = new MemoryStream(zipFile))
            {
                using (var za = new ZipArchive(ms))
                {
                    using (var msInner = new MemoryStream())
                    {
                        // Single() throws if the archive holds no entry or more than one entry;
                        // the one entry is copied whole into memory before the bytes are returned.
                        using (var strm = za.Entries.Single().Open())
                        {
                            strm.CopyTo(msInner);
                        }
                        return msInner.ToArray();
                    }
                }
            }
        }

        public static bool HasTag(this ICell cell, string tag)
        {
            if (string.IsNullOrEmpty(cell.Tags))
            {
                return false;
            }
            // Matching is exact and case-sensitive for each token, and spaces are kept: for Tags
            // "A, B" the tokens are "A" and " B", so HasTag("B") is false while HasTag("A") is
            // true. Empty tokens from ",," are dropped.
            return cell.Tags.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Any(tag.Equals);
        }
        public static string ChildValue(this XElement xe, string name)
        {
            var child = xe.Element(name);
            if (child == null)
            {
                return null;
            }
            return child.Value;
        }

        public static T? MaybeChildValue<T>(this XElement xe, string name, Func<string, System.Globalization.CultureInfo, T> parser)
            where T : struct
        {
            var str = xe.ChildValue(name);
            // A missing element, empty text, or a FormatException from the parser all give null;
            // any other exception thrown by the parser propagates to the caller.
            if (string.IsNullOrEmpty(str))
            {
                return null;
            }
            try
            {
                return parser.Invoke(str, System.Globalization.CultureInfo.InvariantCulture);
            }
            catch (FormatException)
            {
                return null;
            }
        }

        public static bool ChildBoolValue(this XElement xe, string name)
        {
            // A missing, empty or unparsable child gives false, the default for bool.
            return xe.ChildValue(name, (s, ci) => bool.Parse(s));
        }
        public static T ChildValue<T>(this XElement xe, string name, Func<string, System.Globalization.CultureInfo, T> parser)
        {
            try
            {
                var str = xe.ChildValue(name);
                if (string.IsNullOrEmpty(str))
                {
                    // Absent or unparsable values return default(T), so they cannot be told apart
                    // from a real zero or false in the XML.
                    return default(T);
                }
                return parser.Invoke(str, System.Globalization.CultureInfo.InvariantCulture);
            }
            catch (FormatException) { return default(T); }
        }

		public static Task WhenAllOrFail(this IEnumerable<Task> tasks)
		{
			var allTasks = tasks.ToList();
			// With no tasks, no continuation would ever run and the returned task would never
			// complete, hence the throw.
			if (allTasks.Count == 0)
			{
				throw new ArgumentException("No tasks");
			}
			var tcs = new TaskCompletionSource<object>();
			int tasksCompleted = 0;
            var completedAction = new Action<Task>(t =>
            {
                // The first fault or cancellation completes the combined task, and TrySet ignores
                // any later ones. Only successes increment the counter, so the result is set just
                // when every task has succeeded.
                if (t.IsFaulted)
                {
                    tcs.TrySetException(t.Exception);
                }
                else if (t.IsCanceled)
                {
                    tcs.TrySetCanceled();
                }
                else if (Interlocked.Increment(ref tasksCompleted) == allTasks.Count)
                {
                    tcs.SetResult(null);
                }
            });
            allTasks.ForEach(t => t.ContinueWith(completedAction));
			return tcs.Task;
		}

        public static IEnumerable<IList<T>> ConsecutiveGroups<T>(this IEnumerable<T> things, Func<T, T, bool> areSequential)
		{
			var currentGroup = new List<T>();
			foreach (var thing in things)
			{
				// Each item is compared with the last item of the current run: for 1,2,3,5,6 with
				// (a, b) => b == a + 1 the runs are [1,2,3] and [5,6]. Empty input yields no runs.
				if (!currentGroup.Any())
				{
					currentGroup.Add(thing);
				}
				else if (areSequential.Invoke(currentGroup.Last(), thing))
				{
					currentGroup.Add(thing);
				}
				else
				{
					yield return currentGroup;
					currentGroup = new List<T> { thing };
				}
			}
			if (currentGroup.Any())
			{
				yield return currentGroup;
			}
		}

    }
}
