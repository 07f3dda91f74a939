/*
 * Plain data holder for one device identifier string, with no behavior.
 */
using UnityEngine;

namespace FreeCell
{
	public class Device
	{
		public string device_id;
	}
}
