/*
 * Names the three kinds of diff segment: deleted, inserted or unchanged text.
 */
namespace Plgn_DiffMatchPatch_Object.Work
{
    public enum Operation
    {
        DELETE,
        INSERT,
        EQUAL
    }
}
