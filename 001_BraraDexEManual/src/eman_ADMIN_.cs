/*
 * Declares sealed class eman_ADMIN_; its public method, constructor and finalizer all run no code.
 */
namespace BraraDex.E_Manual
{
    sealed class eman_ADMIN_
    {
        // E-Manual | ADMINISTRATION

        public void NewMethod()
        {

        }

        #region Main

        public eman_ADMIN_()
        {
        }

        #endregion

        ~eman_ADMIN_()
        {
        }

    }
}
