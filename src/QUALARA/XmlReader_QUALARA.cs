/*
 * Reads XML from a string, a builder or a resources path into one reused Mono SecurityParser, then
 * wraps that reader in a fresh root node for navigation. Document exposes the parser, so the root
 * node and callers see whatever was loaded last.
 */
using System.Xml;
using UnityEngine;

namespace QUALARA 
{
	public class XmlReader_QUALARA : iXmlReader_QUALARA 
	{
		private iXmlNode_QUALARA m_Root;
		private Mono.Xml.SecurityParser m_Doc = new Mono.Xml.SecurityParser();
		public XmlReader_QUALARA(){}
		public Mono.Xml.SecurityParser Document { get { return m_Doc; } }
		public iXmlNode_QUALARA Parse(string p_val)
		{
			m_Doc.LoadXml(p_val);
			m_Root = new XmlNode_QUALARA(this);
			return m_Root;
		}
		public iXmlNode_QUALARA Parse(System.Text.StringBuilder p_val)
		{
			m_Doc.LoadXml(p_val.ToString());
			m_Root = new XmlNode_QUALARA(this);
			return m_Root;
		}
		public iXmlNode_QUALARA Load_FromResources(string p_path)
		{
			// Resource text comes back as a StringBuilder and is flattened to a string before
			// parsing.
			System.Text.StringBuilder textFile = String_QUALARA.Load_FromResources(p_path);
			m_Doc.LoadXml(textFile.ToString());
			m_Root = new XmlNode_QUALARA(this);
			return m_Root;
		}
	}
}
