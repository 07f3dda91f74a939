/*
 * Stores a name and time, parsed from and written as a "name:time" record.
 */
using System;

namespace FreeCell
{
    public class HighScore
    {
        public HighScore()
        {
        }

        public HighScore(string record)
        {
            var fields = record.Split(':');
            name = fields[0];
            // A record lacking a colon, or with a non-numeric time, throws here.
            time = Convert.ToInt32(fields[1]);
        }

        public string name { get; set; }

        public int time { get; set; }

        public string toString()
        {
            return name + ":" + time;
        }

        public bool compareTo(HighScore aHighScore)
        {
            // True only when the other time is strictly larger.
            if (aHighScore.time <= time)
            {
                return false;
            }
            return true;
        }
    }
}
