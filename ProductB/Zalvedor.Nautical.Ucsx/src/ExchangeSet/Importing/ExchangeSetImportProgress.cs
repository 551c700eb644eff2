/*
 * Holds an import's phase and counts for a progress monitor; CanShowProgress is true only in
 * CopyingFiles, the only phase reported with a total.
 */
namespace Zalvedor.Nautical.Ucsx.ExchangeSet.Importing
{
	public class ExchangeSetImportProgress
	{
		public enum BuildState
		{
			DiscoveringFiles,
			CopyingFiles,
			Cancelled,
			Complete
		}

		public bool CanShowProgress
		{
			get { return State == BuildState.CopyingFiles; }
		}

		public BuildState State { get; internal set; }
		public int NumberDone { get; internal set; }
		public int TotalToDo { get; internal set; }
	}
}
