/*
 * Declares an empty internal class with no members.
 */
namespace Obdatec {
    internal class IosBridge {

    }
}
