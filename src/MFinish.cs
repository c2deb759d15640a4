/*
 * Drives the end-of-level panel. Start wires its Menu, Levels and Replay buttons and centres the
 * panel at the world origin, and Game calls showStars with the rating. Update then reveals the
 * earned stars one per second. A second after the last star, or a second after the panel appears
 * on a loss, it freezes the game by setting Time.timeScale to 0.
 */
using UnityEngine;

public class MFinish : MonoBehaviour {

    public tk2dTextMesh label;
    public MButton menuBtn;
    public MButton resumeBtn;
    public MButton replayBtn;
    public GameObject back;
    public GameObject[] stars;
    public GameObject[] starsFill;
    private int countStar;
    private int setStarNumber;
    private float timer;
	void Start () {
        menuBtn.onClick = delegate(MButton a)
        {
        };
        menuBtn.onClick = delegate(MButton target)
        {
            Application.LoadLevel("Menu");
        };
        resumeBtn.onDown = delegate(MButton a)
        {
        };
        resumeBtn.onClick = delegate(MButton target)
        {
            // Clears the shared pause flag before leaving for the level list.
            MApplication.instance.pause = false;
            Application.LoadLevel("Levels");
        };
        replayBtn.onDown = delegate(MButton a)
        {
        };
        replayBtn.onClick = delegate(MButton target)
        {
            Application.LoadLevel("Game");
        };
        back.renderer.sortingLayerName = "popup";
        menuBtn.renderer.sortingLayerName = "popup";
        resumeBtn.renderer.sortingLayerName = "popup";
        replayBtn.renderer.sortingLayerName = "popup";
        MSprite currentBack = back.GetComponent(typeof(MSprite)) as MSprite;
        currentBack.scaleX = currentBack.scaleY = 1;
        Vector3 finish_pos = transform.position;
        // Only x and y are reset, so the panel keeps its z.
        finish_pos.x = 0;
        finish_pos.y = 0;
        transform.position = finish_pos;
        currentBack.alpha = 0.5f;
	}
    public void showStars(int count, bool complete)
    {
        if (complete == true)
        {
            // The count is clamped to 0..3: a count of 5 shows 3 stars, and -1 shows none.
            countStar = count;
            if (countStar > 3)
            { 
                countStar = 3; 
            }
            if (countStar < 0)
            {
                countStar = 0;
            }
            Invoke("showStar", 0.1f);
        }
        else
        {
            // On a loss every star outline is hidden and countStar stays 0, so Update goes
            // straight to the freeze timer.
            foreach(GameObject star in stars)
            {
                star.SetActive(false);
            }
        }
    }
    
	// Update is called once per frame
	void Update () {
        // With 2 stars, star 0 is filled and its effect plays at about 1 s, and star 1 at about 2
        // s. The timer restarts at 0 each time, so the freeze comes one second after the last
        // star.
        if (countStar > 0)
        {
            timer += Time.deltaTime;
            if (timer >= 1)
            {
                timer = 0;
                countStar--;
                if (starsFill[setStarNumber] != null)
                {
                    starsFill[setStarNumber].SetActive(true);
                }
                stars[setStarNumber].transform.GetChild(0).GetComponent<MyCfxScrip>().play();
                setStarNumber++;
            }
        }
        else
        {
            timer+=Time.deltaTime;
            if (timer >= 1)
            {
                Time.timeScale = 0;
            }
        }
	}
    /// <summary>
    /// Leaving the scene does not carry the pause flag into the next one.
    /// </summary>
    void OnDestroy()
    {
        MApplication.instance.pause = false;
    }
}
