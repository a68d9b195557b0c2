/*
 * Declares sealed class eman_PROJECTKBASE_; its public method, constructor and finalizer all do
 * nothing.
 */
namespace BraraDex.E_Manual
{
    sealed class eman_PROJECTKBASE_
    {

        public void NewMethod()
        {
        }

        #region Main

        public eman_PROJECTKBASE_()
        {
        }

        #endregion

        ~eman_PROJECTKBASE_()
        {
        }
    }
}
