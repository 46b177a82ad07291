/*
 * Per-player shadow test. Start gives each player its own render layer, spawns a UGameShadowSingle
 * from the template for it, and limits the env light to those layers. It also records each
 * player's clip names. OnGUI has one button that recomputes every shadow and one that steps each
 * player through its clips in a loop.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class ShadowTest : MonoBehaviour {   //test script
   

    public Transform[] playerList;   //all players on scene
    public GameObject templateShadowSingle;
    public Transform env;        //the environment light for player to cast
    List<UGameShadowSingle> shadowSingleList = new List<UGameShadowSingle>();

    //code to play anim on player
    Dictionary<int, List<string>> playerAnimDic = new Dictionary<int, List<string>>();
    Dictionary<int, int> playerAnimIndex = new Dictionary<int, int>();
    int index = 0;
    

	/// <summary>
    /// initial all shadow and the culling layer
	/// </summary>
	
    void Start () {

        int cullingMask = 0;
        for (int i=0; i<playerList.Length; i++)
        {   
            
            // Layers run from the top down, so three players get 31, 30 and 29; the shadow gets
            // the same index so its camera renders only that player.
            int layerIndex = 31-i;                    //layer is from 31 ~ low for shadow
            setLayer(playerList[i], layerIndex);
           

            GameObject newGo = Instantiate(templateShadowSingle) as GameObject;
            UGameShadowSingle singleShadow = newGo.GetComponent<UGameShadowSingle>();
            singleShadow.InitShadowSingle(this.env, playerList[i], layerIndex);
            shadowSingleList.Add(singleShadow);

          

            //code to play anim on player
            Animation playerAnim = playerList[i].GetComponent<Animation>();
            if (playerAnim != null)
            {
                List<string> animList = new List<string>();
                // Enumerating the Animation yields its clip states; their names are stored by
                // player index for the Play Anim button.
                foreach (AnimationState state in playerAnim)
                {
                    animList.Add(state.name);
                }
                playerAnimDic.Add(i, animList);
                playerAnimIndex.Add(i, 0);
            }
            

            // For layers 31 and 30, bits 31 and 30 are set, so the mask covers every player's
            // layer.
            cullingMask |= (1 << layerIndex);
        }

        //culling layer setting
        Light light = env.GetComponent<Light>();
        // env must carry a Light component, which is then limited to the player layers.
        light.cullingMask = cullingMask;
	}
    void OnGUI()
    {  
        if (GUI.Button(new Rect(0, 0, 100, 50), "Update")   )
        {
            //recalculate all shadow
            for (int i=0; i<shadowSingleList.Count; i ++ )
            {
                shadowSingleList[i].CalculateShadow();
            }
        }  

        //code to play ANOTHER anim in loop on player
        if (GUI.Button(new Rect(0, 50, 100, 50), "Play Anim"))
        {
            Animation playerAnim = null;
            int nextIndex = 0;
            for (int i = 0; i < playerList.Length; i++)
            {
                if (playerAnimDic.ContainsKey(i) && playerAnimIndex.ContainsKey(i))
                {
                    playerAnim = playerList[i].GetComponent<Animation>();
                    nextIndex = playerAnimIndex[i];
                    // With three clips, presses play clips 0, 1 and 2, then the stored 3 resets to
                    // 0.
                    if (nextIndex >= playerAnim.GetClipCount())
                    {
                        nextIndex = 0;
                    }
                    playerAnim.Play(playerAnimDic[i][nextIndex]);
                    nextIndex++;
                    playerAnimIndex[i] = nextIndex;
                }
            }
        }
    }

    /// <summary>
    /// Uses a queue to walk breadth-first, so every descendant of root, not just its direct
    /// children, gets the layer.
    /// </summary>
    public void setLayer(Transform root, int layer)
    {
        Queue<Transform> Q = new Queue<Transform>();
        Q.Enqueue(root);
        while (Q.Count > 0)
        {
            Transform top = Q.Dequeue();
            top.gameObject.layer = layer;
            foreach (Transform tt in top)
            {
                Q.Enqueue(tt);
            }
        }
    }
}
