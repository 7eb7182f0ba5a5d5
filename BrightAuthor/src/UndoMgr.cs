/*
 * Keeps a last-in, first-out list of copies of the current sign so edits can be rolled back:
 * SnapshotForUndo pushes a copy, UndoLastCommand pops the newest and passes it to the main window
 * to rebuild from.
 */
using System.Collections.Generic;

namespace BrightAuthor
{
	public static class UndoMgr
	{
        private const int _maxStackSize = 6;
		private static List<Sign> _mementoSigns = new List<Sign>();

		public static void SnapshotForUndo()
		{
			// When there is no current sign nothing is recorded.
			if (Sign.CurrentSign != null)
			{
				Sign mementoSign = Sign.CurrentSign.Copy();
				_mementoSigns.Add(mementoSign);
			}
		}

		public static void UndoLastCommand()
		{
			if (_mementoSigns.Count > 0)
			{
				Sign mementoSign = _mementoSigns[_mementoSigns.Count - 1];
				_mementoSigns.RemoveAt(_mementoSigns.Count - 1);

				if (mementoSign != null)
				{
					Window1.GetInstance().RebuildForUndo(mementoSign);
				}
			}
		}

		public static bool CanUndo()
		{
			return _mementoSigns.Count > 0;
		}

		public static void ClearUndoList()
		{
			_mementoSigns.Clear();
		}
	}
}
