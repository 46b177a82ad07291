/*
 * Declares an empty public class with no fields, methods or behaviour.
 */
#define ANDROID
#define ANDROID_WM


using UnityEngine;

using QUALARA;
using QUALARA.Graphic2D;
using QUALARA.UIParticle;
using QUALARA.UIParticle.UIMagic;
using static QUALARA.UICore;

namespace FENRATRA
{
	public class UIEV_Gem
	{

	}
}
