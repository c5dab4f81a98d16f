// Stand-in for the MediaPortal host's settings (not MediaPortal itself): reads MediaPortal.xml,
// <profile><section name="movies"><entry name="sharename0">Films</entry>...</section></profile>.
using System;
using System.IO;
using System.Xml;

namespace MediaPortal.Profile
{
    public class MPSettings
    {
        /// <summary>The settings file: MediaPortal.xml beside the host program unless set.</summary>
        public static string ConfigFile { get; set; } = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MediaPortal.xml");

        private readonly XmlDocument _document = new XmlDocument();

        public MPSettings()
        {
            if (File.Exists(ConfigFile))
                _document.Load(ConfigFile);
        }

        /// <summary>The entry's text, or "" when the file, the section or the entry is missing.</summary>
        public string GetValue(string section, string entry)
        {
            foreach (XmlElement element in _document.SelectNodes("/profile/section/entry"))
                if (element.GetAttribute("name") == entry && ((XmlElement)element.ParentNode).GetAttribute("name") == section)
                    return element.InnerText;
            return "";
        }
    }
}
