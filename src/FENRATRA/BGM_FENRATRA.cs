#region ##### Info #####

//=======================================================
// Date     :   2015/04/13
// Purpose  :   预留的BGM音乐播放类
// Memo     :   
//=======================================================

#endregion

using UnityEngine;

namespace FENRATRA
{
    /// <summary>
    /// Wraps one background-music clip loaded from Resources and plays it through the shared
    /// AudioSource at "/Sound/BGM". The static Load creates a child object under the given parent,
    /// attaches this component, sets Name and loads the clip immediately. Play later stops whatever
    /// that shared source is playing and swaps in this clip. Clip loading is skipped while
    /// SoundMgr_FENRATRA.FmodEnable is set.
    /// </summary>
    public class BGM_FENRATRA : MonoBehaviour
    {
        #region Const Value
        public const string ResDir_BGM = "FENRATRA/Sound/BGM/";

        #endregion

        #region Private Data
        private AudioClip clip = null;
        private AudioSource bGMSource = null;
        #endregion

        #region Properties
        public string Name
        {
            get;
            set;
        }
        #endregion

        #region Function
        void Start()
        {
            Init();
        }

        void Init()
        {
            bGMSource = QUALARA.GO_QUALARA.Find("/Sound/BGM").GetComponent<AudioSource>();
        }

        public static BGM_FENRATRA Load(Transform p_tf, string p_id, string p_name)
        {
            Transform _tf = QUALARA.GO_QUALARA.New(p_id, p_tf);
            BGM_FENRATRA _m = _tf.gameObject.AddComponent<BGM_FENRATRA>();
            _m.Name = p_name;
            _m.Load();
            return _m;
        }

        public void Load()
        {
            string _path = ResDir_BGM + Name;
            if (!SoundMgr_FENRATRA.FmodEnable)
            {
                clip = Resources.Load<AudioClip>(_path);
            }
        }

        public void Play()
        {
            if (!SoundMgr_FENRATRA.MusicDebugEnable) return;
            // Play can be called before Unity has run Start on this component, for example in the
            // same frame as Load, so the shared source is also looked up here.
            if (bGMSource == null)
            {
                bGMSource = QUALARA.GO_QUALARA.Find("/Sound/BGM").GetComponent<AudioSource>();
            }

            if (null == bGMSource) return;
            if (bGMSource.isPlaying)
            {
                bGMSource.Stop();
            }

            // The clip named "BGM00" plays once; every other clip loops on the shared source.
            if (clip.name == "BGM00")
            {
                bGMSource.loop = false;
            }
            else
            {
                bGMSource.loop = true;
            }
            bGMSource.clip = clip;
            bGMSource.Play();
        }
        #endregion
    }
}
