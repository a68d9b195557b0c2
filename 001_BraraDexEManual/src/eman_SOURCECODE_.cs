/*
 * Declares sealed class eman_SOURCECODE_; its public method, constructor and finalizer all run no
 * code.
 */
namespace BraraDex.E_Manual
{
    sealed class eman_SOURCECODE_
    {
        // E-MANUAL | LIBRARY | COMPILER

        public void NewMethod()
        {
        }

        #region Main

        public eman_SOURCECODE_()
        {
        }

        #endregion

        ~eman_SOURCECODE_()
        {
        }
    }
}
