/*
 * Holds a render texture and, once Init has stored it, assigns it every frame as the main texture
 * of this object's material.
 */
using UnityEngine;
public class UGameShadowPanel : MonoBehaviour
{
    public RenderTexture RenderShadow;
    public bool IsInit;

   public UGameShadowPanel()
    {
    }

    public void Init(RenderTexture RenderShadow)
    {
        //init the panel to attach the dynamic generated texture
        
        this.RenderShadow = RenderShadow;
        IsInit = true;
    }
    private void Update()
    {
        if (!IsInit)
            return;

        renderer.material.mainTexture = RenderShadow;

    }

}
