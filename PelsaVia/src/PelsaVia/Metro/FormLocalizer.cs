using System;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;

namespace PelsaVia.Metro
{
    /// <summary>
    /// Shows the library's forms in the application's language.
    /// </summary>
    public static class FormLocalizer
    {
        /// <summary>
        /// Runs func with the thread's UI culture set to the application's culture
        /// (Application.CurrentCulture), so the texts form looks up while it is shown come in
        /// that language; the UI culture is put back and form disposed afterwards, and func's
        /// result is returned.
        /// </summary>
        public static T WithAppCulture<T>(Form form, Func<T> func)
        {
            CultureInfo saved = Thread.CurrentThread.CurrentUICulture;
            Thread.CurrentThread.CurrentUICulture = Application.CurrentCulture;
            try
            {
                return func();
            }
            finally
            {
                Thread.CurrentThread.CurrentUICulture = saved;
                form.Dispose();
            }
        }
    }
}
