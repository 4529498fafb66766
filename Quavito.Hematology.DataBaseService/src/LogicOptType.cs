/*
 * Logical operator choices: none, Or, And, and Not.
 */
namespace Quavito.Hematology.DataBaseService
{
    public enum LogicOptType
    {
        None,
        Or,
        And,
        Not,
    }
}
