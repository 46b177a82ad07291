namespace QUALARA
{
	// An XML element being written: its text and children.
	public interface iXmlWriter_QUALARA
	{
		/// <summary>
		/// XmlWriter_QUALARA's addChild also makes itself the child's parent.
		/// </summary>
		void addChild(iXmlWriter_QUALARA p_child);
		void removeChild(iXmlWriter_QUALARA p_child);
		void text(string p_val);
	}
}
