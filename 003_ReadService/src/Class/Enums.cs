/*
 * Named integer option sets: software kinds and clear flags with fixed values.
 */
namespace ReadService.Class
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
