/*
 * Base for undo records; both methods do nothing by default, and the subclasses override only
 * UndoCommand.
 */
namespace BrightAuthor
{
    public class UndoableCommand
    {
        public UndoableCommand()
        {
        }

        public virtual void ExecuteCommand()
        {
        }

        public virtual void UndoCommand()
        {
        }
    }
}
