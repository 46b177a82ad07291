using UnityEngine;
using System.Collections.Generic;

namespace FENRATRA
{
	// The AI driver of a car. The config fills the attack ratios of its two AI models (race*, other), by slot.
	public class CarAICtr_FENRATRA : MonoBehaviour
	{
		public static Dictionary<int, float> aIModel01Dic = new Dictionary<int, float>();
		public static Dictionary<int, float> aIModel02Dic = new Dictionary<int, float>();
	}
}
