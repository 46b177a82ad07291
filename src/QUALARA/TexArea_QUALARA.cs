/*
 * Declares a base type whose five virtual properties return null and discard any assigned value,
 * so a derived type has to override them to hold a file name, name, or content, margin and texture
 * rectangles.
 */
namespace QUALARA{
public class TexArea_QUALARA
{
    public TexArea_QUALARA()
    {
    }

    public virtual string Filename
    {
        get { return null; }
        set {}
    }

    public virtual string Name
    {
        get { return null; }
        set {}
    }

    public virtual Rect_QUALARA Rect_Content
    {
        get { return null; }
        set {}
    }

    public virtual Rect_QUALARA Rect_Margin
    {
        get { return null; }
        set {}
    }

    public virtual Rect_QUALARA Rect_Texture
    {
        get { return null; }
        set {}
    }
}

}
