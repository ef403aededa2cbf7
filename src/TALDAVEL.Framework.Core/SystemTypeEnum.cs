/*
 * Each member except Default holds its own bit, so values combine bitwise; Default is zero.
 */
namespace Elrozo
{
    public enum SystemTypeEnum
    {
        NDBGJK = 1 << 0,

        RCBGJK = 1 << 1,

        WYZS = 1 << 2,

        TBBG = 1 << 3,

        BGFWCG = 1 << 4,

        DTBJK = 1 << 5,

        YCLJK = 1 << 6,

        SJJC = 1 << 7,

        Default = 0
    }
}
