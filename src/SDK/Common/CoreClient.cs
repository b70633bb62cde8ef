/*
 * Declares an internal interface with a single init method.
 */
namespace SDK.Common
{
    interface CoreClient
    {
        void init();
    }
}
