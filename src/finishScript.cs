using UnityEngine;

public class finishScript : MonoBehaviour {

    public static bool finish = false;

    void Awake()
    {
        finish = false;
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            finish = true;
            Camera.main.GetComponent<Game>().Complete(true, 0);
        }
    }
}
