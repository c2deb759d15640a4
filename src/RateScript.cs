/*
 * Shows a five-star rating row, scaled down to 70% of the view width if it is wider. The row is
 * filled in from profile.rating 0.1 s after Start.
 */
using UnityEngine;

public class RateScript : MUIComponent {

	public GameObject[] stars;
    public MLabel rateLabel;
	void Start () {
        if (width > MApplication.instance.worldViewArea.width * 0.7f)
        {
            scaleX = scaleY = MApplication.instance.worldViewArea.width * 0.7f / width;
        }
        Invoke("init", 0.1f);
	}
    void init()
    {
        // Stars up to the saved rating are lit and their buttons disabled. With rating 3, stars 0
        // to 2 are fixed and only stars 3 and 4 still respond, so the rating can only go up.
        if (MApplication.instance.profile.rating > 0)
        {
            for (int i = 0; i < MApplication.instance.profile.rating; i++)
            {
                stars[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                stars[i].GetComponent<MButton>().collider2D.enabled = false;
            }
        }
        if (MApplication.instance.profile.rating == 5)
        {
            rateLabel.text = "Your Rating:";
        }
        // Each star sets the rating to its position and reruns init to redraw the row. The fifth
        // star also loads the AppURL text resource and opens the address it holds.
        stars[0].GetComponent<MButton>().onClick = delegate(MButton target)
        {
            MApplication.instance.profile.rating = 1;
            init();
        };
        stars[1].GetComponent<MButton>().onClick = delegate(MButton target)
        {
            MApplication.instance.profile.rating = 2;
            init();
        };
        stars[2].GetComponent<MButton>().onClick = delegate(MButton target)
        {
            MApplication.instance.profile.rating = 3;
            init();
        };
        stars[3].GetComponent<MButton>().onClick = delegate(MButton target)
        {
            MApplication.instance.profile.rating = 4;
            init();
        };
        stars[4].GetComponent<MButton>().onClick = delegate(MButton target)
        {
            MApplication.instance.profile.rating = 5;
            init();
            TextAsset url = Resources.Load("AppURL") as TextAsset;
            Application.OpenURL(url.text);
        };
    }
	// Update is called once per frame
	void Update () {
	
	}
}
