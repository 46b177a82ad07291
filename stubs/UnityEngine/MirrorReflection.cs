// Stand-in for the project's copy of Unity's MirrorReflection script: inert, no reflection is rendered.
using UnityEngine;

public class MirrorReflection : MonoBehaviour
{
}
