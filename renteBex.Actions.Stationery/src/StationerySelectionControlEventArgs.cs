using System;

namespace renteBex.Actions.Stationery
{
	/// <summary>
	/// The file dropped on the stationery selection control (StationerySelectionControl.FileDrop).
	/// </summary>
	public class StationerySelectionControlEventArgs : EventArgs
	{
		public StationerySelectionControlEventArgs(string filePath)
		{
			FilePath = filePath;
		}

		public string FilePath { get; private set; }
	}
}
