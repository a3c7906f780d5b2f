/*
 * Declares the callback invoked with a string path once video recording completes.
 */
namespace NatCorderU.Core {

    using NatCorderU.Docs;

    [Doc(@"VideoCallback")]
    public delegate void VideoCallback (string path);
}
