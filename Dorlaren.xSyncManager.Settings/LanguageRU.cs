/*
 * Declares an internal partial class with an empty parameterless constructor.
 */
namespace Dorlaren.xSyncManager.Settings {
    internal partial class LanguageRU {
        public LanguageRU() {
        }
    }
}
