/*
 * Enumerates two module identifiers as plain enum values, numbered zero and one.
 */
namespace DG.Resources
{
    public enum Modules
    {
        MESSAGES,
        TEST
    }
}
