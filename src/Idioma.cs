using System.Globalization;

namespace SOSRemote_Admin
{
    public static class Idioma
    {
        // texto em português quando a interface está em português; senão em inglês
        public static string T(string pt, string en)
        {
            return CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "pt" ? pt : en;
        }
    }
}
