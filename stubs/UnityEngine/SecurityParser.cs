// Stand-in for Mono.Xml.SecurityParser, which Unity's Mono runtime carries and .NET does not: parses an XML
// text (through System.Xml) into a System.Security.SecurityElement tree: tags, attributes, text, children.
// SecurityElement keeps its text and attribute values escaped: they are stored escaped here, so Text and
// Attribute(name) give back the document's values.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security;
using System.Text;
using System.Xml;

namespace Mono.Xml
{
	public class SecurityParser
	{
		SecurityElement m_Root;

		public SecurityParser()
		{
		}

		public void LoadXml(string p_xml)
		{
			XmlReaderSettings settings = new XmlReaderSettings();
			settings.IgnoreWhitespace = true;
			settings.IgnoreComments = true;
			settings.IgnoreProcessingInstructions = true;
			settings.DtdProcessing = DtdProcessing.Ignore;
			Stack<SecurityElement> stack = new Stack<SecurityElement>();
			Dictionary<SecurityElement, StringBuilder> texts = new Dictionary<SecurityElement, StringBuilder>();
			m_Root = null;
			using (XmlReader reader = XmlReader.Create(new StringReader(p_xml.TrimStart('\uFEFF')), settings))
			{
				while (reader.Read())
				{
					switch (reader.NodeType)
					{
						case XmlNodeType.Element:
						{
							SecurityElement se = new SecurityElement(reader.Name);
							bool empty = reader.IsEmptyElement;
							if (reader.MoveToFirstAttribute())
							{
								do
								{
									se.AddAttribute(reader.Name, SecurityElement.Escape(reader.Value));
								}
								while (reader.MoveToNextAttribute());
								reader.MoveToElement();
							}
							if (stack.Count > 0)
							{
								stack.Peek().AddChild(se);
							}
							else
							{
								m_Root = se;
							}
							if (!empty)
							{
								stack.Push(se);
							}
							break;
						}
						case XmlNodeType.Text:
						case XmlNodeType.CDATA:
						case XmlNodeType.SignificantWhitespace:
						{
							SecurityElement cur = stack.Peek();
							StringBuilder sb;
							if (!texts.TryGetValue(cur, out sb))
							{
								sb = new StringBuilder();
								texts[cur] = sb;
							}
							sb.Append(reader.Value);
							cur.Text = SecurityElement.Escape(sb.ToString());
							break;
						}
						case XmlNodeType.EndElement:
							stack.Pop();
							break;
					}
				}
			}
		}

		public SecurityElement ToXml()
		{
			return m_Root;
		}
	}
}
