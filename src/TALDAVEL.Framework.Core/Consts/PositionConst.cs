/*
 * Lowercase keywords for placing an item after, before, or in addition to another.
 */
namespace TALDAVEL.Framework.Core.Consts
{
    public class PositionConst
    {
        public const string After = "after";
        public const string Before = "before";
        public const string Addition = "addition";
    }
}
