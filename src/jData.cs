/*
 * Data records for a played deal. A jMove holds one move's type, source, target and card as
 * strings, plus nested sub-moves. A jData holds the seed, device, shuffle order and move list.
 */
using System.Collections.Generic;
using UnityEngine;

namespace FreeCell
{
	public class jMove
	{
		public string movetype;
		public string sourcetype;
		public string sourceIndex;
		public string targettype;
		public string targetIndex;
		public string cardnumber;
		public string cardshape;
		public List < jMove > sub;

		public jMove()
		{
			movetype = null;
			sourcetype = null;
			sourceIndex = null;
			targettype = null;
			targetIndex = null;
			cardnumber = null;
			cardshape = null;
			sub = new List<jMove>();
		}
	}

	public class jData
	{
		public int seed_id;
		public string device_id;
		public List < string > shuffle_order;
		public List < jMove > moves;
		public int move_count;
		public int draw_option;

		/// <summary>
		/// An unset seed is marked by -1, move_count starts at 1000, and draw_option keeps the int
		/// default of 0.
		/// </summary>
		public jData()
		{
			seed_id = -1;
			device_id = null;
			shuffle_order = new List<string>();
			moves = new List<jMove>();
			move_count = 1000;
		}
	}
}
