/*
 * Wraps System.Security.SecurityElement trees in a selection object that is queried by chaining. A
 * node is either rooted on a reader, in which case children, name and (when nothing is selected)
 * attr read the document's root element, or holds a list of selected elements. Queries such as
 * children, eq, filter_tag and filter_attr build and return new selections rather than changing
 * this one, and attribute and text reads use only the first selected element. traversalChildren
 * combines children, eq and name to hand each direct child to a callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security;

namespace QUALARA
{
    public class XmlNode_QUALARA : iXmlNode_QUALARA
    {
        #region Mem
        /// <summary>
        /// Set only by the reader constructor; marks this node as the document root.
        /// </summary>
        XmlReader_QUALARA m_Reader;
        /// <summary>
        /// The current selection; filters and child queries fill a fresh instance's list directly.
        /// </summary>
        private List<System.Security.SecurityElement> m_Coll = new List<System.Security.SecurityElement>();
        #endregion

        #region Func

        public XmlNode_QUALARA()
        {
        }
        public XmlNode_QUALARA(XmlReader_QUALARA p_root)
        {
            m_Reader = p_root;
        }
        protected XmlNode_QUALARA(System.Security.SecurityElement p_node)
        {
            m_Coll.Add(p_node);
        }
        /// <summary>
        /// Copies the first element's attributes into a new dictionary; an empty selection or an
        /// element with no attributes gives an empty one. Unlike attr(string), this does not fall
        /// back to the reader's document.
        /// </summary>
        public Dictionary<string, string> attr()
        {
            System.Security.SecurityElement se;
            Dictionary<string, string> dict = new Dictionary<string, string>();
            if (m_Coll.Count == 0) { return dict; }
            se = m_Coll[0];
            if (se.Attributes == null) { return dict; }
            foreach(DictionaryEntry de in se.Attributes) {
                dict.Add(de.Key.ToString(), de.Value.ToString());
            }
            return dict;
        }
        /// <summary>
        /// Reads from the first selected element, or from the document root when nothing is
        /// selected but a reader is present; any missing case yields an empty string, never null.
        /// </summary>
        public string attr(string p_name)
        {
            string ret = string.Empty;
            System.Security.SecurityElement se;
            if (m_Coll.Count == 0) {
                 if (m_Reader == null)
                     return ret;
                se = m_Reader.Document.ToXml();
            }
            else {
                se = m_Coll[0];
            }
            if (se == null) { return ret; }
            ret = se.Attribute(p_name);
            // SecurityElement.Attribute returns null for an absent attribute, which is mapped to
            // an empty string here.
            if (ret == null) {
                ret = string.Empty;
            }
            return ret;
        }
        /// <summary>
        /// Uses current-culture parsing; an absent or non-integer value such as "12.5" yields 0.
        /// </summary>
        public int attr_Int(string p_name)
        {
            string str = attr(p_name);
            int ret;
            if (!int.TryParse(str, out ret)) {
                ret = 0;
            }            
            return ret;
        }
        /// <summary>
        /// Invariant culture with thousands separators allowed, so "1,234.5" reads as 1234.5;
        /// failure yields 0.
        /// </summary>
        public float attr_Float(string p_name)
        {
            string str = attr(p_name);
            float ret;
            if (!float.TryParse(str, System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, System.Globalization.CultureInfo.InvariantCulture, out ret)) {
                ret = 0f;
            }
            return ret;
        }
        public void attr(string p_name, string p_val)
        {
            if (m_Coll.Count == 0) { return; }
            SecurityElement se;
            for (int i = 0; i < m_Coll.Count; i++) {
                se = m_Coll[i];
            }
        }
        public iXmlNode_QUALARA children()
        {
            return children(null);
        }
        /// <summary>
        /// Collects direct children only, not deeper descendants, across every selected element, or
        /// of the document root when a reader with a document is present.
        /// </summary>
        public iXmlNode_QUALARA children(string p_filter)
        {
            System.Security.SecurityElement se;
            List<System.Security.SecurityElement> lst;
            XmlNode_QUALARA ret = new XmlNode_QUALARA();
            int i;
            if (m_Reader != null && m_Reader.Document != null) {
                lst = new List<SecurityElement>();
                se = m_Reader.Document.ToXml();
                lst.Add(se);
            } else {
                lst = m_Coll;
            }
            for (i = 0; i < lst.Count; i++) {
                se = lst[i];
                if (se.Children == null) { continue; }
                foreach (SecurityElement sec in se.Children) {
                    // A null or empty filter keeps every child; otherwise tags must match exactly,
                    // including case, unlike filter_tag, which ignores case.
                    if (p_filter != null && p_filter.Length > 0) {
                        if (sec.Tag != p_filter) {
                            continue;
                        }
                    }
                    ret.m_Coll.Add(sec);
                }
            }
            return ret;
        }
        /// <summary>
        /// An index out of range returns an empty selection instead of throwing.
        /// </summary>
        public iXmlNode_QUALARA eq(int p_idx)
        {
            XmlNode_QUALARA ret = new XmlNode_QUALARA();
            if (p_idx < 0 || p_idx >= m_Coll.Count) { return ret; }
            ret.m_Coll.Add(m_Coll[p_idx]);
            return ret;
        }
        public iXmlNode_QUALARA filter_tag(string p_tag)
        {
            return P_Filter_Tag(p_tag);
        }
        public iXmlNode_QUALARA find(string p_path)
        {
            int i;
            XmlNode_QUALARA ret = new XmlNode_QUALARA();
            if (m_Reader != null) {
                return ret;
            }
            if (m_Coll.Count == 0) { return ret; }
            for (i = 0; i < m_Coll.Count; i++) {
            }
           return ret;
        }
        public iXmlNode_QUALARA find_attr(string p_tag, string p_name, string p_val)
        {
            string str = string.Empty;
            if (p_tag != null && p_tag.Length > 0) {
                str += "//";
            }
            str += p_tag + "[@" + p_name + "='" + p_val + "']";
            return find(str);
        }
        /// <summary>
        /// Result is the concatenation of each tag's matches in array order, so a repeated tag adds
        /// its elements twice.
        /// </summary>
        public iXmlNode_QUALARA filter_tag_set(string[] p_tag)
        {
            int i;
            XmlNode_QUALARA ret = new XmlNode_QUALARA();
            for(i = 0; i < p_tag.Length; i++) {
                ret.m_Coll.AddRange(P_Filter_Tag(p_tag[i]).m_Coll);
            }
            return ret;
        }
        public iXmlNode_QUALARA filter_attr(string p_name, string p_val)
        {
            return P_Filter_Attr(p_name, p_val);
        }
        /// <summary>
        /// Pairs names and values by index; p_val must be at least as long as p_name.
        /// </summary>
        public iXmlNode_QUALARA filter_attr_set(string[] p_name, string[] p_val)
        {
            int i;
            XmlNode_QUALARA ret = new XmlNode_QUALARA();
            for(i = 0; i < p_name.Length; i++) {
                ret.m_Coll.AddRange(P_Filter_Attr(p_name[i], p_val[i]).m_Coll);
            }
            return ret;
        }
        public int length()
        {
            return m_Coll.Count;
        }
        /// <summary>
        /// In root mode this is the document root's tag, even if the selection list is non-empty.
        /// </summary>
        public string name()
        {
            if(m_Reader != null && m_Reader.Document != null)
                return m_Reader.Document.ToXml().Tag;
            
            if (m_Coll.Count == 0) {
                return string.Empty;
            }
            SecurityElement se = m_Coll[0];
            return se.Tag;
        }
        public iXmlNode_QUALARA next()
        {
            int i;
            XmlNode_QUALARA ret = new XmlNode_QUALARA();
            if (m_Coll.Count == 0) { return ret; }
            for (i = 0; i < m_Coll.Count; i++) {
                SecurityElement se = m_Coll[i];
                se = null;
                if ( null != se) {
                     ret.m_Coll.Add(se);
                }
            }
            return ret;
        }
        public iXmlNode_QUALARA parents_attr(string p_name, string p_val)
        {
            XmlNode_QUALARA ret = new XmlNode_QUALARA();
            if (m_Coll.Count == 0) { return ret; }
            return ret;
        }
        public iXmlNode_QUALARA parents_class(string p_val)
        {
            XmlNode_QUALARA ret = new XmlNode_QUALARA();
            if (m_Coll.Count == 0) { return ret; }
             
            if (p_val == null) { return ret; }
            if(p_val.Length < 2) { return ret; }

            return ret;
        }
        /// <summary>
        /// Returns the first element's Text, which can be null for an element without text.
        /// </summary>
        public string text()
        {
            if (m_Coll.Count == 0) {
                return string.Empty;
            }
            SecurityElement se = m_Coll[0];
            return se.Text;
        }
        public int parseText_Int() { return Xml_QUALARA.parseText_Int(this); }
        public void text(string p_val)
        {
            if (m_Coll.Count == 0) { return; }
            SecurityElement se;
            for (int i = 0; i < m_Coll.Count; i++) {
                se = m_Coll[i];
            }
        }
        /// <summary>
        /// Iterates direct children in order, passing each as a single-element selection with its
        /// tag; the callback returning false stops the walk.
        /// </summary>
        public void traversalChildren(D_traversalXmlChildren p_cb, object p_ud)
        {
            int len;
            string tag;
            iXmlNode_QUALARA  children = this.children();
            len = children.length();
            iXmlNode_QUALARA trs;
            for(int i = 0; i < len; i++) {
                trs = children.eq(i);
                tag = trs.name();
                if (!p_cb(trs, tag, p_ud)) break;
            }
        }
        #endregion

        #region Mgt_Func
        #region Filter
        /// <summary>
        /// Each element is wrapped through eq so that attr(p_name) reads that element alone.
        /// </summary>
        public XmlNode_QUALARA P_Filter_Attr(string p_name, string p_val)
        {
            int i;
            XmlNode_QUALARA arg, ret = new XmlNode_QUALARA();
            if (this.m_Coll.Count == 0) { return ret; }
            
            for (i = 0; i < m_Coll.Count; i++) {
                arg = (XmlNode_QUALARA)eq(i);
                
                // The comparison ignores case; since a missing attribute reads as "", filtering
                // for an empty value also matches elements that lack the attribute.
                if (string.Equals(arg.attr(p_name), p_val, System.StringComparison.OrdinalIgnoreCase)) {
                    ret.m_Coll.Add(m_Coll[i]);
                }
            }
            return ret;
        }
        public XmlNode_QUALARA P_Filter_Tag(string p_tag)
        {
            int i;
            string str_tag;
            SecurityElement se;
            XmlNode_QUALARA ret = new XmlNode_QUALARA();
            if (m_Coll.Count == 0) { return ret; }
            for (i = 0; i < m_Coll.Count; i++) {
                se = m_Coll[i];
                str_tag = se.Tag;
                // Tag matching ignores case, so "IMG" and "img" both match "img".
                if (string.Equals(str_tag, p_tag, StringComparison.OrdinalIgnoreCase)) {
                    ret.m_Coll.Add(m_Coll[i]);
                }
            }
           
            return ret;
        }
        

        #endregion
        #endregion

    }

}
