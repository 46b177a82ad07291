namespace QUALARA
{
    // Called by iXmlNode_QUALARA.traversalChildren for each child element; false stops the walk.
    public delegate bool D_traversalXmlChildren(iXmlNode_QUALARA p_xn, string p_name, object p_ud);
}
