/*
 * Declares sealed class eman_ENVIRON_; its public method, constructor and finalizer all have empty
 * bodies.
 */
namespace BraraDex.E_Manual
{
    sealed class eman_ENVIRON_
    {
        // eman(ENVIRON).

        public void NewMethod()
        {
        }

        #region Main

        public eman_ENVIRON_()
        {
        }

        #endregion

        ~eman_ENVIRON_()
        {
        }
    }
}
