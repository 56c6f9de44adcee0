// Stand-in for CancellationTokenSource.CancelAndThrow of ParallelExtensionsExtras, which no package
// registry serves here. Written from its caller, IbisFlowTriggerAbstract.Cancel.
namespace System.Threading
{
    public static class CancellationTokenSourceExtensions
    {
        /// <summary>
        /// Cancels the source and throws the OperationCanceledException of its token.
        /// </summary>
        public static void CancelAndThrow(this CancellationTokenSource source)
        {
            source.Cancel();
            source.Token.ThrowIfCancellationRequested();
        }
    }
}
