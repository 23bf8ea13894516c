using System;

namespace TELRAVIK.USI
{
    /// <summary>
    /// Automatically initializes USI 
    /// </summary>
    public class AutoInit : IDisposable
    {
        /// <summary>
        /// Initializes USI
        /// </summary>
        public AutoInit()
        {
            // Pairs with the cleanup call in Dispose; creating an instance starts the library, so
            // wrap use in a using block to guarantee shutdown.
            Api.usiInit();
        }

        // Use C# destructor syntax for finalization code.
        /// <summary>
        /// The destructor
        /// </summary>
        ~AutoInit()
        {
            
        }

        /// <summary>
        /// Cleans up usi through the C wrapper call usiCleanup
        /// </summary>
        public virtual void Dispose()
        {
            // Runs on every Dispose call; the finalizer does not call this, so an undisposed
            // instance leaves the library running.
            Api.usiCleanup();
        }
    }
}
