/*
 * Common base whose empty virtual Parse lets ConfigManager treat configs alike.
 */
using System.Xml;
using System.Xml.Serialization;
public class BaseConfig
{
    public virtual void Parse(XmlNode node)
    {

    }
}
