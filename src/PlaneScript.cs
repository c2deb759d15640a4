using UnityEngine;

public class PlaneScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
    /// <summary>
    /// Any collision except with "UICamera" costs 40 hp while the level is unfinished.
    /// </summary>
    void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject.name != "UICamera" && finishScript.finish == false)
        {
            // The player object is looked up by the name "player1" on every hit.
            GameObject.Find("player1").GetComponent<PlayerScript>().dmg(40);
        }
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
