/*
 * Gives the partial LanguageCN class a public parameterless constructor whose body is empty.
 */
namespace Dorlaren.xSyncManager.Settings
{
    partial class LanguageCN
    {
        public LanguageCN()
        {

        }
    }
}
