/*
 * Shapes a 50-by-50 TerrainEditor2D with random height 25 and places it at x = -25, y = -50 + 25 =
 * -25. It then randomizes the terrain, builds it and refreshes the collider, in that order, before
 * enabling the collider. The collision callbacks have no effect.
 */
using UnityEngine;

public class MyTerrainScript : MonoBehaviour {

    public GameObject dicorate;
    private int dicorateRange;
    public Sprite[] frames;
	// Use this for initialization
	void Start () {

        var terrain = gameObject.GetComponent<TerrainEditor2D>();
        terrain.Width = 50;
        terrain.Height = 50;
        terrain.RndHeight = 25f;
        gameObject.transform.position = new Vector3(-25, -terrain.Height + terrain.RndHeight, 0);
            terrain.RandomizeTerrain();
            terrain.CreateTerrain();
            terrain.UpdateCollider();
           
            collider2D.enabled = true;
	}
	// Update is called once per frame
	void Update () {
	}
    void OnCollisionStay2D(Collision2D coll)
    {
        if (coll.gameObject.tag=="Player")
        {
            return;
        }
    }
    void OnCollisionExit2D(Collision2D coll)
    {
    }
}
