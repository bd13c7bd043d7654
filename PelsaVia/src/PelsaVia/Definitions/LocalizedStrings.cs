using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;

namespace PelsaVia.Definitions
{
    /// <summary>
    /// The texts the library's own dialogs show, held by key in English and Chinese; the current
    /// UI culture picks the language, and any culture other than Chinese gets English.
    /// </summary>
    public static class LocalizedStrings
    {
        private static readonly Dictionary<string, string[]> texts = new Dictionary<string, string[]>
        {
            { "OK", new[] { "OK", "确定" } },
            { "Cancel", new[] { "Cancel", "取消" } },
            { "Yes", new[] { "Yes", "是" } },
            { "No", new[] { "No", "否" } },
            { "Abort", new[] { "Abort", "中止" } },
            { "Retry", new[] { "Retry", "重试" } },
            { "Ignore", new[] { "Ignore", "忽略" } },
        };

        /// <summary>
        /// True when text is one of the held keys.
        /// </summary>
        public static bool Contains(string text)
        {
            return text != null && texts.ContainsKey(text);
        }

        /// <summary>
        /// Shows on control the text held for key in the current UI culture.
        /// </summary>
        public static void SetLocalizedText(this Control control, string key)
        {
            control.Text = texts[key][CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "zh" ? 1 : 0];
        }
    }
}
