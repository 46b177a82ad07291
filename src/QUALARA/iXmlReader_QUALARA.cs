using System.Text;

namespace QUALARA
{
	// Parses an XML text; the node it gives stands for the document element.
	public interface iXmlReader_QUALARA
	{
		iXmlNode_QUALARA Parse(StringBuilder p_val);
	}
}
