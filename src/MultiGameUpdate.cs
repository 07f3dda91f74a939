/*
 * Plain data holder pairing an update type string with a device identifier and an integer score.
 */
using UnityEngine;

namespace FreeCell
{
	public class MultiGameUpdate {
		public string type;
        public string device_id;
        public int score;
	}
}
