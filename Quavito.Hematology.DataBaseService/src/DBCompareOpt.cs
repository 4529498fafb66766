/*
 * Comparison operators, from equality through ordering to Like pattern matching.
 */
namespace Quavito.Hematology.DataBaseService
{
    public enum DBCompareOpt
    {
        Equal,
        NotEqual,
        BiggerThan,
        BiggerOrEqual,
        LessThan,
        LessOrEqual,
        Like
    }
}
