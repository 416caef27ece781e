/*
 * Declares an H.264 job type with no members of its own.
 */
namespace TransCodeBase
{
    class TransCoderH264 :TransCoderAbstract
    {

    }
}
