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

        /// <summary>
        /// The connection string of the product's SQL Server, which SqlHelper uses.
        /// </summary>
        public string ConnectionString
        {
            get { return xmlDoc.SelectSingleNode("//connectionString").InnerText; }
        }


    }
}
