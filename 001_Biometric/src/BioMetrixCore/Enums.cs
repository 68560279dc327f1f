/*
 * Declares two enumerations with fixed integer values: which stored data to clear, and a software
 * type.
 */
using System.Data.OleDb;
using System.Runtime.CompilerServices;

namespace BioMetrixCore
{
    public enum ClearFlag
    {
        UserData = 5,
        FingerPrintTemplate = 2
    }

    public enum gEnumSoftware
    {
        gSchool = 1,
        gCollege = 2,
        gPayRoll = 3
    }
}
