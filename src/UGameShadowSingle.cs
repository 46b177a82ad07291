using UnityEngine;

public class UGameShadowSingle : MonoBehaviour {


    public Camera ShadowCamera;
    /// <summary>
    /// shadow quad
    /// </summary>
    public Transform ShadowPanel;


    public UGameShadowPanel shadowPanel;

    public float CameraToPlayerDistance;

    //player need for generate shadow
    Transform Player;
    /// <summary>
    /// scene light that generate player shadow
    /// </summary>
    Transform env;

    //shadow texture
    RenderTexture RenderShadow;

    public UGameShadowSingle()
    {

    }

    public void InitShadowSingle(Transform env, Transform Player, int LayerIndex)
    {

        //init player shadow and other the information need for generate

        this.Player = Player;
        this.env = env;

        // The shadow is parented to the player's parent rather than to the player, so it does not
        // inherit the player's own rotation or animation.
        transform.parent = Player.parent;
        transform.localPosition = new Vector3(0.22f, 0f, -0.14f);
        transform.localRotation = Quaternion.identity;
        transform.localScale = Vector3.one;


        // 512x512 with a depth value of 0, which requests no depth buffer.
        RenderShadow = new RenderTexture(512, 512, 0,RenderTextureFormat.ARGB32); 
       
        //shadow panel wont move, just set the dynamic render texture
        shadowPanel.Init(RenderShadow);


        //camera setting & culling layer setting
        ShadowCamera.targetTexture = RenderShadow;
        // The camera sees only this player's layer, so other players never appear in this shadow.
        ShadowCamera.cullingMask = 1 << LayerIndex;


        //do the init shadow calculation
        CalculateShadow();
    }

    /// <summary>
    /// in extreme situation(where the main light is not dir light),the calculation could be very complex and cost 
    /// a lot efficiency,so i try to simplify and generalize the shadow caculation,that to simplfy the main operation 
    /// into only two rotation, which make the actively performance right and could be generalize into all light situation.
    /// </summary>
    public void CalculateShadow()
    {
        //make sure everything in the right position in the very beginning situation
        ShadowPanel.transform.localPosition = Vector3.zero;
        // Resets the transforms first so that repeated calls start from the same state instead of
        // accumulating rotations.
        ShadowPanel.transform.localEulerAngles = Vector3.zero;
        ShadowCamera.transform.localEulerAngles = Vector3.zero;
        ShadowCamera.transform.localPosition = Vector3.zero;

        // the first rotation for camera to sync with scene light direction(the z angle is not needed cause the rotaton effect would been ignored)
        ShadowCamera.transform.eulerAngles = new Vector3(env.eulerAngles.x, env.eulerAngles.y, 0f);


        //the move back process  for making the camera far enough
        ShadowCamera.transform.position -= ShadowCamera.transform.rotation *
                                            Vector3.forward * CameraToPlayerDistance;


        //the second rotation for adjiust the shadow uv to match the player for right shadow casting
        float yAdd = ShadowCamera.transform.localEulerAngles.y-180f;

      
        ShadowPanel.transform.localEulerAngles = new Vector3(0f, yAdd, 0f);
    }
      


}
