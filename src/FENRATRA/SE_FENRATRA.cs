#region ##### Info #####

//=======================================================
// Date     :   2015/04/13
// Purpose  :   预留的SE音效播放类
// Memo     :   
//=======================================================

#endregion

using UnityEngine;

namespace FENRATRA
{
    /// <summary>
    /// Holds one sound-effect clip, loaded from Resources by name, and plays it on an AudioSource
    /// the caller supplies, so many effects can share a few sources. The static Load creates a
    /// child object, attaches this component and loads the clip. Loading is skipped while
    /// SoundMgr_FENRATRA.FmodEnable is set.
    /// </summary>
    public class SE_FENRATRA : MonoBehaviour
    {
        #region Const Value
        public const string ResDir_SE = "FENRATRA/Sound/SE/";
        #endregion

        #region Private Data
        private AudioClip clip;

        #endregion

        #region Function
        public static SE_FENRATRA Load(Transform p_tf, string p_id, string p_name)
        {
            Transform _tf = QUALARA.GO_QUALARA.New(p_id, p_tf);
            SE_FENRATRA _m = _tf.gameObject.AddComponent<SE_FENRATRA>();
            _m.Load(p_name);
            return _m;
        }

        public void Load(string p_name)
        {
            string _path = ResDir_SE + p_name;
            if (!SoundMgr_FENRATRA.FmodEnable)
            {
                clip = Resources.Load<AudioClip>(_path);
            }
        }

        public void Play(AudioSource aS , bool isLoop)
        {
            if (!SoundMgr_FENRATRA.MusicDebugEnable) return;
            if (aS == null) return;
            // A one-shot overlays the clip without changing the source's assigned clip or loop
            // flag. Looped playback instead stops the source and replaces its clip, so the
            // source's own loop setting decides whether it repeats.
            if (!isLoop)
            {
                aS.PlayOneShot(clip);
            }
            else
            {
                if (aS.isPlaying)
                {
                    aS.Stop();
                }
                aS.clip = clip;
                aS.Play();
            }
        }
        
        #endregion
    }
}
