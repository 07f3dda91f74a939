using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace FreeCell
{
    /// <summary>
    /// The high scores: a short list of the best (lowest) times, kept in PlayerPrefs as "name:time"
    /// records so that it lasts between launches.
    /// </summary>
    public class UI_manager : MonoBehaviour
    {
        /// <summary>
        /// How many times the list keeps.
        /// </summary>
        private const int MaxScores = 5;

        /// <summary>
        /// The Text on the leaderboard that shows the list.
        /// </summary>
        public Text highScoreText;

        /// <summary>
        /// Whether a time enters the list.
        /// </summary>
        public bool checkScore(int seconds)
        {
            List<HighScore> scores = load();
            return scores.Count < MaxScores || new HighScore { time = seconds }.compareTo(scores[scores.Count - 1]);
        }

        /// <summary>
        /// "m:ss", as the timer shows it.
        /// </summary>
        public string getTime(int seconds)
        {
            return seconds / 60 + ":" + (seconds % 60).ToString("00");
        }

        public void post_score(int seconds, string name)
        {
            List<HighScore> scores = load();
            HighScore score = new HighScore { name = name, time = seconds };
            int place = 0;
            while (place < scores.Count && !score.compareTo(scores[place])) place++;
            scores.Insert(place, score);
            if (scores.Count > MaxScores) scores.RemoveAt(MaxScores);
            PlayerPrefs.SetString("highscores", string.Join(";", scores.ConvertAll(s => s.toString())));
            PlayerPrefs.Save();
        }

        public void retrieve_user_high_score()
        {
            List<string> lines = new List<string>();
            foreach (HighScore score in load())
            {
                lines.Add(lines.Count + 1 + ". " + score.name + "  " + getTime(score.time));
            }
            highScoreText.text = string.Join("\n", lines);
        }

        /// <summary>
        /// The saved list, best first.
        /// </summary>
        private List<HighScore> load()
        {
            List<HighScore> scores = new List<HighScore>();
            string saved = PlayerPrefs.GetString("highscores");
            if (saved != "")
            {
                foreach (string record in saved.Split(';'))
                {
                    scores.Add(new HighScore(record));
                }
            }
            return scores;
        }
    }
}
