/*
 * Operation outcome, where OK is 0 and FAIL is 1.
 */
namespace TimeMaster.Enums
{
    public enum Status
    {
        OK = 0,
        FAIL = 1
    }
}
