using System.Collections.Generic;

namespace QUALARA
{
    // A set of XML elements (jQuery-like): the readers work on the first, children()/eq() give new sets.
    public interface iXmlNode_QUALARA
    {
        Dictionary<string, string> attr();
        string attr(string p_name);
        int attr_Int(string p_name);
        iXmlNode_QUALARA children();
        iXmlNode_QUALARA children(string p_filter);
        iXmlNode_QUALARA eq(int p_idx);
        int length();
        string name();
        string text();
        int parseText_Int();
        /// <summary>
        /// p_cb returns false to stop the walk. p_ud is passed unchanged to every call.
        /// </summary>
        void traversalChildren(D_traversalXmlChildren p_cb, object p_ud = null);
    }
}
