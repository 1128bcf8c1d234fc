using System.Xml;

namespace DataAbort_StackReducer
{
    /// <summary>
    /// Loads an XML file such as config.xml, reads and changes attributes of the root's children,
    /// and saves the file again.
    /// </summary>
    public class XmlHelper
    {
        #region public members
        public enum LoadType
        {
            FromLocalFile
        }
        #endregion




        #region private members
        private XmlDocument m_xmlDoc = new XmlDocument();
        #endregion




        #region public interface
        public void LoadXML(string strFileName, LoadType loadType)
        {
            m_xmlDoc.Load(strFileName);
        }

        /// <summary>
        /// Returns the root element's first child called strNodeName, or null if it has none.
        /// </summary>
        public XmlNode GetFirstChildXmlNodeFromRoot(string strNodeName)
        {
            return m_xmlDoc.DocumentElement[strNodeName];
        }

        public string GetAttributeValue(XmlNode pNode, string strAttributeName)
        {
            return pNode.Attributes[strAttributeName].Value;
        }

        public void ModifyNodeAttributeValue(XmlNode pNode, string strAttributeName, string strValue)
        {
            pNode.Attributes[strAttributeName].Value = strValue;
        }

        public void SaveToFile(string strFileName)
        {
            m_xmlDoc.Save(strFileName);
        }
        #endregion
    }
}
