// Stand-in for Mono.Xml.SecurityParser: parses an XML text (with System.Xml) into a System.Security.SecurityElement tree.
using System.Security;
using System.Xml;

namespace Mono.Xml
{
    public class SecurityParser
    {
        private SecurityElement _root;

        public void LoadXml(string xml)
        {
            XmlDocument document = new XmlDocument();
            document.LoadXml(xml);
            _root = document.DocumentElement == null ? null : Convert(document.DocumentElement);
        }

        public SecurityElement ToXml()
        {
            return _root;
        }

        // Attributes and text are kept as written when SecurityElement accepts them, escaped otherwise.
        private static SecurityElement Convert(XmlElement element)
        {
            SecurityElement result = new SecurityElement(element.Name);
            foreach (XmlAttribute attribute in element.Attributes)
            {
                string value = attribute.Value;
                if (!SecurityElement.IsValidAttributeValue(value))
                {
                    value = SecurityElement.Escape(value);
                }
                if (result.Attribute(attribute.Name) == null)
                {
                    result.AddAttribute(attribute.Name, value);
                }
            }
            string text = null;
            foreach (XmlNode child in element.ChildNodes)
            {
                switch (child.NodeType)
                {
                    case XmlNodeType.Element:
                        result.AddChild(Convert((XmlElement)child));
                        break;
                    case XmlNodeType.Text:
                    case XmlNodeType.CDATA:
                    case XmlNodeType.SignificantWhitespace:
                        text += child.Value;
                        break;
                }
            }
            if (text != null)
            {
                result.Text = SecurityElement.IsValidText(text) ? text : SecurityElement.Escape(text);
            }
            return result;
        }
    }
}
