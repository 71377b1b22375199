/*
 * Gives the partial class LanguageDE a public constructor that does nothing.
 */
namespace Dorlaren.xSyncManager.Settings
{
    partial class LanguageDE
    {
        public LanguageDE()
        {
        }
    }
}
