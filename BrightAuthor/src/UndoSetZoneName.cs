/*
 * Undo record for renaming a zone: captures the zone's current name at construction, so it must be
 * created before the rename, and on undo passes the zone and that old name to the callback.
 */
namespace BrightAuthor
{
    class UndoSetZoneName : UndoableCommand
    {
        private DisplayedZone _zone;
        private string _zoneName;

        public delegate void ExecuteUndoSetZoneName(DisplayedZone zone, string zoneName);
        private ExecuteUndoSetZoneName _executeUndoSetZoneName = null;

        public UndoSetZoneName(ExecuteUndoSetZoneName executeUndoSetZoneName, DisplayedZone zone)
        {
            _executeUndoSetZoneName = executeUndoSetZoneName;
            _zone = zone;
            // Read now, before the rename, because a later read would return the new name.
            _zoneName = zone.Name;
        }

        public override void UndoCommand()
        {
            _executeUndoSetZoneName(_zone, _zoneName);
        }
    }
}
