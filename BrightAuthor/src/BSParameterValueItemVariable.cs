/*
 * Shared base type that lets counter and user variable items be handled together.
 */
namespace BrightAuthor
{
    public class BSParameterValueItemVariable : BSParameterValueItem
    {
    }
}
