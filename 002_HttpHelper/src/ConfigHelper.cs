using System;
using System.Xml;

namespace HttpHelper
{
    /// <summary>
    /// Reads app.xml from the process working directory once, at construction; a missing file
    /// throws there.
    /// </summary>
    public class ConfigHelper
    {
        private XmlDocument xmlDoc = new XmlDocument();

        public ConfigHelper()
        {
            xmlDoc.Load("app.xml");
        }

        public string Version
        {
            get { return xmlDoc.SelectSingleNode("//version").InnerText; }
        }


    }
}
