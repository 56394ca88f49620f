/*
 * Looks up a command bar control's display name in the assembly's CommandBar resources, keyed by
 * the locale's two-letter language code prefixed to the control name, and falls back to the plain
 * name if the lookup throws.
 */
using System.Text;
using System.Globalization;
using System.Resources;
using System.Reflection;

namespace ValroLix.PublishingExplorer2.PublishingAddin2
{
    public static class CommandBarHelper
    {
        public static string GetLocalizedCommandBarControlName(string controlName, int localeId)
        {
            string result = string.Empty;
            try
            {
                string resourcesName = "ValroLix.PublishingExplorer2.PublishingAddin2.Resources.CommandBar";
                // For example, localeId 1033 (en-US) and controlName "Tools" give the key
                // "enTools".
                string culturedControlName = new CultureInfo(localeId).TwoLetterISOLanguageName + controlName;
                ResourceManager rm = new ResourceManager(resourcesName, Assembly.GetExecutingAssembly());
                // A key that is not in the resources makes GetString return null rather than
                // throw; only exceptions, such as an unknown locale ID or a missing resource set,
                // reach the fallback below.
                result = rm.GetString(culturedControlName);
            }
            catch
            {
                result = controlName;
            }
            return result;
        }
    }
}
