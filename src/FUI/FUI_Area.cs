/*
 * Plain data record pairing a name and name array with a UV rectangle, material and resources
 * flag.
 */
using UnityEngine;
using QUALARA;

namespace FUI
{
	public class FUI_Area
	{
		public bool isResources;
		public string Name;
		public Rect_QUALARA UV;
		public Material Mtrl;
		public string[] Ary_Name;
	}
}
