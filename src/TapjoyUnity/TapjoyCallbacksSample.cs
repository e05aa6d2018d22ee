/*
 * Supplies the optional user id callback to the Tapjoy runtime, always returning an empty string.
 */
namespace TapjoyUnity
{
    /**
     * Sample implementation of the TapjoyRuntimeCallbacks class offering the implementation of optional interface methods
     */
    public class TapjoyCallbacksSample : TapjoyRuntimeCallbacks
    {
        /**
         * Sample implementation that gives Tapjoy the user id
         * @return Default empty string
         */
        public override string GetFyberUserId()
        {
            return string.Empty;
        }
    }
}
