/*
 * Keeps the current score and a high score stored in the GameServices database under "highscore",
 * raising the stored value whenever a set score exceeds it.
 */
using BrataRen.Framework.Services;

public class ScoreManager : IProvider, IService
{
    int score;
    int highscore;

    string HIGHSCORE_KEY = "highscore";

    public void Awake()
    {
        // If Awake has not run, highscore starts at 0 and the first positive score overwrites the
        // stored value.
        highscore = GameServices.GetDB().GetInt(HIGHSCORE_KEY, 0);
    }

    public void SetScore(int newScore)
    {
        score = newScore;
        ControlHighScore(newScore);
    }

    public int GetHighScore()
    {
        return highscore;
    }

    public void SetHighScore(int newHighScore)
    {
        highscore = newHighScore;
        GameServices.GetDB().SetInt(HIGHSCORE_KEY, newHighScore, true);
    }

    public void ControlHighScore(int score)
    {
        if (score > highscore)
        {
            SetHighScore(score);
        }
    }

    public void Destroy()
    {
    }

    public void Start()
    {
    }
    
}
