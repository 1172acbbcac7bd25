/*
 * Declares an empty class with only a parameterless constructor.
 */
namespace Obdatec
{
    public class AssemblyCreate
    {
        public AssemblyCreate()
        {

        }
    }
}
