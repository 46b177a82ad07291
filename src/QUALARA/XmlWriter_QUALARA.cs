/*
 * Builds an in-memory tree of XML elements and comments, then serialises it to tab-indented text
 * with CRLF line breaks. Nodes link both ways: each child is held in its parent's child list and
 * keeps a parent reference, which remove depends on. Attributes keep insertion order, and
 * serialisation recurses depth-first from whichever node ToString is called on.
 */
using System.Collections.Generic;
using System.Security;
using System.Text;
using UnityEngine;

namespace QUALARA
{
	public class XmlWriter_QUALARA : iXmlWriter_QUALARA 
	{
		private iXmlWriter_QUALARA m_Parent;
		private string m_Name;
		private bool m_isComment;
		private bool m_isInline;
		
		private List<iXmlWriter_QUALARA> m_List_Child = new List<iXmlWriter_QUALARA>();
		/// <summary>
		/// The dictionary answers whether a key exists, while the two parallel lists keep
		/// attributes in insertion order for output.
		/// </summary>
		private Dictionary<string, string> m_Dict_Attr = new Dictionary<string, string>();
		private List<string> m_List_Attr_Key = new List<string>();
		private List<string> m_List_Attr_Val = new List<string>();
		
		private string m_Text = string.Empty;
		public XmlWriter_QUALARA(string p_name) { m_Name = p_name; }
		public XmlWriter_QUALARA(string p_name, iXmlWriter_QUALARA p_parent)
		{
			m_Name = p_name;
			// Registering through addChild also sets m_Parent, so the assignment below only
			// matters when no parent is given.
			if (p_parent != null) { p_parent.addChild((iXmlWriter_QUALARA)this); }
			
			m_Parent = p_parent;
		}
		/// <summary>
		/// The cast means the child must be an XmlWriter_QUALARA instance.
		/// </summary>
		public void addChild(iXmlWriter_QUALARA p_child) 
		{ 
			m_List_Child.Add(p_child);
			((XmlWriter_QUALARA)p_child).m_Parent = this;
		}
		public void addChild(string p_name)
		{
			iXmlWriter_QUALARA _child = new XmlWriter_QUALARA(p_name);
			m_List_Child.Add(_child);
			((XmlWriter_QUALARA)_child).m_Parent = this;
		}
		
		/// <summary>
		/// A comment node has an empty name; when inline, it is written with no line break or
		/// indent before it.
		/// </summary>
		public void addComment(string p_text, bool p_inl)
		{
			XmlWriter_QUALARA _inlineComment = new XmlWriter_QUALARA(string.Empty);
			_inlineComment.m_isComment = true;
			_inlineComment.m_isInline = p_inl;
			
			_inlineComment.text(p_text);
			m_List_Child.Add(_inlineComment);
			_inlineComment.m_Parent = this;
		}
		
		/// <summary>
		/// Setting an existing key overwrites its value but keeps its original position in the
		/// output.
		/// </summary>
		public void attr(string p_name, string p_val) 
		{
			if (m_Dict_Attr.ContainsKey(p_name))
			{
				m_Dict_Attr[p_name] = p_val;
				for (int i = 0; i < m_List_Attr_Key.Count; ++i) 
				{
					if (p_name == m_List_Attr_Key[i]) { m_List_Attr_Val[i] = p_val;	break; }
				}
			}
			else
			{
				m_Dict_Attr.Add(p_name, p_val);
				m_List_Attr_Key.Add(p_name);
				m_List_Attr_Val.Add(p_val);
			}
		}
		
		public string name() { return m_Name; }
		/// <summary>
		/// Requires a parent; on a root node m_Parent is null and the call throws.
		/// </summary>
		public void remove() { m_Parent.removeChild(this); }
		public void removeChild(iXmlWriter_QUALARA p_child) 
		{ 
			for (int i = 0; i < m_List_Child.Count; ++i)
			{
				// Only the first matching reference is removed.
				if (p_child == m_List_Child[i]) { m_List_Child.RemoveAt(i); return; }
			}
		}
		
		/// <summary>
		/// Null is stored as empty so serialisation can append it without checks.
		/// </summary>
		public void text(string p_val) { m_Text = p_val; if (m_Text == null) { m_Text = string.Empty; } }
		/// <summary>
		/// A supplied builder is cleared before use, so its earlier contents are lost.
		/// </summary>
		private StringBuilder P_ToString(int p_level, StringBuilder p_sb)
		{
			StringBuilder _sb = null;
			if (p_sb == null) { _sb = new StringBuilder(); }
			else
			{
				_sb = p_sb;
				if (_sb.Length > 0) { _sb.Remove(0, _sb.Length); }
			}
			
			if (!m_isInline) { _sb.Append(P_makeIndent(p_level)); }
			
			_sb.Append("<");
			// Comment text is written unescaped, and any attributes land inside the comment.
			if (m_isComment) { _sb.Append("!-- "); }
			else { _sb.Append(m_Name); }
			
			for (int i = 0; i < m_List_Attr_Key.Count; ++i)
			{
				_sb.Append(" ");
				_sb.Append(m_List_Attr_Key[i]);
				_sb.Append("=\"");
				_sb.Append(SecurityElement.Escape(m_List_Attr_Val[i]));
				_sb.Append("\"");
			}
			
			if (m_isComment)
			{
				_sb.Append(m_Text);
				_sb.Append(" -->");
				return _sb;
			}
			else { _sb.Append(">"); }
					
			_sb.Append(SecurityElement.Escape(m_Text));
			
			if (m_List_Child.Count > 0)
			{
				for (int i = 0; i < m_List_Child.Count; ++i)
				{
					XmlWriter_QUALARA _child = (XmlWriter_QUALARA)m_List_Child[i];
					// Example: root "a" with child "b" holding text "x" gives "<a>", CRLF, tab
					// "<b>x</b>", CRLF, "</a>".
					if (!_child.m_isInline) { _sb.Append("\r\n"); }
					// Each child gets a new builder, because passing this one in would clear it.
					_sb.Append(_child.P_ToString(p_level+1, null));
				}
				_sb.Append("\r\n");
				_sb.Append(P_makeIndent(p_level));
			}
			
			// Elements are always closed with an explicit end tag, even when empty.
			_sb.Append("</" + m_Name + ">");
			return _sb;
		}
		private string P_makeIndent(int p_val) 
		{
			string _r = string.Empty;
			for (int i = 0; i < p_val; ++i) { _r += "\t"; }
			return _r;
		}
		/// <summary>
		/// Writes into the caller's builder after emptying it.
		/// </summary>
		public void ToString(StringBuilder p_sb) { P_ToString(0, p_sb); }
		public override string ToString()
		{
			return P_ToString(0, null).ToString();
		}
	}
}
