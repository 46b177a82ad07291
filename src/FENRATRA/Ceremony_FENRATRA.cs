using UnityEngine;

namespace FENRATRA
{
	// The count down's camera: at each count (3, 2, 1) the race camera is put around the user's car as
	// GameCfg_FENRATRA.Ready.CD[count].Cam says (distance, angle, and the height and turn of the selected character).
	// A count without camera settings (distance 0) leaves the camera where it is.
	public class Ceremony_FENRATRA
	{
		public static Ceremony_FENRATRA Instance { get; set; }

		public static Ceremony_FENRATRA Create()
		{
			return new Ceremony_FENRATRA();
		}

		public void Begin(int p_count)
		{
			GameCfg_FENRATRA.Ready.CountDown cd = GameCfg_FENRATRA.Ready.CD[p_count];
			Camera cam = Game_FENRATRA.Cam_Game;
			if (null == cd || 0f == cd.Cam.Distance || null == cam || null == CarMove_FENRATRA.User)
			{
				return;
			}
			int sel = Player_FENRATRA.me.Data.Selected;
			// A character past the end of Heights or Rotates gets 0.
			float height = sel < cd.Cam.Heights.Length ? cd.Cam.Heights[sel] : 0f;
			float turn = sel < cd.Cam.Rotates.Length ? cd.Cam.Rotates[sel] : 0f;
			Transform car = CarMove_FENRATRA.User.transform;
			// Angle and turn are degrees about the car's up axis. The camera sits Distance back
			// along that turn, so an angle of 180 puts it ahead of the car, looking back.
			Quaternion rot = car.rotation * Quaternion.Euler(0f, cd.Cam.Angle + turn, 0f);
			// The height is added along world up, not the car's up.
			cam.transform.position = car.position + rot * (Vector3.back * cd.Cam.Distance) + Vector3.up * height;
			cam.transform.rotation = rot;
		}

		public void Destory()
		{
			// Only the static reference is dropped here.
			Instance = null;
		}
	}
}
