/*
 * Declares an empty MessageBox class in the System.Windows namespace of this assembly.
 */
namespace System.Windows
{
    class MessageBox
    {
    }
}
