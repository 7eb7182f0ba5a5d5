/*
 * Undo record for deleting zones: keeps its own list of the zones and passes it to the callback on
 * undo.
 */
using System.Collections.Generic;

namespace BrightAuthor
{
    class UndoDeleteZones : UndoableCommand
    {
        public delegate void ExecuteUndoDeleteZones(List<Zone> zonesToDelete);
        private ExecuteUndoDeleteZones _executeUndoDeleteZones = null;
        private List<Zone> _zonesToDelete = new List<Zone>();

        public UndoDeleteZones(ExecuteUndoDeleteZones executeUndoDeleteZones, List<Zone> zonesToDelete)
        {
            _executeUndoDeleteZones = executeUndoDeleteZones;
            // Copied into a new list so a caller that later clears or reuses its list does not
            // empty this record; the Zone objects themselves are shared.
            foreach (Zone zone in zonesToDelete)
            {
                _zonesToDelete.Add(zone);
            }
        }

        public override void UndoCommand()
        {
            _executeUndoDeleteZones(_zonesToDelete);
        }
    }
}
