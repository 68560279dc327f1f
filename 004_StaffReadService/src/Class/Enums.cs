/*
 * Declares two enums whose members have explicit integer values, so reordering members never
 * changes them.
 */
namespace StaffReadService.Class
{
    public enum gEnumSoftware
    {
        gSchool = 1,
        gCollege = 2,
        gPayRoll = 3
    }

    public enum ClearFlag
    {
        UserData = 5,
        FingerPrintTemplate = 2
    }
}
