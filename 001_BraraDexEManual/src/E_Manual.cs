/*
 * Declares class E_Manual with one event and one method whose body is empty.
 */
using System;

namespace BraraDex.E_Manual
{
    class E_Manual{

        public event EventHandler NewEvent;

        #region "Main"

        public void NewMethod()
        {
        }

        #endregion
    }
}
