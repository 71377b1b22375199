namespace Dorlaren.xSyncUILib.UI
{
    /// <summary>
    /// A window that can ask that keys are not sent to it while it is shown.
    /// </summary>
    public interface IExclusionKeySendWindow
    {
        /// <summary>
        /// True while keys must not be sent to this window.
        /// </summary>
        bool ExclusionKeySend { get; }
    }
}
