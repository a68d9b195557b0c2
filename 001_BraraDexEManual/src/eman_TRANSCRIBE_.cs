/*
 * Declares sealed class eman_TRANSCRIBE_ with empty members.
 */
namespace BraraDex.E_Manual
{
    sealed class eman_TRANSCRIBE_
    {
        // E-Manual | TRANSCRIPTION

        public void NewMethod()
        {
        }

        #region Main

        public eman_TRANSCRIBE_()
        {
        }

        #endregion

        /// <summary>
        /// Declaring a finalizer, even an empty one, makes the garbage collector queue each
        /// instance for finalization.
        /// </summary>
        ~eman_TRANSCRIBE_()
        {
        }
    }
}
