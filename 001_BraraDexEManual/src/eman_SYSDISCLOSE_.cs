/*
 * Declares abstract class eman_SYSDISCLOSE_ with empty members.
 */
namespace BraraDex.E_Manual
{
    public abstract class eman_SYSDISCLOSE_
    {

        public void NewMethod()
        {
        }

        #region Main

        /// <summary>
        /// Because the class is abstract, this constructor runs only from derived-class
        /// constructors.
        /// </summary>
        public eman_SYSDISCLOSE_()
        {
        }

        #endregion

        ~eman_SYSDISCLOSE_()
        {
        }
    }
}
