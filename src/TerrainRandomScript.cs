/*
 * Generates the level's main terrain with a size set by the level, builds its mesh and collider,
 * and moves the finish piece to its right end.
 */
using UnityEngine;

public class TerrainRandomScript : MonoBehaviour {

    public GameObject dicorate;
    private int dicorateRange;
    public Sprite[] frames;
    public GameObject finish;
    public GameObject enemy;
    public GameObject bonus;
    public GameObject house;
    public GameObject trap;
    public GameObject finishTerrain;
	// Use this for initialization
	void Start () {

        var terrain = gameObject.GetComponent<TerrainEditor2D>();
        // Width and hill count grow with the level: level 2 gives a width of 400, 40 hills and a
        // texture size of 200.
        terrain.Width = 200 + MApplication.instance.currentLevel*100;
        terrain.Height = 50;
        terrain.RndAmplitude = 3.5f;
        terrain.RndHeight = 25f;
        terrain.RndHillsCount = 20 + MApplication.instance.currentLevel*10;
        terrain.TextureSize = terrain.Width / 2;
        // Materials cycle through four resources by level. Level 3 uses Material4 for the body and
        // Material1 for the cap, so the two always differ.
        terrain.MainMaterial = Resources.Load("MadTransporter/Material" + (MApplication.instance.currentLevel % 4 + 1).ToString(),typeof(Material)) as Material;
        terrain.CapMaterial = Resources.Load("MadTransporter/Material" + ((MApplication.instance.currentLevel + 1) % 4 + 1).ToString(),typeof(Material)) as Material;
        terrain.FixSides = true;
        terrain.LeftFixedPoint = 25f;
        terrain.CapTextureTiling = terrain.Width;
        terrain.RandomizeTerrain();
        terrain.CreateTerrain();

        Vector3 startPos = GameObject.Find("startTerrain").transform.position;
        // The terrain goes to x = 10, y = -25 at the start terrain's z; UpdateCollider runs after
        // this move.
        gameObject.transform.position = new Vector3(10, -25, startPos.z);
        dicorateRange = 20;
        
        terrain.UpdateCollider();
       
        Vector2[] points = this.GetComponent<EdgeCollider2D>().points;

        // The finish piece is placed at the terrain's right edge, x + Width, at a height of
        // RightFixedPoint - Height.
        finishTerrain.transform.position = new Vector3(transform.position.x + terrain.Width, terrain.RightFixedPoint - terrain.Height, transform.position.z);

        for (int i=1;i<points.Length;i++)
        {
            

        }

	}
	// Update is called once per frame
	void Update () {
	}
    void OnCollisionStay2D(Collision2D coll)
    {
        if (coll.gameObject.tag == "Player")
        {
            return;
        }
    }
    void OnCollisionExit2D(Collision2D coll)
    {
    }
}
