// Stand-in for the project's copy of Unity Standard Assets' Water script: inert, no reflection is rendered.
using UnityEngine;

public class Water : MonoBehaviour
{
	public int m_TextureSize = 256;
	public Camera m_Cam_Main;
}
