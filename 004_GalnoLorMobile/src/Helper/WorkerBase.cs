using System;

namespace GalnoLor.Mobile.Helper
{
    /// <summary>
    /// Base of the workers, services and local databases, so each can be used in a using block.
    /// </summary>
    public class WorkerBase : IDisposable
    {
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
    }
}
