/*
 * Runs a level. Start lays out currentLevel + 5 randomly chosen terrain segments, with fuel
 * pickups and a finish piece, and then counts the Bonus-tagged objects to set the score total.
 * Each frame Update moves the camera this component sits on to follow the player's active body.
 * PlayerScript calls Complete, which turns the score into stars, shows the MFinish panel and saves
 * progress on a win. Pause state is shared through MApplication.instance.pause.
 */
using UnityEngine;
using System;

public class Game : MScene {

    public GameObject pause;
    public GameObject finish;
    public GameObject player;
    public GameObject[] arrTerrain;
    /// <summary>
    /// Index into arrTerrain of the prefab for the next segment; it starts at 0, so the first
    /// segment is always arrTerrain[0].
    /// </summary>
    private int lastTerrainIndex;
    public GameObject toplivo;
    public tk2dTextMesh scoreLabel;
    /// <summary>
    /// Both are floats so the star thresholds in Complete can use fractions of maxScore.
    /// </summary>
    private float score;
    private float maxScore;
    public GameObject finishTerrain;
    /// <summary>
    /// Set fifteen seconds into the level; Complete shows the interstitial ad only once it is true.
    /// </summary>
    private bool flagShowBanner;

    protected override void InitGui()
    {
        base.InitGui();
    }
    /// <summary>
    /// Saves a PNG under persistentDataPath, named from the screen height and a random number from
    /// 0 to 11110; Update calls it when Space is pressed.
    /// </summary>
    public static void screenShot()
    {
        Debug.Log(Application.persistentDataPath + "/" + Screen.height.ToString() + "screen" + UnityEngine.Random.Range(0, 11111).ToString() + ".png");
        Application.CaptureScreenshot(Application.persistentDataPath + "/" + Screen.height.ToString() + "screen" + UnityEngine.Random.Range(0, 11111).ToString() + ".png");
    }
	// Use this for initialization
	void Start () {
        // The level starts with the pause panel hidden, the pause flag cleared and the pause
        // button clickable.
        HidePause();
        getButton("PauseBtn").onClick = delegate(MButton a)
        {
            ShowPause();
        };




        // Segments are 50 units wide and placed edge to edge from x = -25. Level 0 gives 5
        // segments at x = -25, 25, 75, 125 and 175. At i = 2 a fuel object (toplivo) goes one
        // segment further on, at x = 125, y = 1, and the same happens every third segment.
        for (int i = 0; i < MApplication.instance.currentLevel + 5; i++)
        {
            Vector3 terrPos = new Vector3(-25, -25, 0);
            terrPos.x += i * 50;
            Instantiate(arrTerrain[lastTerrainIndex], terrPos, Quaternion.identity);
            if (i%3 == 2)
            {
                terrPos.x += 50;
                terrPos.y = 1;
                Instantiate(toplivo, terrPos, Quaternion.identity);
            }
            // Redraws until the index differs from the one just used, so two neighbouring segments
            // never share a prefab.
            int tmpTerrainIndex = UnityEngine.Random.Range(0, arrTerrain.Length);
            while (lastTerrainIndex == tmpTerrainIndex)
            {
                tmpTerrainIndex = UnityEngine.Random.Range(0, arrTerrain.Length);
            }
            lastTerrainIndex = tmpTerrainIndex;
        }

        // The finish goes right after the last segment: for level 0, -25 + 5 * 50 = 225.
        Vector3 finishpos = new Vector3(-25 + (MApplication.instance.currentLevel + 5) * 50,-25,0);
        Instantiate(finishTerrain, finishpos, Quaternion.identity);
        // The Bonus count is taken a moment after Start rather than inside it, so it counts
        // whatever tagged objects exist at that time.
        Invoke("countBonuses", 0.02f);
        Invoke("showBannerAd",15);
	}
    void showBannerAd()
    {
        flagShowBanner = true;
    }
    void countBonuses()
    {
        maxScore = GameObject.FindGameObjectsWithTag("Bonus").Length;
        recountScore(0);
    }
    /// <summary>
    /// Adds count to the score and rewrites the label as "score/max"; countBonuses passes 0 only to
    /// draw the initial "0/N".
    /// </summary>
    public void recountScore(int count)
    {
        score += count;

        scoreLabel.text = score.ToString() + "/" + maxScore.ToString();
    }

    public void ShowPause()
    {
        // The pause button's collider is switched off so it can't be pressed while the panel is
        // open; HidePause switches it back on.
        getButton("PauseBtn").collider2D.enabled = false;
        MApplication.instance.pause = true;
        pause.active = true;
    }
    public void HidePause()
    {
        getButton("PauseBtn").collider2D.enabled = true;
        MApplication.instance.pause = false;
        pause.active = false;
    }
    public void RetryClick()
    {
        Application.LoadLevel("Game");
    }
    public void MenuClick()
    {
        Application.LoadLevel("Menu");
    }
    public void NextClick()
    {
        Application.LoadLevel("Menu");
    }
    private void ShowFinish(string text, int stars, bool complete)
    {
        getButton("PauseBtn").collider2D.enabled = false;
        finish.active = true;
        finish.GetComponentInChildren<MFinish>().label.text = text;
        finish.GetComponent<MFinish>().showStars(stars,complete);
    }
    public void Complete(bool complete, int stars)
    {
        if (flagShowBanner)
        {
            if (GameObject.Find("AdmobVNTISInterstitialObject") !=null)
                GameObject.Find("AdmobVNTISInterstitialObject").GetComponent<AdmobVNTIS_Interstitial>().showInterstitial();
        }
        if (complete == true)
        {
            // Thresholds are quarters of maxScore. With 8 bonuses numForStar is 2: a score of 5 (>
            // 4) gives 1 star, 7 (> 6) gives 2, 8 gives 3, and 1 (< 2) gives 0. A score from 2 to
            // 4 matches none of the tests and keeps the stars value passed in.
            float numForStar = maxScore / 4;
            if (score > numForStar*2)
            {
                stars = 1;
            }
            if (score > numForStar*3)
            {
                stars = 2;
            }
            if (score >= maxScore)
            {
                stars = 3;
            }
            if (score < numForStar)
            {
                stars = 0;
            }
            Debug.Log(score);
            Debug.Log(numForStar);
        }
        else
        {
            // A loss always shows zero stars and saves nothing.
            stars = 0;
        }
        ShowFinish(Localization.getText(complete ? "win" : "lose"), stars, complete);
        // On a win, the stars are saved and the next level is unlocked. The levels count is only
        // raised, so replaying an early level keeps it.
        if (complete)
        {
            MApplication.instance.profile.setStars(MApplication.instance.currentLevel, stars);
            MApplication.instance.profile.levels = Math.Max(MApplication.instance.profile.levels, MApplication.instance.currentLevel + 2);
        }
    }
	// Update is called once per frame
	void Update () {
        // MFinish sets Time.timeScale to 0 after the finish panel has shown its stars, which stops
        // the zoom and the camera following.
        if (Time.timeScale != 0)
        {
            if (Input.GetKeyDown(KeyCode.Space))
            {
                screenShot();
            }
            // The view widens gradually, by deltaTime each frame, until the orthographic size
            // reaches 5.2.
            if (Camera.main.orthographicSize < 5.2f)
            {
                Camera.main.orthographicSize += Time.deltaTime;
            }
            base.OnUpdate();
            // Because PlayerScript reaches this component through Camera.main, moving this
            // transform moves the camera. It stays 4 units ahead of the active body and keeps its
            // own z.
            Vector3 pos = player.GetComponent<PlayerScript>().activeObj.transform.position;
            pos.x += 4;
            pos.z = transform.position.z;
            transform.position = pos;
        }
    }
    /// <summary>
    /// Once the finish panel is up, Back goes to the level list; otherwise it toggles the pause
    /// panel.
    /// </summary>
    protected override void OnBackClick()
    {
        base.OnBackClick();
        if (finish.active)
            Application.LoadLevel("Levels");
        else if (MApplication.instance.pause)
            HidePause();
        else
            ShowPause();
    }
}
