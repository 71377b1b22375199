namespace Dorlaren.xSyncUILib.Utility
{
    /// <summary>
    /// Names shared by the controls that hand a drag over to a scrolling panel.
    /// </summary>
    public static class CustomScrollHelper
    {
        /// <summary>
        /// Name of the Panel that takes over a drag started on a control inside it.
        /// </summary>
        public const string CONTROL_OVER_CSUTOMSCROLL = "CONTROL_OVER_CSUTOMSCROLL";

        /// <summary>
        /// Drag distance, in WPF units, past which the panel takes over.
        /// </summary>
        public const double CONTROL_OVER_CSUTOMSCROLL_THRESHOLD = 20;
    }
}
