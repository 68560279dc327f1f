/*
 * Declares DeviceManipulator, a public class with no members.
 */
namespace BioMetrixCore
{
    public class DeviceManipulator
    {
    }
}
