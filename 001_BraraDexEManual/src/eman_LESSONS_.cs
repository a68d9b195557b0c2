/*
 * Declares sealed class eman_LESSONS_ with empty members.
 */
namespace BraraDex.E_Manual
{
    sealed class eman_LESSONS_
    {
        /// <summary>
        /// Being private, it can be called only from inside this class.
        /// </summary>
        private void NewMethod()
        {
        }

        #region Main

        public eman_LESSONS_()
        {
        }

        #endregion

        ~eman_LESSONS_()
        {
        }

    }
}
