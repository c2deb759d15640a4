using UnityEngine;

public class MProfile {

    public int getStars(int level)
    {
        return PlayerPrefs.GetInt("stars" + level, 0);
    }
    public void setStars(int level, int stars)
    {
        PlayerPrefs.SetInt("stars" + level, stars);
    }
    public int levels
    {
        get { return PlayerPrefs.GetInt("levels", 1); }
        set { PlayerPrefs.SetInt("levels", value); }
    }
    public int rating
    {
        get { return PlayerPrefs.GetInt("rating", 0); }
        set { PlayerPrefs.SetInt("rating", value); }
    }
}
