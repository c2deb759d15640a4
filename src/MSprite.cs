using UnityEngine;

public class MSprite : MUIComponent {

    public float alpha
    {
        get { return GetComponent<SpriteRenderer>().color.a; }
        set { Color color = GetComponent<SpriteRenderer>().color; color.a = value; GetComponent<SpriteRenderer>().color = color; }
    }
    public float rotation
    {
        get { return transform.eulerAngles.z; }
        set { transform.eulerAngles = new Vector3(0, 0, value); }
    }
}
